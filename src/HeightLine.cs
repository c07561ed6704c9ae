/*
 * For one selected asset, draws a scrolling line at its body center that faces along the editor
 * camera, plus a dot on the surface below it. SetAsset activates this object only when an asset is
 * given, and LateUpdate then redraws each frame. The static FindHoverDragHeight steps the asset's
 * collider bounds vertically to find where it stops or starts overlapping.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeightLine : MonoBehaviour
{
	private Game game;

	Renderer heightRenderer;
	Renderer helperDotRenderer;

	Vector3 startScale;

	public Transform heightLine;
	public Transform helperDot;

	public void Initialization(Game game)
	{
		this.game = game;
		heightRenderer = heightLine.GetComponentInChildren<Renderer>();
		helperDotRenderer = helperDot.GetComponent<Renderer>();
		helperDotRenderer.enabled = false;
		ResetAsset();
	}

	private X_Asset _asset;

	public void SetAsset(X_Asset asset)
	{
		_asset = asset;
		gameObject.SetActive(asset != null);
		if (!_asset) return;
		// startScale multiplies this object's scale by the asset's x scale; Draw divides by it
		// again, so the line keeps a fixed size relative to the asset.
		startScale = transform.localScale * asset.transform.localScale.x;
		heightRenderer.material.SetColor("_TintColor", asset.mainColor);
	}

	public void ResetAsset()
	{
		SetAsset(null);
	}

	void LateUpdate()
	{
		// LateUpdate runs only on an active object, and SetAsset deactivates it for a null asset,
		// so _asset is set whenever Draw runs.
		Draw();
	}

	void Draw()
	{
		// Both parts show only while the asset is not over equipment and is at its created scale;
		// otherwise both are hidden.
		if (!_asset.isOverPotentialEquipment && _asset.transform.localScale == _asset.createdScale)
		{
			transform.localScale = startScale / _asset.transform.localScale.x;
			Quaternion rot = Quaternion.LookRotation(game.controls.cameras.editorCamera.transform.forward);
			transform.rotation = rot;
			// Pitch is zeroed and only yaw and roll are kept, so the line stays upright.
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
			transform.position = _asset.anatomy.bodyCenter.position;
			heightRenderer.enabled = true;
			// The texture scrolls one unit per second along v.
			heightRenderer.material.mainTextureOffset += new Vector2(0f, Time.deltaTime);
			helperDotRenderer.enabled = true;
			Vector3 dotPos = _asset.transform.position;
			// The dot sits 0.002 above the flat height found below the asset.
			dotPos.y = _asset.FindFlatBelowHeight() + 0.002f;
			helperDot.transform.position = dotPos;
			helperDot.transform.eulerAngles = new Vector3(90, 0, 0);
			helperDotRenderer.material.SetColor("_TintColor", _asset.mainColor);
		}
		else
		{
			heightRenderer.enabled = false;
			helperDotRenderer.enabled = false;
		}
	}

	/// <summary>
	/// Each step tests a sphere of the asset's max extent at its body center. It counts a collision
	/// when y is at or below 0, or when a non-self overlapping collider on layer 9 intersects any
	/// of the asset's collider bounds. The first test picks the direction: up if colliding, down if
	/// free. Going up stops at the first free height and going down at the first colliding one; a
	/// free start at y 1 steps down 0.005 at a time to y 0.
	/// </summary>
	public static float FindHoverDragHeight(X_Asset asset)
	{
		Rigidbody rb = asset._rigidbody;
		Collider[] cols = rb.GetComponents<Collider>();
		List<Bounds> colBounds = new List<Bounds>();
		foreach (Collider c in cols)
		{
			colBounds.Add(c.bounds);
		}

		float radius = asset.anatomy.GetMaxExtents();

		Vector3 newPos = asset.transform.position;
		Vector3 offset = asset.anatomy.bodyCenter.position - asset.transform.position;
		var directionCalculated = false;
		var direction = 0;
		while (true)
		{
			var overlap = Physics.OverlapSphere(newPos + offset, radius);
			var collision = false;
			if (newPos.y <= 0)
			{
				collision = true;
			}
			else
			{
				foreach (Collider c in overlap)
				{
					if (IsAssetItself(c.transform, asset))
						continue;

					foreach (Bounds b in colBounds)
					{
						if (b.Intersects(c.bounds))
						{
							if (c.gameObject.layer == 9)
							{
								collision = true;
								break;
							}
						}
					}
				}
			}
			if (!directionCalculated)
			{
				direction = collision ? 1 : -1;
				directionCalculated = true;
			}

			if (direction == 1 && !collision || direction == -1 && collision)
				break;

			var move = Vector3.up * 0.005f * direction;
			newPos += move;
			// The colliders never move, so their stored bounds are shifted by hand. Bounds is a
			// struct, so each copy is written back.
			for (int i = 0; i < colBounds.Count; i++)
			{
				var bounds = colBounds[i];
				bounds.center += move;
				colBounds[i] = bounds;
			}
		}
		return newPos.y;
	}

	private static bool IsAssetItself(Transform other, X_Asset asset)
	{
		// Any collider on the asset or its children counts as the asset.
		var cols = asset.GetComponentsInChildren<Collider>();
		foreach (var col in cols)
		{
			if (other == col.transform)
				return true;
		}
		return false;
	}

	public void OnRemove()
	{
		heightRenderer.enabled = false;
		helperDotRenderer.enabled = false;
		Destroy(this.gameObject);
	}
}
