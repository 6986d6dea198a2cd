/*
 * Shows only the pipe at index elementType and hides the rest, redoing this in edit mode too
 * whenever elementType changes; oldPipeType starts at EDITOR so the CURVE default is applied on
 * the first Update.
 */
using UnityEngine;


[ExecuteInEditMode]
public class PipeElement : MonoBehaviour 
{
	public enum PipeElementType
	{
		STRAIT = 0,
		CURVE = 1,
		EDITOR = 2
	}
	public Pipe[] pipes;
	public PipeElementType elementType = PipeElementType.CURVE;
	private PipeElementType oldPipeType = PipeElementType.EDITOR;

	public Pipe activePipe
	{
		get {
			return pipes[(int)elementType];
		}
	}

	void Update()
	{
		if(elementType != oldPipeType)
		{
			oldPipeType = elementType;

			foreach (Pipe p in pipes) {
				p.gameObject.SetActive(false);
			}

			pipes[(int)elementType].gameObject.SetActive(true);

		}
	}
}
