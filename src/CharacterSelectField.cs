/*
 * One row of a multiplayer character selection, showing a playable asset's icon and team colour
 * and which player, if any, has taken it. Initialize binds the row to the asset's id and clears
 * it. UpdateAssignment then refreshes the player, matching network player infos when online or the
 * current player asset when offline. The row's buttons request ownership of the asset or kick its
 * player.
 */
using JetBrains.Annotations;
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectField : MonoBehaviour
{
    [SerializeField] private Image characterImage;
    [SerializeField] private Button playerNameFreeButton;
    [SerializeField] private Image playerNameAssignedImage;
    [SerializeField] private Text playerName;
    [SerializeField] private Image teamIcon;
    [SerializeField] private Image isMineIcon;
    [SerializeField] private Image isHostIcon;
    [SerializeField] private Button kickButton;

    PhotonPlayer player;
    int assetID;

    X_Asset asset;

    public void Initialize(X_FractionAsset playableAsset)
    {
        characterImage.sprite = playableAsset.icon;
        playerName.text = string.Empty;
        teamIcon.color = Game.game.gui.GetContextMenu().GetMenuTeam().GetTeamColor((int)playableAsset.Fraction).color;

        assetID = playableAsset.id;
        // Looks up the scene's playable asset by id; UpdateAssignment compares this asset with the
        // current player when offline.
        asset = Game.game.assets.GetPlayableAssetById(assetID);

        ClearPlayer();
    }

    public void UpdateAssignment()
    {
        if (!PhotonNetwork.offlineMode)
        {
            // The first player info with this asset id wins; no match falls through to
            // ClearPlayer.
            foreach (PlayerInfo playerInfo in PhotonPlayers.playerInfos)
            {
                if (playerInfo.photonPlayer != null &&
                    playerInfo.assetID == assetID)
                {
                    AssignPlayer(playerInfo.photonPlayer);
                    return;
                }
            }
        }
        else if (asset == Game.game.assets.currentPlayerAsset)
        {
            AssignPlayer(PhotonNetwork.player);
            return;
        }

        ClearPlayer();
    }

    void AssignPlayer(PhotonPlayer player)
    {
        this.player = player;

        playerNameFreeButton.enabled = false;

        playerNameAssignedImage.gameObject.SetActive(true);
        isMineIcon.gameObject.SetActive(player.IsLocal);
        // An empty nickname shows as "Player". The host icon appears only online, and only the
        // master client is offered the kick button, and only for other players.
        playerName.text = string.IsNullOrEmpty(player.NickName) ? "Player" : player.NickName;
        isHostIcon.gameObject.SetActive(!PhotonNetwork.offlineMode && player.IsMasterClient);
        kickButton.gameObject.SetActive(PhotonNetwork.isMasterClient && !player.IsLocal);
    }

    void ClearPlayer()
    {
        playerNameFreeButton.enabled = true;

        playerNameAssignedImage.gameObject.SetActive(false);
        isMineIcon.gameObject.SetActive(false);
        isHostIcon.gameObject.SetActive(false);
        kickButton.gameObject.SetActive(false);

        player = null;
    }

    [UsedImplicitly]
    public void PressedOwnershipButton()
    {
        // Ignored until the master setup is done, and while the countdown runs.
        if (!PhotonPlayers.isMasterSetup || PhotonGame.countdown.isActive)
        {
            return;
        }

        this.asset.networking.syncOwnership.ClientRequestOwnership();
    }

    [UsedImplicitly]
    public void PressedKickButton()
    {
        PhotonPlayers.KickPlayer(player);
    }
}
