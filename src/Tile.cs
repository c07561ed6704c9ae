/*
 * Holds a tile's transform and whether it currently sits on a grid slot.
 */
using UnityEngine;

public class Tile{
	
	[HideInInspector]public bool correctlyPlaced;
	[HideInInspector]public Transform tile;
	
}
