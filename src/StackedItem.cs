/*
 * UI image entry that keeps a reference to its X_Asset.
 */
using UnityEngine;

public class StackedItem : NewUIImage
{
	public X_Asset correspondingAsset;
}
