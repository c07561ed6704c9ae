/*
 * Copies whether any listed key is held into the UI controller's pressing flag, writing only when
 * it changes and clearing it when disabled.
 */
using UnityEngine;

public class Talnovo_RCC_UI_Controller : MonoBehaviour{
	public RCC_UIController rccUIController;
	public KeyCode[] keys;

	bool wasPressing;

	// Update is called once per frame
	void Update () {
		var pressing = false;

		foreach(var key in keys)
		  if(Input.GetKey(key)){
			pressing = true;
			break;
		  }

		if(pressing != wasPressing){
		  rccUIController.pressing = pressing;
		}

		wasPressing = pressing;
	}

	void OnDisable(){
	   rccUIController.pressing = false;
	}
}
