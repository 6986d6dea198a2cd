/*
 * Runs a recipe-matching game in rounds. putQ spawns scrolling recipe cards on a timer. Clicking a
 * card stops spawning, keeps it as selectedRecipe and shows the form panel. FormClicked accepts
 * the form named by the card's first item, shows the matching desert and slides both shelves in.
 * ShelfItemClicked then checks shelf clicks against the remaining items in order. When all items
 * are placed a particle effect plays, and GoodEffectDone either ends the game or resets and calls
 * putQ. canClick gates both click handlers, and every wrong click costs a life.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Interface;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Sound;

public class MakeDesert : MainGameScript 
{
	public float recipeSpawnTime = 2f;
	public EduUtils.GameUtil.LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip clickFX;
	public ParticleSystemCleaner goodEffectPrefab;


	public float shelfMoveSpeed = 0.5f;


	public GameObject form;
	public GameObject[] formsToClick;


	
	public float leftShelfLocalY = -5.13f;

	public float rightShelfY = -1.09f;

	public GameObject recipePrefab;
	public ObjectSequence desert;
	public Transform rightShelfTransform;

	public GameObject[] rightShelfItems;
	public Vector3 recipeSpawnPosition;

	/// <summary>
	/// Rounds started so far; putQ increments it before each round, so with toAsk = 5 the fifth
	/// finished round reaches 5 and GoodEffectDone ends the game.
	/// </summary>
	private int asked;
	public bool canClick = false;
	private List<GameObject> recipes;
	private RecipeController selectedRecipe;
	private DesertController currentDesert;
	
	/// <summary>
	/// Position in selectedRecipe.recipeItems of the next shelf item to find; it starts at 1
	/// because item 0 is the form, matched in FormClicked.
	/// </summary>
	private int recipeItemIndex = 1;
	
	private int numberOfStarsOrPlanets;
	
	private Vector3 currentDesertLeftShelfInitialPosition;
	private Vector3 rightShelfInitialPosition;
	/// <summary>
	/// Wrong targets clicked since the last correct click; the handlers ignore them, so a wrong
	/// target costs at most one life per step.
	/// </summary>
	private List<GameObject> alreadyClicked;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip clickFXClip;
	public int toAsk = 5;

	void Start () 
	{

		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		//add sound components
		goodFXClip = sManager.addSound (goodFX,"SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		clickFXClip = sManager.addSound (clickFX, "SFX");

		foreach(GameObject form in formsToClick)
		{	
			form.GetOrAddComponent<MouseEventSystem>().MouseEvent += FormClicked;
		}

		foreach(GameObject shelf in rightShelfItems)
		{	
			shelf.GetOrAddComponent<MouseEventSystem>().MouseEvent += ShelfItemClicked;
		}
		putQ ();
	}

	private void ShelfItemClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick && !alreadyClicked.Contains(target))
		{
			string targetName = string.Empty;

			ObjectSequence targetSequence = null;
			
			try{
				targetSequence = selectedRecipe.recipeItems[recipeItemIndex].GetComponent<ObjectSequence>();
			}catch{}
			
			// Plain items and star or planet items match by their own name; items with a sequence
			// match by the name of the variant chosen for them in RecipeController.SetupRecipe.
			if(targetSequence == null || selectedRecipe.recipeItems[recipeItemIndex].name == "star" || selectedRecipe.recipeItems[recipeItemIndex].name == "planet")
			{
				targetName = selectedRecipe.recipeItems[recipeItemIndex].name;
			}
			else
			{
				targetName = targetSequence.CurrentChild.name;
			}
			if(target.name == targetName)
			{
				canClick = false;
				Debug.Log("GOOD CLICK");
				sManager.Play(goodFXClip);
				alreadyClicked = new List<GameObject>();

				GameObject desertItem = currentDesert.GetItemByName(selectedRecipe.recipeItems[recipeItemIndex].name);

				if(desertItem != null)
				{
					desertItem.SetActive(true);

					ObjectSequence desertSequence = null;

					try{
						desertSequence = desertItem.GetComponent<ObjectSequence>();
					}catch{}

					if(desertSequence != null)
					{
						if(targetSequence != null)
						{
							// Shows the same variant on the desert as on the recipe card.
							desertSequence.setCurrentChildIndex((int)targetSequence.CurrentChildIndex);
							recipeItemIndex++;
						}
					}
					else
					{
						// Star and planet items take several correct clicks: each click places one
						// more, and the item completes at CurrentChildIndex + 2 placements, so
						// index 1 needs three clicks.
						if(targetName == "star" || targetName == "planet")
						{
							currentDesert.SetActiveStarOrPlanet(desertItem.transform, numberOfStarsOrPlanets);
							numberOfStarsOrPlanets++;

							if(numberOfStarsOrPlanets >= targetSequence.CurrentChildIndex + 2)
							{
								numberOfStarsOrPlanets = 0;
								recipeItemIndex++;
							}
						}
						else
						{
							recipeItemIndex++;
						}
					}
				}

				// canClick stays false here, so no clicks land until the next round's card is
				// chosen.
				if(recipeItemIndex >= selectedRecipe.recipeItems.Count)
				{
					Debug.Log("DESERT READY");
					Vector3 caravanPosition = currentDesert.transform.GetChild(1).GetChild(0).position;
					Vector3 effectPosition = new Vector3(caravanPosition.x, caravanPosition.y + 2f, 0f);
					ParticleSystemCleaner effect = Instantiate(goodEffectPrefab, effectPosition, Quaternion.identity);
					effect.ParticleSystemDone += GoodEffectDone;
				}
				else
				{
					canClick = true;
				}
			}
			else
			{
				Debug.Log("BAD CLICK");

				
				sManager.Play(badFXClip);
				alreadyClicked.Add(target);

				if(lifeHUD.decreaseLifes() == 0)
				{
					canClick = false;
					Debug.Log("END GAME BAD");
					die (0);
				}
			}
		}
	}

	private void GoodEffectDone (ParticleSystemEvent target)
	{
		if(asked >= toAsk)
		{
			Debug.Log("END GAME GOOD");
			die (1);
		}
		else
		{
			// FormClicked subscribes again whenever this desert is chosen, so without this the
			// same MouseEventSystem would collect duplicate handlers.
			for(int i = 0; i < currentDesert.leftShelfItems.Length; i++)
			{
				currentDesert.leftShelfItems[i].GetComponent<MouseEventSystem>().MouseEvent -= ShelfItemClicked;
			}

			// Hides every desert item and every star or planet child so the desert starts empty
			// when it is shown again.
			foreach(GameObject item in currentDesert.items)
			{
				if(item.name == "star" || item.name == "planet")
				{
					foreach(Transform child in item.transform)
					{
						if(child.gameObject.activeSelf)
							child.gameObject.SetActive(false);
					}
				}

				if(item.activeSelf)
					item.SetActive(false);
			}

			currentDesert.leftShelfTransform.localPosition = currentDesertLeftShelfInitialPosition;
			rightShelfTransform.position = rightShelfInitialPosition;

			Destroy(selectedRecipe.gameObject);

			currentDesert = null;
			selectedRecipe = null;

			desert.gameObject.SetActive(false);
			
			numberOfStarsOrPlanets = 0;
			recipeItemIndex = 1;

			foreach(GameObject f in formsToClick)
			{
				FormController form = f.GetComponent<FormController>();
				if(form.highlight.activeSelf)
					form.highlight.SetActive(false);
			}
			
			putQ();
		}
	}
	
	private void FormClicked (GameObject target, EduUtils.Events.MouseEventType type)
	{
		if (type == EduUtils.Events.MouseEventType.DOWN && canClick && !alreadyClicked.Contains(target))
		{		
			if(target.name == selectedRecipe.recipeItems[0].name)
			{
				canClick = false;
				Debug.Log("GOOD CLICK");
				sManager.Play (goodFXClip);
				alreadyClicked = new List<GameObject>();
				
				form.SetActive(false);
				// The desert variant is picked with the card's own sequence index, so desert
				// children and recipe variants line up by index.
				desert.setCurrentChildIndex((int)selectedRecipe.thisSequence.CurrentChildIndex);
				desert.gameObject.SetActive(true);
				
				currentDesert = desert.CurrentChild.GetComponent<DesertController>();

				foreach(GameObject item in currentDesert.leftShelfItems)
				{
					item.GetOrAddComponent<MouseEventSystem>().MouseEvent += ShelfItemClicked;
				}

				// Saved before the tweens start so GoodEffectDone can put the shelves back.
				currentDesertLeftShelfInitialPosition = currentDesert.leftShelfTransform.localPosition;
				rightShelfInitialPosition = rightShelfTransform.position;

				currentDesert.leftShelfTransform.DOLocalMoveY(leftShelfLocalY, shelfMoveSpeed).SetEase(Ease.Linear);
				// Clicks reopen only when the right shelf finishes moving; both tweens use
				// shelfMoveSpeed as their duration.
				rightShelfTransform.DOMoveY(rightShelfY, shelfMoveSpeed).SetEase(Ease.Linear).OnComplete(delegate{canClick = true;});
			}
			else
			{
				Debug.Log("BAD CLICK");
				alreadyClicked.Add(target);
				sManager.Play (badFXClip);

				if(lifeHUD.decreaseLifes() == 0)
				{
					canClick = false;
					Debug.Log("END GAME BAD");
					die (0);
				}
			}
		}
	}
	
	private void putQ()
	{
		asked++;

		recipes = new List<GameObject>();
		alreadyClicked = new List<GameObject>();
		// Spawns a card at once and then every recipeSpawnTime seconds until
		// RecipeControllerClicked calls CancelInvoke.
		InvokeRepeating ("SpawnRecipe", 0f, recipeSpawnTime);
	}
	
	private void SpawnRecipe()
	{
		GameObject spawnedRecipe = Instantiate(recipePrefab, recipeSpawnPosition, Quaternion.identity);
		RecipeController controller = spawnedRecipe.GetComponent<RecipeController>();
		controller.RecipeControllerClicked += RecipeControllerClicked;
		controller.RecipeIsBeingDestroyed += RecipeIsBeingDestroyed;
		controller.DoClickSound += DoClickSound;

		recipes.Add(spawnedRecipe);
	}

	private void DoClickSound ()
	{
		sManager.Play (clickFXClip);
	}

	private void RecipeIsBeingDestroyed (GameObject destroyedRecipe)
	{
		if(recipes.Contains(destroyedRecipe))
			recipes.Remove(destroyedRecipe);

		Destroy(destroyedRecipe);
	}

	private void RecipeControllerClicked (GameObject clickedRecipe)
	{
		CancelInvoke();

		foreach(GameObject recipe in recipes)
		{
			// Killing the tweens stops the chosen card from finishing its move and raising
			// RecipeIsBeingDestroyed; RecipeController starts its own scale and move tweens after
			// this handler returns.
			recipe.transform.DOKill();

			if(recipe != clickedRecipe)
				Destroy (recipe);
		}

		recipes = null;

		selectedRecipe = clickedRecipe.GetComponent<RecipeController>();
		form.SetActive(true);

		canClick = true;
	}
}
