/*
 * Keeps a list of equipment circles; removing one also destroys its GameObject, and a null circle
 * is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentCircles : MonoBehaviour
{
	public List<EquipmentCircle> equipmentCircles { get; set; }

	private Game game;

	public void Initialization(Game game)
	{
		this.game = game;
		this.equipmentCircles = new List<EquipmentCircle>();
	}

	public void AddEquipmentCircle(EquipmentCircle circle)
	{
		equipmentCircles.Add(circle);
	}

	public void RemoveEquipmentCircle(EquipmentCircle circle)
	{
		if (circle)
		{
			equipmentCircles.Remove(circle);
			Destroy(circle.gameObject);
		}
	}
}
