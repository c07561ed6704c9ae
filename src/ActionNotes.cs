/*
 * Creates the action notes and helper buttons as children of this object and skips duplicates.
 * Notes are tracked per asset and action type, and helpers by action type alone, so at most one
 * Dismount helper exists however many Mount notes ask for it. Initialization must run before
 * either Add method.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionNotes : MonoBehaviour
{
	Game game;
	public GameObject actionNotePrefab;
	public GameObject actionNoteHelper_DismountPrefab;

	Dictionary<X_Asset, HashSet<PlayerAction.ActionType>> _activeActionNotes;
	HashSet<PlayerAction.ActionType> _activeActionHelpers;

	public void Initialization(Game game)
	{
		this.game = game;
		_activeActionNotes = new Dictionary<X_Asset, HashSet<PlayerAction.ActionType>>();
		_activeActionHelpers = new HashSet<PlayerAction.ActionType>();
	}

	public void AddActionNote(X_Asset asset, PlayerAction playerAction)
	{
		// An asset that already shows a note for this action type gets no second one, but a
		// different type on the same asset does.
		if (_activeActionNotes.ContainsKey(asset) && _activeActionNotes[asset].Contains(playerAction.actionType))
		{
			return;
		}

		GameObject instance = Instantiate(actionNotePrefab, Vector3.zero, Quaternion.identity);
		// Passing false keeps the prefab's local values, so the note sits inside this UI object.
		instance.transform.SetParent(transform, false);

		ActionNote actionNote = instance.GetComponent<ActionNote>();
		actionNote.Initialization(game, asset, playerAction);

		if (!_activeActionNotes.ContainsKey(asset))
		{
			_activeActionNotes.Add(asset, new HashSet<PlayerAction.ActionType>());
		}

		_activeActionNotes[asset].Add(playerAction.actionType);
	}

	public void AddActionNoteHelper(GameObject actionNoteHelperSpecificPrefab, PlayerAction.ActionType actionType)
	{
		if (_activeActionHelpers.Contains(actionType))
		{
			return;
		}

		_activeActionHelpers.Add(actionType);

		GameObject instance = Instantiate(actionNoteHelperSpecificPrefab, Vector3.zero, Quaternion.identity);
		instance.transform.SetParent(transform, false);

		ActionNoteHelper actionNote = instance.GetComponent<ActionNoteHelper>();
		actionNote.Initialization(game, actionType);
	}
}
