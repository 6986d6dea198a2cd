/*
 * Holds a recipe's needed and optional item objects for SetupRecipe.
 */
using UnityEngine;

public class RecipeItems : MonoBehaviour 
{
	public GameObject[] neededItems;
	public GameObject[] optionalItems;
}
