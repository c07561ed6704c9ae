using System.Collections.Generic;
using UnityEngine;

public class EquipmentCircles : MonoBehaviour
{
	public List<EquipmentCircle> assignmentCircles { get; set; }

	private Game game;

	public void Initialization(Game game)
	{
		this.game = game;
		this.assignmentCircles = new List<EquipmentCircle>();
	}

	public void AddEquipmentCircle(EquipmentCircle circle)
	{
		assignmentCircles.Add(circle);
	}

	/// <summary>
	/// A null or destroyed circle is ignored. A circle not in the list is still destroyed.
	/// </summary>
	public void RemoveEquipmentCircle(EquipmentCircle circle)
	{
		if (circle)
		{
			assignmentCircles.Remove(circle);
			Destroy(circle.gameObject);
		}
	}
}
