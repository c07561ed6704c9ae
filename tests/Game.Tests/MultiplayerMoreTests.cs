using System;
using System.Linq;
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start;
using Object = UnityEngine.Object;

// The multiplayer game from the start: the seed game "Knight Duel" (two playable knights) opened by its
// deep link, played in a new room; the character choice's countdown, the game on the network, its end.
public class MultiplayerMoreTests : IDisposable
{
    public MultiplayerMoreTests()
    {
        FreshNetwork();
    }

    public void Dispose()
    {
        FreshNetwork();
    }

    [Fact]
    public void TheDuelsCharacterChoiceCountsDownOnTheNetworkClockAndStartsTheGameThePlayersDeathFailsItAndLeavingGoesBackToTheLobby()
    {
        Duel();
        Assert.Equal("Knight Duel", Commands.Find("Canvas/CreatorUI/RoomSelectMenu/Headline").GetComponent<Text>().text);
        // The new room holds the game's properties, for two players, and another client's lobby lists it.
        object[] properties = { 0, 103, "Knight Duel", PhotonNetwork.player.NickName };
        Assert.Equal(properties, new[] { "C0", "game_id", "game_title", "host_name" }.Select(k => PhotonNetwork.room.CustomProperties[k]));
        Assert.Equal(properties, new[] { "C0", "game_id", "game_title", "host_name" }.Select(k => Assert.Single(PhotonServer.List(PhotonConnect.talnovoLobby, "C0 = 0")).CustomProperties[k]));
        Assert.Equal(2, PhotonNetwork.room.MaxPlayers);
        Assert.True(PhotonNetwork.isMasterClient && PhotonClient.IsInit);
        Assert.Equal(2, Object.FindObjectsOfType<CharacterSelectField>().Length);
        Assert.Same(Knight(534088734), PhotonPlayers.myPlayerInfo.asset);

        Run("tap Canvas/CharacterSelectMenu/Button_Start", "wait 3.8");
        Assert.True(PhotonGame.countdown.isActive);
        Run("wait 0.2");

        Assert.False(PhotonGame.countdown.isActive);
        Assert.False(Game.game.gui.characterSelect.gameObject.activeSelf);
        Assert.Equal(GuiSubState.playPlay, Game.game.gui.guiSubState);
        Assert.True(PhotonGame.IsGameRunning);

        Knight(534088734).TakeDamage(200f);
        Run("frames 60");
        Assert.Equal(GuiSubState.playFailure, Game.game.gui.guiSubState);
        Assert.True(Game.game.gui.guiPlay.guiFailure.isActiveAndEnabled);
        Assert.Equal(X_Asset_Networking.GameStates.failure, PhotonPlayers.myPlayerInfo.asset.networking.ownerState);

        Run("call Canvas/PauseMenu PauseMenu.PressedQuitEditor", "frames 5");
        Assert.False(PhotonNetwork.inRoom);
        Assert.False(PhotonClient.IsInit);
        Assert.Null(Object.FindObjectOfType<PhotonGame>());
        Assert.True(PhotonNetwork.insideLobby);
        Assert.Empty(PhotonServer.List(PhotonConnect.talnovoLobby, "C0 = 0"));
        Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
    }

    // A guest joins and gets the other knight; the host closes the room; each knight has its network object;
    // only the owner's hit lowers hit points, and the host's hit knight sends them: a copy that reads that
    // update, as the guest's client sends its own knight's, takes them. The guest's knight's fall, as the
    // guest's client sends it, leaves the host's faction alone: the host's check wins the game for the host.
    [Fact]
    public void TheDuelsKnightsAreOnTheNetworkOnlyTheOwnersHitCountsAndIsSyncedAndWhenTheGuestsKnightFallsTheHostWins()
    {
        Duel();
        Run("guest", "frames 5");
        X_Asset mine = Knight(534088734);
        X_Asset other = Knight(961975470);
        Assert.Same(other, PhotonPlayers.playerInfos.Single(p => p.photonPlayer != PhotonNetwork.player).asset);
        Run("tap Canvas/CharacterSelectMenu/Button_Start", "wait 4");

        Assert.False(PhotonNetwork.room.IsOpen);
        Assert.Contains(mine.networking, PhotonInstantiate.allNetObjects);
        Assert.Contains(other.networking, PhotonInstantiate.allNetObjects);
        Assert.True(mine.networking.isInit && mine.networking.IsPlayer);
        mine.TakeDamage(30f);
        other.TakeDamage(30f);
        Assert.Equal((70f, 100f), (mine.CurrentHitpoints, other.CurrentHitpoints));
        Run("frames 5");
        object[] update = mine.networking.photonView.lastUpdate;
        Assert.Contains(70f, update);
        other.networking.photonView.Deserialize(update);
        Assert.Equal(70f, other.CurrentHitpoints);

        other.networking.photonView.RPC("RpcSyncFailure", PhotonTargets.All);
        Run("frames 2");

        Assert.Equal(GuiSubState.playVictory, Game.game.gui.guiSubState);
        Assert.True(Game.game.gui.guiPlay.guiVictory.isActiveAndEnabled);
        Assert.Equal(X_Asset_Networking.GameStates.victory, PhotonPlayers.myPlayerInfo.asset.networking.ownerState);
        Assert.False(PhotonGame.IsGameRunning);
    }

    // Game 103 opened by its deep link and played in a new room, up to the character choice.
    static void Duel()
    {
        Start.Load(20);
        Run("deeplink talnovo://open_game_103", "frames 60", "tap Canvas/CreatorUI/GameDetailsOverlay/Button_Play", "frames 60",
            "tap Canvas/CreatorUI/RoomSelectMenu/Button_NewRoom", "frames 30");
    }

    static X_Asset Knight(int id)
    {
        return Game.game.assets.GetAssetById(id);
    }

    // The servers let no third player into the duel's room of two.
    [Fact]
    public void AThirdGuestIsRefusedTheFullRoom()
    {
        Duel();
        Run("guest", "guest");

        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
    }

    // The host leaves the guest its room, which the list then offers: joined, it hands this client the
    // room's objects and the game reaches the character choice, the guest now the room's master.
    [Fact]
    public void TheGuestsRoomJoinedFromTheListReachesTheCharacterChoice()
    {
        Duel();
        Run("guest", "call Canvas/PauseMenu PauseMenu.PressedQuitEditor", "frames 20", "tap RoomField(Clone)", "frames 60",
            "tap Canvas/CreatorUI/GameDetailsOverlay/Button_Play", "frames 100");

        Assert.True(Game.game.gui.characterSelect.isActiveAndEnabled);
        Assert.NotSame(PhotonNetwork.player, PhotonNetwork.room.players.Single(p => p.IsMasterClient));
    }
}
