/*
 * Scene-persistent holder of highscore, current user, initial scene and fundraiser link, plus
 * channel settings written through setters. The first instance to initialize becomes the static
 * shared one.
 */
using UnityEngine;

public class PersistentSceneData : MonoBehaviour {

	public static PersistentSceneData persistentSceneData;
	public float currentHighscore;
	public TalnovoUser currentTalnovoUser;
	public string initialScene;
	public string fundraiserUrl;
	int channelId;
	bool channelActive;
	string basePack;

	public void Initialization()
	{
		// Unity's object null check makes later instances return without registering or
		// persisting.
		if (persistentSceneData) return;

		persistentSceneData = this;
		DontDestroyOnLoad (gameObject);
	}

	public void SetChannelId(int channelId) { this.channelId = channelId; }
	public void SetChannelActive(bool channelActive) { this.channelActive = channelActive; }
	public void SetBasePack(string basePack) { this.basePack = basePack; }
}
