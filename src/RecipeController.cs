/*
 * A recipe card that on Start picks a random variant child, builds recipeItems from it and slides
 * left to x = -13. On arrival it raises RecipeIsBeingDestroyed so its owner can destroy it. A
 * click raises DoClickSound and RecipeControllerClicked, stops listening for further clicks, then
 * moves the card to the world origin at scale one. MakeDesert subscribes to all three events right
 * after Instantiate, before Start runs.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine.Events;

public class RecipeController : MonoBehaviour 
{		
	[ReadOnly] public List<GameObject> recipeItems;
	public Vector3[] itemPositions;
	/// <summary>
	/// Duration in seconds of the leftward move, so a larger value is slower.
	/// </summary>
	public float moveSpeed = 6f;
	[ReadOnly] public ObjectSequence thisSequence;

	private Transform thisTransform;

	public event UnityAction<GameObject> RecipeControllerClicked;
	public event UnityAction<GameObject> RecipeIsBeingDestroyed;
	public event UnityAction DoClickSound;

	void Start()
	{
		recipeItems = new List<GameObject>();

		thisTransform = transform;

		try{
			thisSequence = gameObject.GetComponent<ObjectSequence>();
		}catch{
			Debug.Log ("Recipe spawned has NO ObjectSequence attached");
			Destroy(gameObject);
			return;
		}

		// Random.Range with ints excludes the upper bound, so every child index can be picked.
		thisSequence.setCurrentChildIndex(Random.Range(0, thisSequence.children.Length));
		
		SetupRecipe();
		
		gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += RecipeClicked;

		thisTransform.DOMoveX(-13f, moveSpeed).SetEase(Ease.Linear).OnComplete(delegate{DestroyRecipe();});
	}

	private void SetupRecipe()
	{
		RecipeItems currentRecipeItems = thisSequence.CurrentChild.GetComponent<RecipeItems>();
		
		//required items
		for(int i = 0; i < currentRecipeItems.neededItems.Length; i++)
		{
			ObjectSequence neededItemSequence = null;
			
			try{
				neededItemSequence = currentRecipeItems.neededItems[i].GetComponent<ObjectSequence>();
			}catch{}

			if(neededItemSequence != null)
			{
				neededItemSequence.setCurrentChildIndex(Random.Range(0, neededItemSequence.children.Length));
			}

			recipeItems.Add(currentRecipeItems.neededItems[i]);
		}

		// Kept optional items fill itemPositions after the needed slots: with 3 needed items, two
		// kept optional items go to entries 3 and 4.
		int posIndex = currentRecipeItems.neededItems.Length;

		//optional items
		foreach(GameObject optionalItem in currentRecipeItems.optionalItems)
		{
			if(Random.value < 0.5f)
			{
				ObjectSequence optionalItemSequence = null;
				
				try{
					optionalItemSequence = optionalItem.GetComponent<ObjectSequence>();
				}catch{}
				
				if(optionalItemSequence != null)
				{
					optionalItemSequence.setCurrentChildIndex(Random.Range(0, optionalItemSequence.children.Length));
				}

				recipeItems.Add(optionalItem);
				optionalItem.transform.localPosition = itemPositions[posIndex];
				posIndex++;
			}
			else
			{
				// Dropped optional items are destroyed so they do not show on the card.
				Destroy(optionalItem);
			}
		}
	}
	
	private void RecipeClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.DOWN && RecipeControllerClicked != null)
		{
			if(DoClickSound != null)
				DoClickSound();

			gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= RecipeClicked;

			RecipeControllerClicked(gameObject);

			target.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
			target.transform.DOMove(Vector3.zero, 0.5f).SetEase(Ease.Linear);
		}
	}

	private void DestroyRecipe()
	{
		if(RecipeIsBeingDestroyed != null)
			RecipeIsBeingDestroyed(gameObject);
	}
}
