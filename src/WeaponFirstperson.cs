using UnityEngine;


/// <summary>
/// Keeps a first-person weapon on a hand transform in LateUpdate, after the hand has moved for the
/// frame. It also copies the first-person muzzle positions into the anatomy's position array each
/// frame.
/// </summary>
public class WeaponFirstperson : MonoBehaviour
{
	private Game game;
	private X_Asset asset;

	[SerializeField] private Transform attachedAtHand;
	private Vector3 positionOffset;
	private Vector3 rotationOffset;

	public Transform weaponModelHolder;
	public Animator weaponModelHolderAnimator;
	public MuzzleFlash muzzleFlash;

	public void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;

		positionOffset = transform.position - attachedAtHand.transform.position;
		rotationOffset = transform.eulerAngles - attachedAtHand.transform.eulerAngles;
	}

	void LateUpdate()
	{
		transform.position = attachedAtHand.transform.position;

		// Update muzzle positions of character anatomy
		for(int i = 0; i < asset.characterAsset.anatomy.muzzlesFirstperson.Length; i++)
		{
			// The positions array must be at least as long as muzzlesFirstperson, or indexing
			// fails.
			asset.characterAsset.anatomy.muzzlesFirstpersonPositions[i] = asset.characterAsset.anatomy.muzzlesFirstperson[i].position;
		}

		// Projectile characters only follow the hand's position; every other character also copies
		// the hand's angles.
		if (asset.characterAsset && asset.characterAsset.projectile)
			return;


		transform.eulerAngles = attachedAtHand.transform.eulerAngles;
	}
}
