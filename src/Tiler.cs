using UnityEngine;

/// <summary>
/// Keeps its tiles laid out as a square grid that follows this object, snapped to tile-size steps.
/// </summary>
public class Tiler : MonoBehaviour {
	
	private Tile[] computedTiles;
	

	public int amountOfTiles;
	public GameObject[] tiles;
	
	private GridSlot[] gridSlots = new GridSlot[0];

	public Vector2 tileDimensions = new Vector2(0,0);

	public bool useGridManualInitialPosition;
	public Vector3 gridManualInitialPosition;
	private Vector3 gridInitialPosition = new Vector3(0,0,0);
	
	
	private Vector2 computedTilesOffset = new Vector2(0,0);
	private int amountOfTilesSqrt;

	public GameObject[] tileGameObjects;
	public Transform instantiateAsChildOf;
	
	public bool drawGizmos = true;
	public void Start(){

		// Forces the manual position to the current transform, so the else branch below never
		// runs.
		useGridManualInitialPosition = true;
		gridManualInitialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		//initialize stuff
		if (amountOfTiles < 1)
		{
			Debug.LogWarning("Your amount of tiles should be at least 9!");
		}
		
		
		if (useGridManualInitialPosition)
		{
			gridInitialPosition = gridManualInitialPosition;
		}
		else
		{
			gridInitialPosition = transform.position;
		}

		// Spawns amountOfTiles random prefabs only when none were assigned in the inspector.
		if (tileGameObjects.Length == 0 && tiles.Length > 0)
		{
			
			tileGameObjects = new GameObject[amountOfTiles];
			for (int i = 0; i < amountOfTiles; i++)
			{
				GameObject go = Instantiate(tiles[Random.Range(0,tiles.Length)]);
				
				if(instantiateAsChildOf != null)
				{
					go.transform.parent = instantiateAsChildOf;
				}
				// Sets localPosition after parenting, so this is relative to the parent when one
				// is given.
				go.transform.localPosition = new Vector3(gridInitialPosition.x, gridInitialPosition.y + 1, gridInitialPosition.z);
				go.transform.localScale = Vector3.one;
				tileGameObjects[i] = go;
			}
		}



		//Initialize our computed tiles array
		computedTiles = new Tile[tileGameObjects.Length];
		for (int j = 0; j < computedTiles.Length; j++)
		{
			computedTiles[j] = new Tile();
		}

		//For each item in computedTiles, set its tile variable to the associated game object added in inspector
		for(int i = 0; i < computedTiles.Length; i++)
		{
			computedTiles[i].tile = tileGameObjects[i].transform;
		}
		
		//Initialize our gridslot array
		gridSlots = new GridSlot[computedTiles.Length];
		for (int k = 0; k < gridSlots.Length; k++)
		{
			gridSlots[k] = new GridSlot();
		}
		
		//Gets square root of our amount of tiles that we will use to layout the grid
		amountOfTilesSqrt = (int)Mathf.Sqrt(computedTiles.Length);
		// Half the grid span minus half a tile centres it: 3 tiles of 2 give 3 - 1 = 2.
		computedTilesOffset.x = ((tileDimensions.x * amountOfTilesSqrt) / 2) - (tileDimensions.x / 2);
		computedTilesOffset.y = ((tileDimensions.y * amountOfTilesSqrt) / 2) - (tileDimensions.y / 2);
		
		TileGrid();
	}

	private void Update()
	{
		// Runs every frame so tiles follow the grid as this object moves.
		TileGrid();
	}

	private void TileGrid()
	{
		//get the current position for the grid as a vector3
		Vector3 gridPos = transform.position;


		//for each gridslot
		for (int i = 0; i < gridSlots.Length; i++)
		{
			//As you can see we're using position here
			//rounded to the nearest multiple of the tile size, as we don't want our object to move since our grid should snap to the nearest location always
			GridSlot current = gridSlots[i];
			// Column is i mod side and row is i div side; with side 3, slot 5 is column 2, row 1.
			current.slotPosition.x = RoundToNearestMultiple(tileDimensions.x,gridPos.x) + (tileDimensions.x) * (i - (amountOfTilesSqrt * Mathf.FloorToInt(i / amountOfTilesSqrt))) - computedTilesOffset.x;
			current.slotPosition.y = gridInitialPosition.y;
			Debug.Log(current.slotPosition.y);
			current.slotPosition.z = RoundToNearestMultiple(tileDimensions.y, gridPos.z) + (tileDimensions.y) * (Mathf.FloorToInt(i / amountOfTilesSqrt)) - computedTilesOffset.y;
			current.occupied = false;
			
		}

		//for each of our tiles
		for (int i = 0; i < computedTiles.Length; i++)
		{
			Tile tile = computedTiles[i];
			
			//reset correctly placed bool
			tile.correctlyPlaced = false;
			
			//check if any slot with this position exists
			for (int j = 0; j < gridSlots.Length; j++)
			{
				GridSlot gridSlot = gridSlots[j];

				// Exact Vector3 equality, so a tile off by a tiny amount counts as misplaced and
				// is moved.
				if (tile.tile.position == gridSlot.slotPosition)
				{
					tile.correctlyPlaced = true;
					gridSlot.occupied = true;
					break;
				}

			}
		}

		//for any tile still missing its position, set it to the first unoccupied grid slot
		for (int i = 0; i < computedTiles.Length; i++)
		{
			Tile tile = computedTiles[i];

			if (!tile.correctlyPlaced)
			{
				//search until we find a grid slot that isnt occupied
				for (int j = 0; j < gridSlots.Length; j++)
				{
					GridSlot gridSlot = gridSlots[j];

					if (gridSlot.occupied == false)
					{
						tile.tile.position = gridSlot.slotPosition;
						tile.correctlyPlaced = true;
						gridSlot.occupied = true;
						break;
					}
				}

			}
		}
		
		
	}

	/// <summary>
	/// Rounds value to the nearest multiple of the step and truncates to int: step 2 and 3.4 give
	/// 4.
	/// </summary>
	int RoundToNearestMultiple(float step, float value)
	{
		value /= step;
		value = Mathf.Round(value);
		value *= step;

		return (int)value;
	}

	private void OnDrawGizmos()
	{
		if (gridSlots.Length > 0 && drawGizmos)
		{
			int i = 0;
			foreach (var slot in gridSlots)
			{
				if (slot.occupied)
				{
					Gizmos.color = Color.yellow;
				}
				else
				{
					Gizmos.color = Color.red;
				}
				
				Gizmos.DrawWireCube(slot.slotPosition, new Vector3(tileDimensions.x,0,tileDimensions.y));
				i++;
			}
		}
	}
}
