using UnityEngine;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_Temple_Base_Large : X_Asset {

	//This runs in Initialize() in the base class X_Asset at the end.
	protected override void InitializationChild(){

	}

	//This runs in Update() in the base class X_Asset at the end.
	protected override void UpdateChild(){
		
	}
}
