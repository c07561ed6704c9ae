using UnityEngine;

/// <summary>
/// Drives a first-person view model. Initialization stores the eye and weapon rest positions,
/// initializes a child WeaponFirstperson if there is one, and puts the child objects on layer 24.
/// Each frame, Update sways the eyes and weapon around their rest positions and eases the anatomy
/// eyes' roll toward the value from SetCurve. For projectile characters it also turns the weapon
/// holder toward a point ahead on the camera's screen-center ray. Initialization must run before
/// the first Update, because Update reads the game and asset it stores.
/// </summary>
public class ModelFirstperson : MonoBehaviour
{
	private const int FIRST_PERSON_WEAPON_LAYER = 24;
	private Game game;
	private X_Asset asset;

	float speed, curve;

	public Transform eyes, weapon;

	Vector3 eyesStartposition;
	Vector3 weaponStartposition;

	WeaponFirstperson weaponFirstperson;

	public float minRaycastDistance = 4f;

	private Vector3 crosshairHitPoint = Vector3.zero;

	public void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;

		eyesStartposition = eyes.localPosition;
		weaponStartposition = weapon.localPosition;

		weaponFirstperson = GetComponentInChildren<WeaponFirstperson>();
		if (weaponFirstperson)
			weaponFirstperson.Initialization(game, asset);

		// GetComponentsInChildren includes this object's own transform, so the root also moves to
		// the layer.
		foreach(var t in GetComponentsInChildren<Transform>())
		{
			if (t != null)
			{
				t.gameObject.layer = FIRST_PERSON_WEAPON_LAYER;
			}
		}
	}

	public WeaponFirstperson GetWeaponFirstperson()
	{
		return weaponFirstperson;
	}

	private void Update()
	{
		Swing();
		Curves();


		// Similar to 3rd person aiming with camera crosshair
		var ray = game.controls.cameras.activeCamera.ScreenPointToRay(new Vector2(Screen.width*.5f, Screen.height*.5f));
		// Calc the hit point using the camera crosshair ray
		
		crosshairHitPoint = ray.origin + ray.direction.normalized*100f;

		if (asset.characterAsset.projectile && weaponFirstperson && weaponFirstperson.weaponModelHolder)
		{
			// Aim weapon at hit point
			weaponFirstperson.weaponModelHolder.rotation = Quaternion.Lerp(weaponFirstperson.weaponModelHolder.rotation, Quaternion.LookRotation(crosshairHitPoint - weaponFirstperson.weaponModelHolder.position), 20f * Time.deltaTime);
			Debug.DrawLine(weaponFirstperson.weaponModelHolder.position, crosshairHitPoint);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawSphere(crosshairHitPoint, 0.1f);
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}

	public void SetCurve(float curve)
	{
		this.curve = curve;
	}

	void Swing()
	{
		// Eye sway repeats about every 31.4 seconds on x and twice as fast on y, with an amplitude
		// of 0.05.
		float swayX = Mathf.Sin(Time.time/5) * .05f;
		float swayY = Mathf.Sin(Time.time/5 * 2) * .05f;
		Vector3 sway = new Vector3(swayX, swayY, 0f);

		// Weapon sway repeats about every 6.3 seconds on x and twice as fast on y, shifted by 0.2
		// seconds.
		float weaponSwayX = Mathf.Sin(Time.time + .2f) * .05f;
		float weaponSwayY = Mathf.Sin((Time.time + .2f)* 2) * .05f;
		Vector3 weaponSway = new Vector3(weaponSwayX, weaponSwayY, 0);

		eyes.localPosition = eyesStartposition + sway;
		weapon.localPosition = weaponStartposition + weaponSway;
	}

	void Curves()
	{
		// curve is applied as a roll in degrees about z, eased at a rate of 5 times deltaTime.
		asset.anatomy.eyes.localRotation = Quaternion.Lerp(asset.anatomy.eyes.localRotation, Quaternion.Euler(new Vector3(0f, 0f, curve)), 5f * Time.deltaTime);
	}
}
