using UnityEngine;

public class PersistentSceneData : MonoBehaviour {

	public static PersistentSceneData persistentSceneData;
	public float currentHighscore;
	public TalnovoUser currentTalnovoUser;

	public void Initialization()
	{
		if (persistentSceneData) return;

		persistentSceneData = this;
		DontDestroyOnLoad (gameObject);
	}
}
