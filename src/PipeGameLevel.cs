using System;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

public class PipePathCollision
{
	public BoxCollider2D collider;
	public Pipe target;

	public PipePathCollision (BoxCollider2D collider,Pipe target)
	{
		this.collider = collider;
		this.target = target;
	}
}

/// <summary>
/// This not only checks if a level has been completed, but also implements level specific functionality 
/// for this minigame.
/// </summary>
public class PipeGameLevel : MonoBehaviour
{
	public event UnityEngine.Events.UnityAction<int> DoSound;

	public event UnityEngine.Events.UnityAction<int> EndLevel;

	/// <summary>
	/// Will be set to true when all the pipes are connected properly
	/// </summary>
	[ReadOnly]
	public bool pathIsComplete;

	/// <summary>
	/// Where all the pipe pieces are stored
	/// </summary>
	public PipeElementGrid grid;

	public PipeElement startPoint;

	public PipeElement endPoint;

	public Transform solarPanel;

	public Transform battery;

	public Transform[] solarPanelSpawnPoints;

	public Transform[] batterySpawnPoints;

	/// <summary>
	/// Will store the first pipe. The first is the one that is connected at least one side to the end point
	/// </summary>
	private PipeElement firstPipe;
		
	/// <summary>
	/// Will store the last pipe. The last is the one that is connected on one end to the start point
	/// </summary>
	private PipeElement lastPipe;

	/// <summary>
	/// The transform that will be rotated along the gameTime IF the path is completed. If the player doesn't make the path
	/// in time the arrow will continue spinning
	/// </summary>
	public Transform clockArrow;

	/// <summary>
	/// The amount of time (IN SECONDS) the player would have in order to complete the path. This is mostly for visual purposes as it
	/// spins the arrow attached to the clock visual. If the player doesn't connect the path in time it's still going to be possible to
	/// do so. Nothing will happen speciffically.
	/// </summary>
	public float gameTime = 120f;

	/// <summary>
	/// Will the player be able to click anymore
	/// </summary>
	private bool canClick=true;

	private bool isComplete = false;

	void Start ()
	{
		// The solar panel's spawn index also picks the grid row, so there must be at least as many
		// grid rows as solar panel spawn points. The first pipe is the last element of that row.
		int randSpawnPoint=UnityEngine.Random.Range(0,this.solarPanelSpawnPoints.Length);
		this.solarPanel.position = this.solarPanelSpawnPoints[randSpawnPoint].position;
		this.firstPipe=this.grid[randSpawnPoint][this.grid[randSpawnPoint].elements.Length-1];


		// The battery's spawn index also picks a grid row. The last pipe is element 0 of that row.
		int randBatterySpawnPoint=UnityEngine.Random.Range(0,this.batterySpawnPoints.Length);
		this.battery.position=this.batterySpawnPoints[randBatterySpawnPoint].position;
		this.lastPipe=this.grid[randBatterySpawnPoint][0];

		foreach(PipeElement p in this.grid)
		{
			if(p.activePipe.interactive)
			{
				p.gameObject.AddComponent<PipeElementEvent>().MouseEvent+=this.interactiveElementClick;
				// Each interactive pipe gets 0 to 3 random quarter turns, so a pipe can start
				// already facing the right way.
				p.transform.set2DRotation(p.transform.get2DRotation()+90*UnityEngine.Random.Range(0,4));
			}
		}

		// FastBeyond360 is needed because -360 would otherwise count as no rotation at all. When
		// the tween finishes, the level ends with result 0.
		this.clockArrow.DORotate(new Vector3(0,0,-360),gameTime,RotateMode.FastBeyond360)
			.SetEase(Ease.Linear)
			.OnComplete(this.RanOutOfTime);
	}


	private void RanOutOfTime()
	{
		this.canClick=false;
		if (this.EndLevel!=null)
			this.EndLevel(0);
	}

	private void interactiveElementClick(PipeElement target, EduUtils.Events.MouseEventType type)
	{
		// Clicks are ignored after the time runs out or after the path is done.
		if(type==EduUtils.Events.MouseEventType.CLICK && this.canClick && !this.isComplete)
		{
			if (this.DoSound!=null)
				this.DoSound(2);
			target.transform.set2DRotation(target.transform.get2DRotation()+90);
			this.checkPath();
		}
	}

	private void checkPath()
	{
		// The walk starts only if the first pipe touches the start point's exit collider.
		PipePathCollision result=this.firstPipe.activePipe.getCollision(this.startPoint.activePipe.getExitCollider(null,true));
	
		if (result ==null)
		{
			Debug.Log("Path terminates at first  pipe");
			this.pathIsComplete=false;
			return;
		}

		List<PipeElement> PassedPipes=new List<PipeElement>();
		List<Vector3> PassedPositions=new List<Vector3>();
		bool TerminatePath=false;
		PassedPipes.Add(firstPipe);
		PassedPositions.Add(firstPipe.activePipe.getExitCollider(result.collider,false).transform.position);

		BoxCollider2D lastCollider=null;

		BoxCollider2D outOfFirstPipeCollider;
		// This is the other collider of the first pipe's first pair. It is the way out of the
		// first pipe whenever no exit is found from the previous entry, as on the first pass,
		// where lastCollider is null.
		if (result.collider==this.firstPipe.activePipe.colliders[0].col1)
			outOfFirstPipeCollider=this.firstPipe.activePipe.colliders[0].col2;
		else
			outOfFirstPipeCollider=this.firstPipe.activePipe.colliders[0].col1;

		while(!TerminatePath)
		{
			int lastPipeIndex=PassedPipes.Count-1;
			lastCollider=PassedPipes[lastPipeIndex].activePipe.getExitCollider(lastCollider,false)==null?outOfFirstPipeCollider:PassedPipes[lastPipeIndex].activePipe.getExitCollider(lastCollider,false);
				
			EduUtils.GameUtil.GridPoint[] neighbors=grid.getNeighbors(grid.getPositionOfDirectChild(PassedPipes[lastPipeIndex]),false);
			PipePathCollision nextCollision=checkCollisions(lastCollider,neighbors);

			// No neighbour touches the current exit, so the path is broken at the newest pipe.
			if(nextCollision==null)
			{
				TerminatePath=true;
				Debug.Log("Path terminates wrong:"+PassedPipes[PassedPipes.Count-1]);
				this.pathIsComplete=false;
				break;
			}
			else
			{	
				lastCollider=nextCollision.collider;
				PassedPipes.Add(nextCollision.target.parentElement);
				PassedPositions.Add(nextCollision.collider.transform.position);
				// Reaching the last pipe only counts if it also touches the end point. Otherwise
				// the walk keeps going.
				if (nextCollision.target.parentElement==this.lastPipe && this.lastPipe.activePipe.getCollision(this.endPoint.activePipe.getExitCollider(null,true))!=null )
				{
					// Killing the tween without completing it means RanOutOfTime never fires after
					// a win.
					this.clockArrow.DOKill();
					this.isComplete=true;
					TerminatePath=true;
					this.pathIsComplete=true;
					if (this.DoSound!=null)
						this.DoSound(1);
		
					Debug.Log("Path terminates at end station");
					ColorizePath(PassedPipes);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Colorizes the green the border of all the pipes.
	/// </summary>
	/// <param name="route">Route.</param>
	private void ColorizePath(List<PipeElement> route)
	{
		// Clicks stay off during the 3 second delay before the level ends.
		this.canClick=false;
		foreach(PipeElement pipe in route)
		{
			// Each pipe must have a third child. That child is the highlight shown along the
			// finished route.
			pipe.activePipe.transform.GetChild(2).gameObject.SetActive(true);
		}
		// This is invoked by method name, so renaming lastPipeDone silently breaks the level end.
		this.Invoke("lastPipeDone",3.0F);
	}

	/// <summary>
	/// Invokes the last pipe done.
	/// </summary>
	private void lastPipeDone()
	{
		Debug.Log("Level is complete!");
		if (this.EndLevel!=null)
			this.EndLevel(1);//Level finished
	}

	/// <summary>
	/// Neighbours are tried in array order and the first hit wins. Returns null when none touches.
	/// </summary>
	private PipePathCollision checkCollisions(BoxCollider2D lastCollider,EduUtils.GameUtil.GridPoint[] neighborPositions)
	{
		foreach(EduUtils.GameUtil.GridPoint nPos in neighborPositions)
		{
			PipeElement current=this.grid[nPos.x][nPos.y];
			PipePathCollision result=current.activePipe.getCollision(lastCollider);
			if (result!=null)
				return result;
		}
		return null;
	}
}
