/*
 * GenericMouseEvent specialised to PipeElement, adding no members of its own.
 */
using UnityEngine;
using EduUtils.Events;
using UnityEngine.Events;

public class PipeElementEvent : GenericMouseEvent<PipeElement> {

}
