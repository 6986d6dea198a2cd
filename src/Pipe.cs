/*
 * Stores pairs of 2D box colliders, each pair being the two openings of one path through the pipe.
 * getExitCollider maps one opening to its partner, and getCollision finds the first opening that
 * overlaps a given collider.
 */
using UnityEngine;
using System;

public class Pipe : MonoBehaviour 
{
	[Serializable]
	public struct ColliderPair
	{
		public BoxCollider2D col1;
		public BoxCollider2D col2;
	}

	public ColliderPair[] colliders;
	public bool interactive;
	public PipeElement parentElement;

	public BoxCollider2D getExitCollider(BoxCollider2D entrance, bool isEndPipe = false)
	{
		// An end pipe returns the first pair's col1 whatever the entrance; otherwise null means
		// the entrance is in no pair.
		if (isEndPipe) {
			return colliders[0].col1;
		}
		else
		{
			foreach (ColliderPair c in colliders) {
				
				if(c.col1 == entrance) {
					return c.col2;
				}
				if(c.col2 == entrance) {
					return c.col1;
				}
			}
		}
		return null;
	}

	public PipePathCollision getCollision(BoxCollider2D toTest)
	{
		foreach (ColliderPair c in colliders) {

			if(c.col1 != null){
				if (c.col1.bounds.Intersects(toTest.bounds)) {
					return new PipePathCollision(c.col1, this);
				}
			}
			if(c.col2 != null){
				if (c.col2.bounds.Intersects(toTest.bounds)) {
					return new PipePathCollision(c.col2,this);
				}
			}
		}
		return null;
	}

}
