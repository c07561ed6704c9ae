/*
 * Turns this object into a static display copy by stripping animation, equipment, physics,
 * colliders and lights, then points the portrait camera at it. Initialization must run first,
 * because conversion reaches the camera through the stored game reference.
 */
using UnityEngine;

public class X_Ambassador : MonoBehaviour {
    Game game;
    X_Blueprint blueprint;
    

    public void Initialization(X_Blueprint blueprint, Game game){
        this.game = game;
        this.blueprint = blueprint;
		ConvertToAmbassador();
    }

	public void ConvertToAmbassador(){
		Transform[] children = GetComponentsInChildren<Transform>();

		foreach (Transform c in children){
			// Only direct children are checked: one with an animation component survives, losing
			// that component and any equipment holder below it, while every other child is
			// destroyed.
			if (c.parent == transform){
				if (c.GetComponent<X_Asset_Animation>()){
					Destroy(c.GetComponent<X_Asset_Animation>());

					if (c.GetComponentInChildren<EquipmentHolder>()){
						Destroy(c.GetComponentInChildren<EquipmentHolder>().gameObject);
					}
				}else{
					Destroy(c.gameObject);
				}
			}
		}

		if (GetComponent<CharacterController>()){
			Destroy(GetComponent<CharacterController>());
		}

		if (GetComponent<RCC_CarControllerV3>()){
			Destroy(GetComponent<RCC_CarControllerV3>());
		}

		Destroy(GetComponent<Rigidbody>());

		Collider[] colliders = GetComponentsInChildren<Collider>();

		foreach (Collider c in colliders){
			if (!(c is CharacterController)){
				// Non-convex mesh colliders stay.
				if (!(c is MeshCollider) || (c as MeshCollider).convex){
					Destroy(c);
				}
			}
		}


		Light[] lights = GetComponentsInChildren<Light>();

		foreach (Light l in lights){
			Destroy(l.gameObject);
		}

		Renderer[] renderers = GetComponentsInChildren<Renderer>();

		foreach (Renderer r in renderers){
			r.receiveShadows = false;
		}

		X_Asset_Anatomy anatomy = gameObject.GetComponentInChildren<X_Asset_Anatomy>();

		Transform portraitTarget;

		// Falls back to the root when there is no anatomy or face.
		if (anatomy && anatomy.face){
			portraitTarget = anatomy.face;
		}else{
			portraitTarget = gameObject.transform;
		}

		game.controls.cameras.portraitCamera.SetAsPortrait(transform, portraitTarget);
        game.controls.cameras.portraitCamera.DisplayHide(true);
	}
}
