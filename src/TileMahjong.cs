/*
 * Builds a two-layer tile-matching board and handles its clicks. Start places each tile under the
 * grid cell named by its controller's x and y. For every tile with a partner, it picks a random
 * symbol type, a shared background and decoration, and an even item index, and gives the partner
 * that index plus one. Clicks from either layer go to DoClickStuff, which keeps the first selected
 * tile in clickedTile and compares it with the next. Matched pairs are hidden, uncover the layer-0
 * tiles beneath them, and lower numberOfTiles until the level-done event fires.
 */
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;

public class TileMahjong : MonoBehaviour
{
	/// <summary>
	/// Raised once the tile count reaches zero; the level manager subscribes to move on.
	/// </summary>
	public event UnityAction TileMahjongLevelDone;

	/// <summary>
	/// Raised with 0 for a failed match, 1 for a good match and 2 when a first tile is selected.
	/// </summary>
	public event UnityAction<int> DoSound;

	public ParticleSystemCleaner goodEffectPrefab;

	public GridRep gridLayer0;
	public GridRep gridLayer1;

	public GameObject[] tiles0;
	public ObjectSequence[] tileLayer0Sequences;
	public TileController[] tileLayer0Controllers;

	public GameObject[] tiles1;
	public ObjectSequence[] tileLayer1Sequences;
	public TileController[] tileLayer1Controllers;

	/// <summary>
	/// Set to true by putQ at the end of Start and to false once the level is finished; clicks are
	/// ignored while it is false.
	/// </summary>
	public bool canClick=false;


	/// <summary>
	/// The first tile of the current selection, or null when none is selected; clickedHighlight is
	/// that tile's child at index 2, shown while it is selected.
	/// </summary>
	private GameObject clickedTile;
	private GameObject clickedHighlight;
	/// <summary>
	/// Count of unmatched tiles; it starts at the total of both layers and drops by two per match.
	/// </summary>
	private int numberOfTiles;

	private Randomizer rndTileSymbol; // the symbols random generator
	private Randomizer rndTileWord; // the words random generator
	private Randomizer rndTileBg; // the bg colors random generator
	private Randomizer rndTileDecoration;  // the star & mcycle decorations random generator

	private int bgColor; // for holding the unique bg color among two tiles (random bg color). Two tiles will have the same bg color in the same level

	void Start ()
	{
		// The upper bound is half the child count of the first tile's symbol and word sequences,
		// since each drawn value stands for two adjacent children (see itemIndex below).
		rndTileSymbol = new Randomizer (1, tiles0 [0].transform.GetChild (0).gameObject.GetComponent<ObjectSequence> ().children.Length / 2, false);
		rndTileWord = new Randomizer (1, tiles0 [0].transform.GetChild (1).gameObject.GetComponent<ObjectSequence> ().children.Length / 2, false);
		// Background and decoration draws use the children of child 3 and child 4 of the first
		// tile, so every tile must share that child layout.
		rndTileBg = new Randomizer (tiles0 [0].transform.GetChild (3).gameObject.GetComponent<ObjectSequence> ().children, false);
		rndTileDecoration = new Randomizer (tiles0 [0].transform.GetChild (4).gameObject.GetComponent<ObjectSequence> ().children, false);

		// Redraws until the value isn't 0, so index 0 is never the shared background; one bgColor
		// is used by every paired tile in this level.
		do {
			bgColor = rndTileBg.getRandom (false);
		} while (bgColor == 0);

		int symbol;

		for (int i = 0; i < tileLayer0Controllers.Length; i++)
		{
			// Every tile subscribes, but tiles not marked clickable get their collider disabled,
			// so they receive no clicks until a tile above them is matched.
			tiles0 [i].GetOrAddComponent<MouseEventSystem> ().MouseEvent += Tile0Clicked;
			if (!tileLayer0Controllers [i].clickable) {
				tiles0 [i].GetComponent<BoxCollider2D> ().enabled = false;
			}
			// Reparenting under the grid cell is what later lets a match find the layer-0 tile
			// beneath a layer-1 tile through the cell's first child.
			tiles0 [i].transform.parent = gridLayer0 [tileLayer0Controllers [i].x] [tileLayer0Controllers [i].y].transform;
			TilePair tilePair0 = tiles0 [i].GetComponent<TilePair> ();

			// Setup runs for tiles that have a partner reference and writes the same values to
			// both tiles of the pair.
			if (tilePair0.tilePair != null)
			{
				// Range with int arguments excludes the upper bound, so symbol is 0 or 1; it
				// selects the sequence child and is stored on both controllers for the type check
				// in DoClickStuff.
				symbol = UnityEngine.Random.Range (0, 2);
				tileLayer0Sequences [i].setCurrentChildIndex (symbol);
				tileLayer0Controllers [i].symbol = symbol;

				tilePair0.tilePair.gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (symbol);
				tilePair0.tilePair.symbol = symbol;

				tiles0 [i].transform.GetChild (3).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex(bgColor);


				tilePair0.tilePair.transform.GetChild (3).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (bgColor);

				// When the decoration randomizer reports no numbers left, it is reset before
				// drawing, so every pair still gets a decoration; children 4 and 5 of both tiles
				// show the same index.
				if (!rndTileDecoration.randomRule.hasNumbersLeft ()) {
					rndTileDecoration.randomRule.Reset ();
				}
				int decorationIndex = rndTileDecoration.getRandom(false);
				tiles0 [i].transform.GetChild (4).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex(decorationIndex);

				tiles0 [i].transform.GetChild (5).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex(decorationIndex);

				tilePair0.tilePair.transform.GetChild (4).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);

				tilePair0.tilePair.transform.GetChild (5).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);


				// now select evrything else

				int itemIndex;
				// Symbol 0 draws from the symbol randomizer and 1 from the word randomizer; a draw
				// of 3 gives itemIndex (3 - 1) * 2 = 4, an even index.
				if (symbol == 0) {
					if (!rndTileSymbol.randomRule.hasNumbersLeft ()) {
						rndTileSymbol.randomRule.Reset ();
					}
					itemIndex=(rndTileSymbol.getRandom (false) - 1) * 2;
				}
				else {
					if (!rndTileWord.randomRule.hasNumbersLeft ()) {
						rndTileWord.randomRule.Reset ();
					}
					itemIndex=(rndTileWord.getRandom (false) - 1) * 2;
				}

                // This tile shows the even index inside its chosen child, and its partner shows
                // itemIndex + 1 (5 in the example) in the child of the same type, which is the
                // pairing DoClickStuff checks.
                tileLayer0Sequences[i].CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex (itemIndex);



				ObjectSequence innerObjectSequence;

				if (symbol == 0)
					innerObjectSequence = tilePair0.tilePair.gameObject.transform.GetChild (0).gameObject.GetComponent<ObjectSequence> ();
				else
					innerObjectSequence = tilePair0.tilePair.gameObject.transform.GetChild (1).gameObject.GetComponent<ObjectSequence> ();

				innerObjectSequence.setCurrentChildIndex (itemIndex + 1);

			}
		}

		// Same setup as layer 0, without the collider step for tiles that are not clickable.
		for (int i = 0; i < tileLayer1Controllers.Length; i++)
		{
			tiles1 [i].GetOrAddComponent<MouseEventSystem> ().MouseEvent += Tile1Clicked;
			tiles1 [i].transform.parent = gridLayer1 [tileLayer1Controllers [i].x] [tileLayer1Controllers [i].y].transform;
			TilePair tilePair1 = tiles1 [i].GetComponent<TilePair> ();

			if (tilePair1.tilePair != null) {
				symbol = UnityEngine.Random.Range (0, 2);
				tileLayer1Sequences [i].setCurrentChildIndex (symbol);

				tileLayer1Controllers [i].symbol = symbol;

				tilePair1.tilePair.gameObject.GetComponent<ObjectSequence>().setCurrentChildIndex(symbol);
				tilePair1.tilePair.symbol = symbol;


				tiles1 [i].transform.GetChild (3).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (bgColor);


				tilePair1.tilePair.transform.GetChild (3).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (bgColor);

				if (!rndTileDecoration.randomRule.hasNumbersLeft ()) {
					rndTileDecoration.randomRule.Reset ();
				}
				int decorationIndex = rndTileDecoration.getRandom(false);
				tiles1 [i].transform.GetChild (4).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);

				tiles1 [i].transform.GetChild (5).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);

				tilePair1.tilePair.transform.GetChild (4).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);

				tilePair1.tilePair.transform.GetChild (5).gameObject.GetComponent<ObjectSequence> ().setCurrentChildIndex (decorationIndex);


				// now select evrything else

				int itemIndex;
				if (symbol == 0) {
					if (!rndTileSymbol.randomRule.hasNumbersLeft ()) {
						rndTileSymbol.randomRule.Reset ();
					}
					itemIndex=(rndTileSymbol.getRandom (false) - 1) * 2;
				}
				else {
					if (!rndTileWord.randomRule.hasNumbersLeft ()) {
						rndTileWord.randomRule.Reset ();
					}
					itemIndex=(rndTileWord.getRandom (false) - 1) * 2;
				}

				tileLayer1Sequences[i].CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(itemIndex);



				ObjectSequence innerObjectSequence;

				if (symbol == 0)
					innerObjectSequence = tilePair1.tilePair.gameObject.transform.GetChild (0).gameObject.GetComponent<ObjectSequence> ();
				else
					innerObjectSequence = tilePair1.tilePair.gameObject.transform.GetChild (1).gameObject.GetComponent<ObjectSequence> ();

				innerObjectSequence.setCurrentChildIndex (itemIndex + 1);

			}
		}



		// Clicks are accepted only after all tiles are set up.
		putQ ();

	}

     /// <summary>
     /// Both layer handlers drop input while canClick is false and forward only CLICK events,
     /// tagged with their layer.
     /// </summary>
     void Tile0Clicked(GameObject target, MouseEventType type)
    {
		if (!canClick)
			return;
		if (type == MouseEventType.CLICK) {
			DoClickStuff (0, target);
		}       
    }

	void Tile1Clicked(GameObject target, MouseEventType type)
	{
		if (!canClick)
			return;
		if (type == MouseEventType.CLICK) {
			DoClickStuff (1, target);
		}
	}

	private void DoClickStuff(int layerIndex, GameObject target)
	{
		// The target's position in its layer's tile array is used as its index in that layer's
		// controller array, so both arrays must be in the same order.
		int controllerIndex = System.Array.IndexOf ((layerIndex == 0 ? tiles0 : tiles1), target);
		TileController[] currentLayer = (layerIndex == 0 ? tileLayer0Controllers : tileLayer1Controllers);
		if (!currentLayer [controllerIndex].clickable)
			return;
		// With no tile selected yet, this one becomes the selection, the click sound (2) plays and
		// its highlight is shown.
		if (clickedTile == null)
		{
			// SOUND
			if (DoSound != null)
				DoSound.Invoke (2);

			clickedTile = target;
			clickedHighlight = clickedTile.transform.GetChild(2).gameObject;
			clickedHighlight.SetActive(true);
		}
		else
		{
			// Clicking the selected tile again deselects it without any sound.
			if (clickedTile == target)
			{
				clickedHighlight.SetActive(false);
				clickedTile = null;
				return;
			}

			// The type check compares the selected tile's symbol with the target's controller from
			// the layer array; a mismatch plays the bad sound (0), which costs a life in the level
			// manager, and clears the selection.
			TileController controller1 = clickedTile.GetComponent<TileController>();
			TileController controller2 = target.GetComponent<TileController>();



			//First check the symbol type
			if (controller1.symbol != currentLayer[controllerIndex].symbol) //these 2 are the symbols
			{
				// SOUND
				if(DoSound!=null)
					DoSound.Invoke(0);
				Debug.Log("The tile types are different");
				clickedHighlight.SetActive(false);
				clickedTile = null;
				return;
			}
			// Each tile's current child holds the item sequence whose index was set in Start.
			ObjectSequence os1= clickedTile.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>();
			ObjectSequence os2= target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>();
			// Items match only when they are the two halves of one even/odd pair: 4 matches 5 and
			// 5 matches 4, but 5 does not match 6.
			bool differentFlag=false;
			//Second Check the item
			if(os1.CurrentChildIndex%2==0)
			{
				if(os2.CurrentChildIndex!=os1.CurrentChildIndex+1)
					differentFlag=true;
			}
			else
			{
				if(os2.CurrentChildIndex!=os1.CurrentChildIndex-1)
					differentFlag=true;
			}
			//if the items are different
			if(differentFlag)
			{
				Debug.Log("The tile pictures are different");
				// SOUND
				if(DoSound!=null)
					DoSound.Invoke(0);
				clickedHighlight.SetActive(false);
				clickedTile = null;
				return;
			}
			
			Debug.Log("GOOD MATCH");
			//SOUND
			if(DoSound!=null)
				DoSound.Invoke(1);

			// A match hides both tiles; for a layer-1 tile, the first child of the layer-0 cell at
			// the same x and y is made clickable and gets its collider enabled.
			target.SetActive(false);

			if(controller2.layer==1 && gridLayer0[controller2.x][controller2.y].transform.childCount>0)
			{
				GameObject coveredTile=gridLayer0[controller2.x][controller2.y].transform.GetChild(0).gameObject;
				coveredTile.GetComponent<TileController>().clickable=true;
				coveredTile.GetComponent<BoxCollider2D>().enabled=true;
			}

			clickedTile.SetActive(false);

			if(controller1.layer==1 &&gridLayer0[controller1.x][controller1.y].transform.childCount>0)
			{
				GameObject coveredTile=gridLayer0[controller1.x][controller1.y].transform.GetChild(0).gameObject;
				coveredTile.GetComponent<TileController>().clickable=true;
				coveredTile.GetComponent<BoxCollider2D>().enabled=true;
			}


			// Effects spawn at the hidden tiles' positions; clickedTile is cleared only after this
			// because its position is still read here.
			Instantiate(goodEffectPrefab, clickedTile.transform.position, Quaternion.identity);
			Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
			clickedTile = null;
			
			// With 6 tiles in total, the third match brings the count to 0, blocks further clicks
			// and ends the level.
			numberOfTiles-=2;
			if(numberOfTiles<=0)
			{
				canClick=false;
				Debug.Log("CHANGE LEVEL");
				LevelDone();            
			}
		}
	}
	


    /// <summary>
    /// Counts every tile in both arrays, including any without a partner, and opens input.
    /// </summary>
    void putQ()
    {
        numberOfTiles = tiles0.Length + tiles1.Length;
		canClick = true;
    }


    /// <summary>
    /// Raises the done event only if something is subscribed.
    /// </summary>
    void LevelDone()
    {
        if (TileMahjongLevelDone!= null)
        {
            TileMahjongLevelDone.Invoke();
        }
    }

}
