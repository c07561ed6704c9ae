// The network prefabs that PUN instantiates by their Resources path and that no class is named after, as
// the start registers them with the stand-in engine: what their prefab files hold (see
// Placeholders.RegisterPrefab). PhotonConnect.OnJoinedRoom instantiates "Photon/PhotonMasterClient", the
// room's one object of the game's network classes; PhotonInstantiate instantiates "Photon/Networking",
// an asset's network object with its sync components.
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;

public static class PhotonPrefabs
{
    public static void Register()
    {
        Placeholders.RegisterPrefab("PhotonMasterClient", typeof(PhotonView), typeof(PhotonClient), typeof(PhotonGame), typeof(PhotonPlayers), typeof(PhotonSceneController), typeof(PhotonInstantiate));
        GameObject networking = Placeholders.RegisterPrefab("Networking", typeof(PhotonView), typeof(X_Asset_Networking), typeof(X_Sync_Transform), typeof(X_Sync_Health),
            typeof(X_Sync_Ownership), typeof(X_Sync_Power), typeof(X_Sync_Animation), typeof(X_Sync_Attack), typeof(X_Sync_FirstPerson), typeof(X_Sync_Pickup), typeof(X_Sync_PlayerName));
        // The player's name tag: a text on a canvas of its own, which X_Sync_PlayerName destroys with itself.
        GameObject canvas = Placeholders.PrefabChild(networking, "Canvas", typeof(RectTransform), typeof(Canvas));
        Text playerName = Placeholders.PrefabChild(canvas, "PlayerName", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        MainScene.Set(networking.GetComponent<X_Sync_PlayerName>(), "playerName", playerName);
    }
}
