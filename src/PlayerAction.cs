/*
 * Serializable holder for one player action kind, taken from ActionType.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerAction
{
	public enum ActionType
	{
		None,
		Custom,
		Mount,
		Dialogue,
		Dismount,
	}

	public ActionType actionType;
}
