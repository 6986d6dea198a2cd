/*
 * Serializable MultiDimensionalArray of PipeElement, sized through the base constructor.
 */
using System;
using EduUtils.Common;
using UnityEngine;

[Serializable]
public class PipeElementArray : MultiDimensionalArray<PipeElement> 
{
	public PipeElementArray (int size) : base(size)
	{
	}
}
