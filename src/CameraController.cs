/*
 * Each frame puts the camera at the player's x and y, clamped per axis to the inspector bounds, at
 * a fixed z of -10.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public Transform player;

	public float minX;
	public float maxX;

	public float minY;
	public float maxY;

	private Transform thisTransform; 
	private Vector3 newPosition;

	// Use this for initialization
	void Start ()
	{
		this.thisTransform=this.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.newPosition=new Vector3(this.player.position.x,this.player.position.y,-10);

		// If minX exceeds maxX, the later check wins and x always ends at maxX.
		if (this.newPosition.x<minX)
			this.newPosition.x=minX;

		if (this.newPosition.x>maxX)
			this.newPosition.x=maxX;

		if (this.newPosition.y<minY)
			this.newPosition.y=minY;

		if (this.newPosition.y>maxY)
			this.newPosition.y=maxY;

		thisTransform.position=newPosition;
	}
}
