/*
 * GenericMouseEvent specialised to VolcanoMole; WhackAVolcano adds one per volcano.
 */
using UnityEngine;
using EduUtils.Events;
using UnityEngine.Events;

public class VolcanoMouseEvent : GenericMouseEvent<VolcanoMole> {

}
