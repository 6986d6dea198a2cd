/*
 * Holds inspector-set shelf objects and an item list, and lets other code look up an item by name
 * or switch on a child.
 */
using UnityEngine;

public class DesertController : MonoBehaviour {
	public Transform leftShelfTransform;
	public GameObject[] leftShelfItems;
	public GameObject[] items;

	/// <summary>
	/// Returns the first entry in items whose name equals the argument, or null when none does.
	/// </summary>
	public GameObject GetItemByName (string itemNameToCheck)
	{
		GameObject objectToReturn = null;

		foreach (GameObject item in items)
		{
			if(item.name==itemNameToCheck)
			{
				objectToReturn=item;
				break;
			}
		}

		return objectToReturn;
	}

	public void SetActiveStarOrPlanet (Transform item, int index)
	{
        item.GetChild(index).gameObject.SetActive(true);
    }
}
