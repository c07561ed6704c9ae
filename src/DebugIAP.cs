/*
 * Shows purchasable content faintly until it is bought: Start switches every child renderer,
 * inactive ones included, to an alpha shader at 0.1, and OnPurchase raises alpha to 1 when the
 * product ID equals the item's slug.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class DebugIAP : MonoBehaviour {

	public X_Item xItem;

	void Start () {
		xItem = GetComponent<X_Item>();
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		Shader newShader = Shader.Find("Mobile/DiffuseWithAlpha");
		foreach(Renderer r in renderers) {
			r.material.shader = newShader;
			r.material.SetFloat("_Alpha", 0.1f);
		}
	}

	void Update () {
		
	}

	public void OnPurchase(Product product) {
		if (product.definition.id == xItem.slug) {
			Debug.Log("you purchased it!");
			Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
			foreach(Renderer r in renderers) {
				r.material.SetFloat("_Alpha", 1.0f);
			}
		}
	}
}
