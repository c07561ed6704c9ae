/*
 * Custom config step that marks the persistent scene data's channel active and sets its id from
 * channelId.
 */
using UnityEngine;

public class YoungNorledexConfig : Config
{
    public int channelId;

    public override void RunCustomConfig() {
        PersistentSceneData.persistentSceneData.SetChannelActive(true);
        PersistentSceneData.persistentSceneData.SetChannelId(channelId);
    }
}
