/*
 * Looks up the Game on start; Pressed has an empty body.
 */
using UnityEngine;

public class BlueprintToggle : MonoBehaviour
{
	Game game;
	
	void Start () 
	{
		game = GameObject.Find("_Game").GetComponent<Game>();
	}
	
	public void Pressed ()
	{
		
	}
}
