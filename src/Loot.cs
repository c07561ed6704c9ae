/*
 * Serializable loot entry: an item slug, an amount and options that scale them.
 */
using UnityEngine;
using System;

[Serializable]
public class Loot
{
	public string itemSlug;
	public bool multiplyAmountWithAssetHealth;
	public int amount = 1;
	public float multiplyExplosionForce = 1;
}
