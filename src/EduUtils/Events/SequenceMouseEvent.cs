/*
 * GenericMouseEvent specialised for ObjectSequence targets, adding no members.
 */
using UnityEngine;

using EduUtils.Visual;

namespace EduUtils.Events
{
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
    }
}
