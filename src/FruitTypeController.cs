/*
 * Turns a fruit into a one-time slice target. Start reads which fruit variant the object shows and
 * subscribes to its mouse events. The first ENTER event unsubscribes, stops the fruit's own
 * physics, swaps the whole fruit for a puff and its halves, reports the object's name through
 * FruitSliced, and destroys the object after destroyTimeAfterSlice seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Events;

public class FruitTypeController : MonoBehaviour
{

	public UnityAction<string> FruitSliced;

	public FruitController[] fruits;

	public float splitForce=800f;

	public float destroyTimeAfterSlice=5f;

	private int selectedFruitIndex;


	private MouseEventSystem thisMouseEventSystem;

	private Rigidbody2D thisRigidbody2D;

	private Transform thisTransform;

	private bool isEnd=false;

	private bool canClick=true;

	void Start ()
	{
		MouseEventProccessor.Instance.captureMouseMouveEvents = true;
		thisTransform=transform;
		thisRigidbody2D=gameObject.GetComponent<Rigidbody2D>();
		thisMouseEventSystem=gameObject.GetOrAddComponent<MouseEventSystem>();
		thisMouseEventSystem.MouseEvent+=FruitClicked;
		selectedFruitIndex=(int)gameObject.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex;
	}

	void FruitClicked (GameObject target, MouseEventType type)
	{
		if(type==MouseEventType.ENTER&&canClick)
		{
			thisMouseEventSystem.MouseEvent-=FruitClicked;
			thisRigidbody2D.simulated=false;
			fruits[selectedFruitIndex].fullFruit.SetActive(false);
			fruits[selectedFruitIndex].puffEffect.SetActive(true);
			foreach (GameObject halfFruit in fruits[selectedFruitIndex].halfFruits)
			{
				halfFruit.SetActive(true);
				Rigidbody2D _rb=halfFruit.GetComponent<Rigidbody2D>();
				_rb.simulated=true;
				// Each half gets a random direction with both components in [-1, 1], scaled by
				// splitForce; (0.5, -1) at the default 800 gives a force of (400, -800).
				_rb.AddForce(new Vector2(Random.Range(-1f,1f),Random.Range(-1f,1f))*splitForce);
			}
			isEnd=true;        
			if(FruitSliced!=null)
				FruitSliced.Invoke(gameObject.name);
			Invoke("DestroyFruit",destroyTimeAfterSlice);
		}
	}

	void DestroyFruit()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// A fruit that falls below y = -20 without being sliced is destroyed at once; isEnd stops this
	/// check after a slice or after that destroy.
	/// </summary>
	void Update ()
	{
		if(isEnd)
			return;
		if(thisTransform.position.y<-20f)
		{
			isEnd=true;
			DestroyFruit();
		}
	}
}
