/*
 * Game-rule helpers for scoring, firing the nearest ready shooter at a screen point, and delayed
 * end-of-level checks. Large point awards are summed within a frame and shown as one overlay in
 * Update, while small awards appear at once at a target. The win/fail checks start coroutines that
 * wait 0.1 s and then query the game's assets. Depending on the result, they call victory or
 * failure on the GUI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameMechanics : MonoBehaviour
{
	private Game game;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	/// <summary>
	/// Calling DoPoinzBig(10) and DoPoinzBig(5) in one frame shows a single 15; a call made after
	/// this Update has run in the frame is shown the next frame.
	/// </summary>
	private int poinzInCurrentFrame = 0;

	void Update()
	{
		if (poinzInCurrentFrame > 0)
		{
			game.gui.getPoinzOverlay.ShowAddedPoinzBig(poinzInCurrentFrame);
			poinzInCurrentFrame = 0;
		}
	}

	public void DoPoinzBig(int amount, bool displayPoinz = true)
	{
		// The score is always added; displayPoinz false only skips the overlay.
		game.gui.guiPlay.guiIngame.Score(amount);
		if (displayPoinz)
			poinzInCurrentFrame += amount;
	}

	public void DoPoinzSmall(int amount, Transform target)
	{
		game.gui.guiPlay.guiIngame.Score(amount);
		game.gui.getPoinzOverlay.ShowAddedPoinzSmall(amount, target);
	}

	public void RequestOneShotFromShootController(Vector3 inputPoint)
	{
		X_Controls_Shoot[] controlsShoot = game.assets.GetComponentsInChildren<X_Controls_Shoot>();
		FireClosestReadyShooterAt(inputPoint, controlsShoot);
	}

	public void FireClosestReadyShooterAt(Vector3 inputPoint, X_Controls_Shoot[] controlsShoot)
	{
		// If the ray hits nothing, hitPoint stays at the world origin and distances are measured
		// from there.
		Vector3 hitPoint = new Vector3();

		Ray ray = game.controls.cameras.activeCamera.ScreenPointToRay(inputPoint);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit))
		{
			hitPoint = hit.point;
		}

		X_Controls_Shoot closestShooter = null;
		float closestDistance = float.PositiveInfinity;
		foreach (X_Controls_Shoot c in controlsShoot)
		{
			foreach (ShotInPipeline shot in c.shotsPipeline)
			{
				// Distance is per shooter, so the inner loop just needs one ready shot; break ends
				// it at the first. The strict comparison keeps the earlier shooter on a tie, and
				// with no ready shots nothing is fired.
				if (shot.CheckReady() && Vector3.Distance(c.asset.transform.position, hitPoint) < closestDistance)
				{
					closestDistance = Vector3.Distance(c.asset.transform.position, hitPoint);
					closestShooter = c;
					break;
				}
			}
		}
		if (closestShooter)
		{
			closestShooter.FireRequestetShoot(hitPoint);
		}
	}

	public void CheckMoreFruitsBeforeWin(string slug)
	{
		StartCoroutine(CheckMoreFruitsBeforeWinCoroutine(slug));
	}

	public IEnumerator CheckMoreFruitsBeforeWinCoroutine(string slug)
	{
		yield return new WaitForSeconds(0.1f);
		List<X_Asset> moreFruits = game.assets.CheckIfAssetWithPowerExists(slug);
		// If no asset with the power remains after the 0.1 s wait, victory is called.
		if (moreFruits.Count == 0)
		{
			game.gui.CallVictory(string.Empty);
		}
	}

	/// <summary>
	/// Each slug is added once per matching power, so an asset with two matching powers appears
	/// twice.
	/// </summary>
	public List<string> GetAllSlugsFromAssetsWithPower(string checkSlug)
	{
		List<string> slugs = new List<string>();
		foreach (X_Asset asset in game.assets.assets)
		{
			if (asset.powers)
			{
				foreach (X_Power p in asset.powers.powers)
				{
					if (p.slug == checkSlug)
					{
						slugs.Add(asset.slug);
					}
				}
			}
		}
		return slugs;
	}

	public void CheckMoreAssetsWithPowerBeforeWinFail(X_Power power, bool winFail)
	{
		StartCoroutine(CheckMoreAssetsWithPowerBeforeWinFailCoroutine(power.slug, winFail));
	}

	public bool HasMoreAssetsOfFraction(string slug, Fraction fraction)
	{
		var assets = game.assets.CheckIfAssetWithPowerExists(slug);
		// Keeps only X_FractionAsset instances of the given fraction.
		assets = assets.Where((a) => a is X_FractionAsset && ((X_FractionAsset)a).Fraction == fraction).ToList();
		return assets.Count > 0;
	}

	public IEnumerator CheckMoreAssetsWithPowerBeforeWinFailCoroutine(string slug, bool winFail)
	{
		yield return new WaitForSeconds(0.1f);
		List<X_Asset> assetsWithPower = game.assets.CheckIfAssetWithPowerExists(slug);
		if (assetsWithPower.Count == 0)
		{
			// The timer stops only when no asset with the power remains, before victory (winFail
			// true) or failure.
			game.gui.guiPlay.guiIngame.StopTimer();

			if (winFail)
			{
				game.gui.CallVictory(string.Empty);
			}
			else
			{
				game.gui.CallFailure(string.Empty);
			}
		}
	}

	public void CheckMoreAssetsNotPassedYetBeforeWinFail(bool winFail)
	{
		StartCoroutine(CheckMoreAssetsNotPassedYetBeforeWinCoroutine(winFail));
	}

	public IEnumerator CheckMoreAssetsNotPassedYetBeforeWinCoroutine(bool winFail)
	{
		yield return new WaitForSeconds(0.1f);
		List<X_WinWhenPassedInTime> assetWithWinWhenPassedInTimePower = game.assets.CheckIfAssetWithWinWhenPassedInTimePowerExists();
		bool allAssetsPassed = true;
		// An empty list leaves allAssetsPassed true, so with no such assets the result is called
		// at once.
		foreach (X_WinWhenPassedInTime a in assetWithWinWhenPassedInTimePower)
		{
			if (!a.IsPassed)
				allAssetsPassed = false;
		}
		if (allAssetsPassed)
		{
			if (winFail)
			{
				game.gui.CallVictory(string.Empty);
			}
			else
			{
				game.gui.CallFailure(string.Empty);
			}
		}
	}
}
