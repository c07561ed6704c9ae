/*
 * Game status overlay that initializes its base and then its animated counter with the same game.
 */
using UnityEngine;

public class CoinzCounterOverlay : GameStatus 
{
	public AnimatedCounter counter;

	public override void Initialization(Game game)
	{
		base.Initialization (game);
		counter.Initialization (game);
	}
}
