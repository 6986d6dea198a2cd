using System;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;


public class RotatingImagePuzzle : MainGameScript
{
	public LifeHUD lifeHUD;

	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip clickFX;

	public EduUtils.Visual.ParticleSystemCleaner goodEffectPrefab;

	/// <summary>
	/// The images that can be asked - The images we start with
	/// </summary>
	public ObjectSequence images;

	/// <summary>
	/// The pieces each asking image is broken down into
	/// </summary>
	public ObjectSequence[] imagePieces;

	/// <summary>
	/// Contains the GameObjects which are used as the result of the puzzle. They are brought together by the pieces rotated properly by the player. Same index
	/// as the 'images' sequence
	/// </summary>
	public ObjectSequence puzzleImage;

	/// <summary>
	/// Grid of all the puzzle elements which will be used to show that the piece where clicked. AKA, a 'transparent' grid that contains all the image pieces
	/// in an order for when the player asks us to show him one.
	/// </summary>
	public MultiDimensionalGameObjectArray[] puzzleImagePieces;

	/// <summary>
	/// The buttons used to Rotate
	/// </summary>
	public GameObject[] rotateButtons;

	public GameObject[] imageFrames;

	public int toAsk=2;

	public bool canClick=false;

	/// <summary>
	/// Round Robin Counter. When equals 'toAsk' the game endss with sucess
	/// </summary>
	private int asked=0;

	/// <summary>
	/// Holds the items that we are using to check items from the 'images' sequence
	/// </summary>
	private EduUtils.GameUtil.Randomizer rndImage;

	/// <summary>
	/// Holds the items that we are using to check items from the 'imagePieces', based on the index from the 'image' we choose from above
	/// This is so that the images only come up once
	/// </summary>
	private Randomizer rndImagePiece;

	/// <summary>
	///  The index returned by the 'rndImage' object. Index of the items to be shown
	/// </summary>
	private int imageIndex=0;

	/// <summary>
	/// The good answer. Returned by the 'rndImagePiece' object
	/// </summary>
	private int goodImagePieceIndex=0;

	/// <summary>
	/// The puzzle pieces already clicked wrongly for the current image piece, so each of them can only cost a life once.
	/// </summary>
	private List<GameObject> alreadyClicked;

	private GameObject currentImagePiece;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip clickFXClip;

	/// <summary>
	/// Will add the sound FX and set every button as active. Each button will be responsible for rotating the image, in the correct direction
	/// </summary>
	void Start ()
	{	
		SoundManager.reset();
		sManager=SoundManager.getInstance();
		goodFXClip=this.sManager.addSound(goodFX,"SFX");
		badFXClip=this.sManager.addSound(badFX,"SFX");
		clickFXClip=this.sManager.addSound(clickFX,"SFX");



		foreach(GameObject g in this.rotateButtons)
		{
			g.GetOrAddComponent<MouseEventSystem>().MouseEvent+=this.RotateButtonClicked;
		}

		this.rndImage=new Randomizer(this.images.children,false);
		this.putQ();
	}

	/// <summary>
	/// Rotates the current image piece by 90 degrees in the direction of the clicked button
	/// 
	/// Responds to the buttons click
	/// </summary>
	private void RotateButtonClicked(GameObject target,MouseEventType type)
	{
		if(type==MouseEventType.CLICK && canClick)
		{
			if (this.currentImagePiece==null)
			{
				return;
			}

			this.sManager.Play(clickFXClip);

			// Button 0 turns the piece -90 degrees around z. Every other button turns it +90.
			int buttonIndex=System.Array.IndexOf(this.rotateButtons,target);

			Vector3 imageRot=currentImagePiece.transform.rotation.eulerAngles;

			if (buttonIndex==0)
				imageRot=imageRot+(Vector3.back*90);
			else
				imageRot=imageRot+(Vector3.forward*90);

			currentImagePiece.transform.rotation=Quaternion.Euler(imageRot);

			// Rotating clears the wrong-click list, so slots clicked wrongly before can be tried
			// again and can cost a life again.
			this.alreadyClicked=new List<GameObject>();

		}
	}

	private void putQ()
	{
		// This counts images started. With toAsk 2, the first image makes asked 1, so after it is
		// done 1 < 2 asks another. After the second one, 2 >= 2 wins.
		this.asked++;

		// Once every image has been used, the list starts over, so images repeat when toAsk
		// exceeds the number of images; a repeated image gets its frame, hidden slots and shown
		// pieces back.
		if(!this.rndImage.randomRule.hasNumbersLeft())
		{
			this.rndImage.randomRule.Reset();
		}

		this.imageIndex=this.rndImage.getRandom(false);
		Debug.Log("imageIndex: "+imageIndex);
		this.images.setCurrentChildIndex(imageIndex);
		this.puzzleImage.setCurrentChildIndex(imageIndex);
		this.imageFrames[imageIndex].SetActive(true);

		for (int i=0;i<this.puzzleImagePieces[imageIndex].elements.Length;i++)
		{
			// These handlers are removed again in NextPiece once every piece of this image is
			// placed.
			this.puzzleImagePieces[imageIndex][i].GetOrAddComponent<MouseEventSystem>().MouseEvent+=this.PuzzleImagePieceClicked;
			this.puzzleImagePieces[imageIndex][i].GetComponent<SpriteRenderer>().enabled=false;
			this.imagePieces[imageIndex].children[i].GetComponent<SpriteRenderer>().enabled=true;
		}

		rndImagePiece=new Randomizer(this.imagePieces[imageIndex].children,false);

		NextPiece();
	}

	private void PuzzleImagePieceClicked(GameObject target,MouseEventType type)
	{
		if (type==MouseEventType.CLICK && this.canClick)
		{
			// A slot already clicked wrongly for this piece costs no second life.
			if (alreadyClicked.Contains(target))
				return;

			if (this.currentImagePiece==null)
			{
				return;
			}

			// The clicked slot's index must equal the piece's index in imagePieces, so both must
			// share the same order.
			int slotIndex=System.Array.IndexOf(this.puzzleImagePieces[imageIndex].elements,target);
			if (slotIndex==this.goodImagePieceIndex)
			{
				// This is the quaternion z component, not degrees. Upright gives 0, 90 degrees
				// gives about 0.707 and 180 gives about 1. A limit of 0.1 allows roughly 11.5
				// degrees either way.
				if (this.currentImagePiece.transform.rotation.z<=0.1f && this.currentImagePiece.transform.rotation.z>=-0.1f )
				{
					this.canClick=false;

					Debug.Log("GOOD CLICK");
					this.sManager.Play(goodFXClip);
					this.puzzleImagePieces[imageIndex][slotIndex].GetComponent<SpriteRenderer>().enabled=true;
					this.currentImagePiece.GetComponent<SpriteRenderer>().enabled=false;
					NextPiece();
				}else
				{
					Debug.Log("BAD CLICK1");
					this.sManager.Play(badFXClip);
					this.alreadyClicked.Add(target);
					// The game is lost when decreaseLifes returns 0.
					if (this.lifeHUD.decreaseLifes()==0)
					{
						this.canClick=false;
						Debug.Log("END GAME BAD");
						this.die(0);
					}
				}
				
			}else
			{
				Debug.Log("BAD CLICK2");
				this.sManager.Play(badFXClip);
				this.alreadyClicked.Add(target);
				if (this.lifeHUD.decreaseLifes()==0)
				{
					this.canClick=false;
					Debug.Log("END GAME BAD");
					this.die(0);
				}
			}
		}
	}

	/// <summary>
	/// Keeps choosing pieces for the image currently in action. After the last one, the action goes to the main game asking loop - putQ
	/// </summary>
	private void NextPiece()
	{
		this.alreadyClicked=new List<GameObject>();//Clean list of items already clicked

		if (!rndImagePiece.randomRule.hasNumbersLeft())
		{
			Debug.Log("ALL PIECES FOUND");

			for (int i=0;i<this.puzzleImagePieces[imageIndex].elements.Length;i++)
			{
				this.puzzleImagePieces[imageIndex][i].GetOrAddComponent<MouseEventSystem>().MouseEvent-=this.PuzzleImagePieceClicked;
			}

			this.imageFrames[imageIndex].SetActive(false);

			// Clicks stay off until the effect finishes. Only then does GoodEffectDone pick the
			// next image or end the game.
			Instantiate(goodEffectPrefab,this.puzzleImage.transform.position,Quaternion.identity).ParticleSystemDone+=this.GoodEffectDone;
			return;
		}

		this.goodImagePieceIndex=rndImagePiece.getRandom(false);
		this.imagePieces[imageIndex].setCurrentChildIndex(goodImagePieceIndex);
		this.currentImagePiece=imagePieces[imageIndex].CurrentChild;

		Debug.Log("goodImagePieceIndex: "+goodImagePieceIndex);

		//Random Image Rotation
		int rotation=UnityEngine.Random.Range(1,4);

		this.currentImagePiece.transform.Rotate(new Vector3(0,0,90*rotation));
		this.canClick=true;
	}

	private void GoodEffectDone(ParticleSystemEvent target)
	{
		if (this.asked>=this.toAsk)//Reaches end
		{
			Debug.Log("END GAME GOOD");
			die(1);
		}else
			this.putQ();
	}
}
