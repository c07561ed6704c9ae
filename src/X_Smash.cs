/*
 * Melee strike for character assets. Three line casts reach 1.5 units along the asset's local
 * negative z, fanned sideways by -0.5, 0 and 0.5. They push and randomly spin any other rigidbody
 * hit, recoil the attacker, and turn the attacker toward a struck asset. A strike effect tinted
 * with the asset's colour spawns once per cast, whether or not the cast hits.
 */
using UnityEngine;

public class X_Smash : X_AttackingPower
{
	public GameObject strikeEffectPrefab;
	public GameObject sparksEffectPrefab;

	float force = 3000f;

	public override void DoPower ()
	{
		Smash ();
	}

	void Smash ()
	{
		// Prevent buildings to smash:
		if (asset.characterAsset == null) {
			return;
		}

		// Despite the name these are local x offsets, not degrees: with depth -1.5 they fan the
		// casts about 18 degrees to either side.
		float[] anglesInDegrees = {-0.5f, 0, 0.5f};

		asset._animation.PlayAnimation ("attack");
		asset.PlaySound ("smash", soundBundles);

		for (int i = 0; i < anglesInDegrees.Length; i++)
		{
			RaycastHit hit;

			Vector3 start = asset.transform.position + new Vector3 (0, 0.2f, 0);
			Vector3 ende = asset.transform.position + new Vector3 (0, 0.2f, 0) + asset.transform.TransformDirection (anglesInDegrees[i], 0, -1.5f);
			
			Debug.DrawLine (start, ende, Color.red);

			if (Physics.Linecast (start, ende, out hit))
			{
				Rigidbody rb = hit.transform.GetComponent<Rigidbody>();

				if (rb && rb != asset._rigidbody)
				{
					rb.AddForce(force * Vector3.Normalize(ende - start));
					rb.AddRelativeTorque(Random.Range(-force, force), Random.Range(-force, force), Random.Range(-force, force));
					
					// Recoil pushes the attacker along the strike direction. It is a rigidbody
					// force when gravity applies, otherwise an impact on a character controller if
					// one exists.
					Vector3 forceAxis = 1f * force * Vector3.Normalize(ende - start);

					if (asset._rigidbody.useGravity)
					{
						asset._rigidbody.AddForce(forceAxis);
					}
					else if (asset.GetComponentInChildren<X_Controls_CharacterController>())
					{
						asset.GetComponentInChildren<X_Controls_CharacterController>().ApplyImpact(forceAxis);
					}

					Instantiate(sparksEffectPrefab, hit.point, asset.transform.rotation);
				}

				X_Asset otherAsset = hit.transform.GetComponent<X_Asset>();

				if (otherAsset && otherAsset != asset)
				{
					asset.transform.LookAt(new Vector3(otherAsset.transform.position.x,asset.transform.position.y, otherAsset.transform.position.z));
					// LookAt aims the local forward at the target; the 180-degree turn then points
					// the local negative z at it.
					asset.transform.Rotate(0,180,0);

					otherAsset.PlaySound("getattacked");
				}
			}
			
			GameObject strikeEffect = Instantiate(strikeEffectPrefab, asset.transform.position, asset.transform.rotation) as GameObject;
			StrikeEffect strikeEffectClass = strikeEffect.GetComponent<StrikeEffect>();
			strikeEffectClass.SetColor(asset.mainColor);
		}
		
	}


}
