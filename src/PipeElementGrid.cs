/*
 * GridRepGenereic over PipeElement cells stored in a PipeElementArray, running in edit mode.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Common;

[ExecuteInEditMode]
public class PipeElementGrid : GridRepGenereic<PipeElement, PipeElementArray> {


}
