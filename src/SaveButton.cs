using UnityEngine;

/// <summary>
/// Button type for saving snapshots; all behaviour comes from TalnovoButton.
/// </summary>
public class SaveButton : TalnovoButton {

	public SaveButton() : base() {
	}
}
