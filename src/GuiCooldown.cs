/*
 * Shows a cooldown ring for one queued shot of a power, placed over the owning asset's body on
 * screen. Initialization must run before the first Update, because Update reads the shot right
 * away. Each frame, the time since the shot's cooldown counter decides visibility and fill.
 * Sibling rings are spread 40 pixels apart around the body center.
 */
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Data;

public class GuiCooldown : MonoBehaviour
{
	private Game game;
	private ShotInPipeline shot;
	private X_Power power;
	private int shotsInPipeline;
	private int shotIndex;

	public Image background;
	public Image filler;

	private bool visible;
	
	public void Initialization(Game game, ShotInPipeline shot, X_Power power, int shotIndex, int shotsInPipeline)
	{
		this.game = game;
		this.shot = shot;
		this.power = power;
		this.shotIndex = shotIndex;
		this.shotsInPipeline = shotsInPipeline;

		Color color = power.asset.mainColor;

		filler.color = color;
		background.color = new Color(color.r, color.g, color.b, 0.2f);

		// visible is set to true first so that SetVisible(false) gets past its no-change check and
		// really disables both images.
		visible = true;
		SetVisible(false);
	}


	private void Update()
	{
		Enabling();
		Positioning();
	}
	
	private void Enabling()
	{
		// Visible while the elapsed time is under the cooldown. With a cooldown of 2, the ring
		// shows for 2 seconds after the counter.
		SetVisible(Time.time - shot.GetCooldownCounter() < shot.cooldown);
	}
	
	private void SetVisible(bool onOff)
	{
		if (visible == onOff) return;
		visible = onOff;

		background.enabled = onOff;
		filler.enabled = onOff;
	}
	
	private void Positioning()
	{
		if (!visible) return;

        if(power == null || power.asset == null) return;

		Vector3 worldPosition = power.asset.anatomy.bodyCenter.position;

		// The offset centres the row of rings. With 3 shots, indices 0, 1 and 2 are placed at -40,
		// 0 and 40 pixels.
		transform.position = 
			game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(worldPosition) +
			new Vector3(shotIndex * 40f - (shotsInPipeline - 1) * 40f / 2f, 0, 0);
		
		// The fill grows from 0 to 1 over the cooldown. Half a second into a cooldown of 2, it is
		// 0.25.
		filler.fillAmount = (Time.time - shot.GetCooldownCounter()) / shot.cooldown;
	}
}
