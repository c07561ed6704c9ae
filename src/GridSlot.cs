/*
 * Plain data for one grid cell: its world position and whether it is occupied.
 */
using UnityEngine;


public class GridSlot{
	
	[HideInInspector]public bool occupied;

	[HideInInspector] public Vector3 slotPosition = Vector3.zero;
}
