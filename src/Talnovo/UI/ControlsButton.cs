/*
 * TalnovoToggle subclass that caches its Button in Awake and holds controls and label references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
	public class ControlsButton : TalnovoToggle
	{
		Button button;
		MenuControls menuControls;

		public X_Controls controls;
		public Text label;

		// Use this for initialization
		void Awake () 
		{
			button = GetComponent<Button> ();
		}
	}
}
