/*
 * Keeps at most one ControlsInterface instance per runtime type, created from prefabs and placed
 * under the gameplay controls object. Only one is marked active at a time. Because matching uses
 * GetType, two prefabs of the same class share one instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayControls : MonoBehaviour
{
	private Game game;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	[HideInInspector]
	public List<ControlsInterface> controlsInterfaces = new List<ControlsInterface>();

	public ControlsInterface activeControlsInterface;

	public ControlsInterface AddGameplayControlsCanvas(ControlsInterface controlsInterfacePrefab)
	{
		if (ControlsInterfaceExisting(controlsInterfacePrefab) == null)
		{
			ControlsInterface newInterface = Instantiate(controlsInterfacePrefab);
			newInterface.Initialization();
			// worldPositionStays false keeps the prefab's local layout under the new parent.
			newInterface.transform.SetParent(game.controls.gameplayControls.transform, false);
			controlsInterfaces.Add(newInterface);
			return newInterface;
		}
		return ControlsInterfaceExisting(controlsInterfacePrefab);
	}

	public ControlsInterface ControlsInterfaceExisting(ControlsInterface controlsInterface)
	{
		foreach (ControlsInterface i in controlsInterfaces)
		{
			if (i.GetType() == controlsInterface.GetType())
			{
				return i;
			}
		}
		return null;
	}

	public void ActivateGameplayControls(ControlsInterface setControls)
	{
		// All interfaces are switched off first. The first instance of the same type is then
		// activated, and if none was added, activeControlsInterface stays null.
		DeactivateAllGameplayControls();
		foreach (ControlsInterface i in controlsInterfaces)
		{
			if (i.GetType() == setControls.GetType())
			{
				i.Activate(true);
				activeControlsInterface = i;
				i.gameObject.SetActive(true);
				return;
			}
		}
	}

	public void DeactivateAllGameplayControls()
	{
		foreach (ControlsInterface i in controlsInterfaces)
		{
			i.Activate(false);
		}

		activeControlsInterface = null;
	}

	/// <summary>
	/// Returns the first interface whose GameObject carries the component, or null.
	/// </summary>
	public RCC_MobileButtons GetCarControls()
	{
		foreach (ControlsInterface i in controlsInterfaces)
		{
			RCC_MobileButtons ctrl = i.GetComponent<RCC_MobileButtons>();
			if (ctrl != null)
				return ctrl;
		}
		return null;
	}

	public RTC_UIMobileButtons GetTankControls()
	{
		foreach (ControlsInterface i in controlsInterfaces)
		{
			RTC_UIMobileButtons ctrl = i.GetComponent<RTC_UIMobileButtons>();
			if (ctrl != null)
				return ctrl;
		}
		return null;
	}
}
