using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Backing script for rendering any kind of actual in-world damage bar that may be attached or
/// hooked onto various objects, e.g. players, vehicles, items, and enemies.
/// </summary>
public class HealthBar : MonoBehaviour {
	/// <summary>
	/// Background image, drawn behind the fill; its colour is set per faction relation in
	/// CalculateHealthBarColor.
	/// </summary>
	[SerializeField] public Image back;
	/// <summary>
	/// Filled image whose fillAmount is the hitpoint ratio, so it needs a Filled image type to
	/// shrink.
	/// </summary>
	[SerializeField] public Image health;
	[SerializeField] public Image margin;
	
	
	// attributes
	float displayTime;
	/// <summary>
	/// Scale the bar lerps toward each drawn frame; zero while hidden, displayScale or 2 while
	/// shown.
	/// </summary>
	float currentDisplayScale;
	float displayScale;
	/// <summary>
	/// Seconds Update keeps running after the display time runs out; StopDisplaying resets it to 1.
	/// </summary>
	float displayLagTime;
	
	/// <summary>
	/// Captured in Initialization before StopDisplaying zeroes the scale, so it must be read first.
	/// </summary>
	Vector3 startScale;

	bool visible;
	bool isCurrentPlayerAsset;

	GUIIngame gui;

	// properties
	public X_Asset asset { get; set; }


	// initialization
	public void Initialization(X_Asset asset, GUIIngame gui) {
		this.asset = asset;
		this.gui = gui;

		// Must run before StopDisplaying, which sets localScale to zero and would lose the prefab
		// scale.
		startScale = transform.localScale;

		StopDisplaying();
	}
	
	
	// execution
	public void NotifyPlayerChange() {
		// Cached here so Update does not compare assets every frame; call again whenever the
		// controlled asset changes.
		isCurrentPlayerAsset = Game.game.assets.currentPlayerAsset == asset;
		
		CalculateHealthBarColor();
	}

	void CalculateHealthBarColor() {
		Fraction playerFraction = Game.game.assets.CurrentPlayerFraction;
		// Assets with no faction count as Neutral, so they take the yellow branch below.
		Fraction assetFraction = (asset as X_FractionAsset)?.Fraction ?? Fraction.Neutral;

		// Wave spawners are the always-charged assets carrying the defend-to-win power.
		bool isWaveSpawner = asset.getAlwaysCharged && asset.powers.HasPower<X_WinWhenDefended>();
		
		// Reset first so only the wave spawner branch leaves the bar enlarged.
		displayScale = 1;
		// Branch order matters: the own asset wins over every faction check below.
		if (isCurrentPlayerAsset) {
			health.color = new Color(58/255.0f, 211/255.0f, 62/255.0f);
			back.color = new Color(26/255.0f, 96/255.0f, 26/255.0f);
			margin.color = new Color(0, 0, 0, 0);				// transparent

			return;
		}

		// Waves are shown green in their own capture zone.
		if (isWaveSpawner && assetFraction == playerFraction) {
			health.color = new Color(58/255.0f, 211/255.0f, 62/255.0f);
			back.color = new Color(26/255.0f, 96/255.0f, 26/255.0f);
			margin.color = new Color(0.4f, 0.4f, 0.4f);			// white-ish margin
			
			// Own-zone wave spawners draw half again as large, e.g. a startScale of 1 lerps toward
			// 1.5.
			displayScale = 1.5f;

			return;
		}

		// games players that don't have a side
		if (assetFraction == Fraction.Neutral) {
			health.color = Color.yellow;
			// Three quarters yellow, one quarter black, giving a darker yellow backdrop.
			back.color = (Color.yellow * 0.75f) + (Color.black * 0.25f);
			margin.color = new Color(0, 0, 0, 0);				// transparent

			return;
		}
		
		// allied game player
		if (assetFraction == playerFraction) {
			health.color = new Color(0, 0.90588236f, 0.7490196f);
			back.color = new Color(0.003921569f, 0.29803923f, 0.24313726f);
			margin.color = new Color(0, 0, 0, 0);				// transparent

			return;
		}
		
		// enemy game player
		health.color = new Color(235/255.0f, 25/255.0f, 0/255.0f);
		back.color = new Color(96/255.0f, 7/255.0f, 0/255.0f);
		margin.color = new Color(0, 0, 0, 0);					// transparent
	}

	public void DisplayHealth() {
		// Three seconds of visibility per call; each call restarts the countdown.
		displayTime = 3; // really long default to account for event systems that don't alert us into damage events each time
		visible = true;
	}

	public void StopDisplaying() {
		displayTime = 0;
		displayLagTime = 1;
		currentDisplayScale = 0;
		visible = false;

		transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// After the display time runs out the bar keeps drawing for displayLagTime more, then Update
	/// returns early.
	/// </summary>
	void Update() {
		// handle destruction callbacks from not attempting to handle when an asset gets destroyed
		if (asset == null) {
			// The owning asset is gone, so the bar removes itself rather than dereferencing it
			// below.
			Destroy(gameObject);
			return;
		}
		
		
		// handle visibility & lifetime
		if (displayTime > 0) {
			displayTime -= Time.deltaTime;
			if (displayTime <= 0)
				StopDisplaying();
		}
		else {
			if (displayLagTime > 0)
				displayLagTime -= Time.deltaTime;
			else
				return;
		}


		// handle actually drawing the damn thing
		if (visible) {
			// Draw only for the own asset, the first-person damage target, or assets the camera
			// can see.
			if (isCurrentPlayerAsset || IsFirstpersonAttackee() || Talnovo.Utility.Util.IsPointSeenByCamera(asset.transform.position))
				Drawing();
		}
	}

	bool IsFirstpersonAttackee() {
		// provide failure cases for if we don't have input, if we don't have the proper controls, if we don't have a target,
		// if we don't have a taker, or just a generic failure case that is not what we expect (just to be safe)
		X_FractionAsset currentPlayer = Game.game.assets.currentPlayerAsset;
		if (!currentPlayer || !(currentPlayer.activeControls is X_Controls_Joystick_Firstperson) || currentPlayer.damageTaker != asset)
			return false;

		return true;
	}

	void Drawing() {
		// Assumes float hitpoints and a non-zero maximum; e.g. 30 of 120 fills a quarter of the
		// bar.
		float percentage = asset.CurrentHitpoints / asset.MaxHitpoints;
		health.fillAmount = percentage;

		// Approaches the target at 20 times deltaTime per frame, roughly a third of the way per
		// frame at 60 fps.
		transform.localScale = Vector3.Lerp(transform.localScale, startScale * currentDisplayScale, 20 * Time.deltaTime);
		
		Positioning();
	}

	void Positioning() {
		X_FractionAsset currentPlayer = Game.game.assets.currentPlayerAsset;
		
		// First-person players always have their entity bar visible.
		if (currentPlayer && currentPlayer.activeControls is X_Controls_Joystick_Firstperson) {
			if (asset == currentPlayer) {
				transform.position = gui.healthBarBottom.position;
				currentDisplayScale = 2;
			}
			else if (asset == currentPlayer.damageTaker) {
				transform.position = gui.healthBarTop.position;
				currentDisplayScale = 2;
			}
			else if (asset.getAlwaysCharged)
				DefaultPositioning();
		}
		else
			DefaultPositioning();
	}

	void DefaultPositioning() {
		currentDisplayScale = displayScale;

		Vector3 p = asset.transform.position;
		// Anchors the bar at the bottom of the asset's bounds instead of its pivot height.
		p = new Vector3(p.x, asset.anatomy.GetLowerCenterBound(0f).y, p.z);

		// Converts to screen space, so the bar has to sit on a screen-space canvas.
		transform.position = Game.game.controls.cameras.activeCamera.WorldToScreenPoint(p);
	}
}
