using UnityEngine;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_CubeLightBlue : X_Asset {

	//This runs in Initialize() in the base class X_Asset at the end.
	private Material material;
	/// <summary>
	/// Takes the first child renderer's material instance, so changes affect only this object.
	/// </summary>
	protected override void InitializationChild(){
		material = GetComponentInChildren<Renderer>().material;
	}

	//This runs in Update() in the base class X_Asset at the end.
	public Transform sphereInside;

	protected override void UpdateChild(){
		// Emission goes 0 to 1 and back every 2 seconds.
		float emission = Mathf.PingPong(Time.time,1);
		
		Color baseColor = Color.grey; //Replace this with whatever you want for your base color at emission level '1'

		// Converted to gamma space before scaling the grey base colour.
		Color finalColor = baseColor*Mathf.LinearToGammaSpace(emission);

		material.SetColor("_EmissionColor", finalColor);
	}
}
