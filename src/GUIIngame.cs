/*
 * Shows the score and countdown in one text line while the substate is playPlay or editorPlay, and
 * creates health bars. Other code feeds score and timer; Update turns them into drawScore and
 * drawTime each frame, and DrawScore joins them. The score goes back to zero when a play substate
 * is entered or a snapshot is restored. StartTimer only runs once SetTimerDuration has set a
 * duration of at least 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIIngame : Panel
{
	private Game game;
	public Text victory;
	public Text failure;
	public Text scoreText;

	public Transform ingameOn3D;

	public GameObject guiCooldownPrefab;
	public Transform healthBars;
	public Transform healthBarTop, healthBarBottom;
	public GameObject healthBarPrefab;
	public float timer { get; set; }
	private float timerDuration = 0;
	private bool timerActive = false;
	public string drawTime { get; set; }
	public float score { get; set; }
	public string drawScore { get; set; }
	public DamageVignette damageVignette;


	public void Initialization(Game game)
	{
		this.game = game;
	}


	public void OnRestoreSnapshot()
	{
		SetScore(0f);
	}


	public void OnSubstateChange()
	{
		// Entering a play substate zeroes the score and draws it at once, so the text does not
		// show the last round's value for a frame.
		if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
		{
			SetScore(0f);
			DrawScore();
			scoreText.enabled = true;
		}
		else
		{
			scoreText.enabled = false;
		}
	}

	#region Score Counter
	public void SetScore(float s)
	{
		score = s;
	}

	public void Score(float s)
	{
		// Points only count during live play. The total is clamped at zero: with a score of 3,
		// Score(-5) gives 0.
		if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay) return;
		score += s;
		if (score < 0) score = 0;
	}
	#endregion

	#region Draw
	void Update()
	{
		if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay) return;
		DrawScore();
		DrawTimer();
	}
	private void DrawScore()
	{
		drawScore = score.ToString();

		// Example: timer 75 and score 30 give "1:15 ● 30". Timer 0 and score 30 give "● 30".
		if (timer > 0 && score > 0) scoreText.text = "" + drawTime + " ● " + drawScore;
		if (timer > 0 && score <= 0) scoreText.text = "" + drawTime;
		if (timer <= 0 && score > 0) scoreText.text = "● " + drawScore;
		if (timer <= 0 && score <= 0) scoreText.text = "";
	}
	private void DrawTimer()
	{
		if (!timerActive) return;
		if (timerDuration <= 0)
		{
			StopTimer();
			return;
		}
		timer -= Time.deltaTime;
		// The timer is truncated to whole seconds. For example, 65.7 gives 1 minute and 5 seconds,
		// and the padding makes it "1:05".
		int timerInt = (int)timer;
		int minutes = timerInt / 60;
		int seconds = timerInt - (minutes * 60);
		string drawSeconds = "";
		if (seconds < 10) drawSeconds = "0";
		drawTime = "" + minutes + ":" + drawSeconds + seconds;
	}
	#endregion

	#region Timer
	public void SetTimerDuration(float setTimerDuration, bool relative)
	{
		// When relative is true the value is added to the current one. Otherwise it replaces it.
		// SetTimer below follows the same rule.
		if (relative) this.timerDuration += setTimerDuration;
		else this.timerDuration = setTimerDuration;
	}

	public void SetTimer(float setTimer, bool relative)
	{
		if (relative) this.timer += setTimer;
		else this.timer = setTimer;
	}

	public void StartTimer()
	{
		if (timerDuration < 0.1) return;
		// Each start begins from the full duration. PauseTimer keeps the timer value, so
		// ResumeTimer continues from where it stopped.
		RewindTimer();
		timerActive = true;
	}

	public void StopTimer()
	{
		RewindTimer();
		drawTime = "";
		timerActive = false;
	}

	public void ResumeTimer()
	{
		timerActive = true;
	}

	public void PauseTimer()
	{
		drawTime = "";
		timerActive = false;
	}

	public void RewindTimer()
	{
		timer = timerDuration;
	}

	public HealthBar AddHealthBar(X_Asset asset)
	{

		GameObject newHealthBar = Instantiate(healthBarPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);

		// Passing false keeps the prefab's local layout under the healthBars container rather than
		// its world position.
		newHealthBar.transform.SetParent(healthBars, false);

		HealthBar returnHealthBar = newHealthBar.GetComponent<HealthBar>();
		returnHealthBar.Initialization(asset, this);
		return returnHealthBar;
	}
	#endregion
}
