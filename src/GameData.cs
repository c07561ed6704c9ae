/*
 * Serializable data shapes for JsonUtility. GameData and Author are filled from portal JSON, so
 * the JSON keys must match the field names exactly, and any missing key leaves the default shown
 * here. SavegameListWrapper and TalnovoWebviewSavegame carry local savegames back to the web page.
 */
using Talnovo.Data;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Networking;
using System.Security.Policy;

[Serializable]
public class GameData
{
	public int ID = 0;
	public string scene_data;
	public Author author;
	public string title;
	public string description;
	public int likes = 0;
	public int plays = 0;
	public int highscore = 0;
	public int author_id = 0;
	public ImageAttachmentSizes image_attachment_sizes;
	public string date;
}

[Serializable]
public class Author
{
	public int ID = 0;
	public string nickname;
}

[Serializable]
public class PackData
{
	public int ID =0;
	public string slug;
}

[Serializable]
public class SavegameListWrapper
{
	/// <summary>
	/// JsonUtility cannot serialize a bare list at the top level, so the list is wrapped in this
	/// object.
	/// </summary>
	public List<TalnovoWebviewSavegame> savegames = new List<TalnovoWebviewSavegame>();

	public SavegameListWrapper(List<TalnovoWebviewSavegame> savegames)
	{
		this.savegames = savegames;
	}
}

[Serializable]
public class TalnovoWebviewSavegame
{
	public string ID;
	public string timestamp;
	public string basepack;
	public string base64Screenshot;

	public TalnovoWebviewSavegame(string ID, string timestamp, string basepack, string base64Screenshot)
	{
		this.ID = ID;
		this.timestamp = timestamp;
		this.basepack = basepack;
		this.base64Screenshot = base64Screenshot;
	}
}
