using System;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using Talnovo.Creator.UI;
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start;
using Object = UnityEngine.Object;

// The multiplayer jobs on the Photon stand-in: connecting and the lobby, the room list, joining a room and
// the host's countdown. A game is played as its details overlay plays it once the game's data has come
// from the web.
public class MultiplayerTests : IDisposable
{
    public MultiplayerTests()
    {
        FreshNetwork();
    }

    public void Dispose()
    {
        FreshNetwork();
    }

    [Fact]
    public void ARoomOfTheListIsJoinedByItsRow()
    {
        RemoteRoom("r1", 7, "Arena", "Sam", 1, 2, true);
        Start.Load();

        Play(Game(true));
        Commands.Frames(2);
        RoomSelectField row = Rows(global::Game.game.GetCreatorUI().GetRoomSelect()).Single();
        Assert.Equal("Arena" + Environment.NewLine + "by Sam", Texts(row)[0]);
        Run("tap " + Commands.PathOf(row.gameObject));
        Commands.Frames(5);

        Assert.Equal("r1", PhotonMatchmaking.currentRoomName);
        Assert.False(global::Game.game.GetCreatorUI().GetRoomSelect().gameObject.activeSelf);
        Assert.Equal("r1", PhotonNetwork.room.Name);
        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        Assert.False(PhotonNetwork.isMasterClient);
        // Only the host has the start button.
        global::Game.game.gui.characterSelect.Show();
        Assert.False(Commands.Find("Canvas/CharacterSelectMenu/Button_Start").activeSelf);
    }

    [Fact]
    public void TheGameJoinsTheLobbyAtTheStartAndItsRoomListShowsJoinableRoomsFirstAndOnlyThoseCanBeEntered()
    {
        RemoteRoom("full", 7, "Arena", "Ann", 2, 2, true);
        RemoteRoom("open", 7, "Arena", "Sam", 1, 3, true);
        RemoteRoom("running", 7, "Arena", "Bo", 1, 2, false);
        RemoteRoom("other", 8, "Race", "Kim", 1, 2, true);
        Room corrupted = RemoteRoom("corrupted", 7, "Arena", "Eve", 1, 2, true);
        corrupted.CustomProperties["game_id"] = "7";
        Start.Load();
        Assert.StartsWith("Connected: True, Offline: False, In Room: False", PhotonConnect.GetConnectionInfoText());
        Assert.True(PhotonNetwork.connected && !PhotonNetwork.offlineMode && PhotonNetwork.insideLobby);

        RoomSelectField[] rows = Rows(Object.FindObjectOfType<RoomSelectMenuTab>());

        Assert.Equal(new[] { "open", "other", "full", "running" }, rows.Select(r => r.room.roomName));
        Assert.Equal(new[] { true, true, false, false }, rows.Select(r => r.GetComponent<Button>().interactable));
        Assert.Equal("(In progress) Arena" + Environment.NewLine + "by Ann", Texts(rows[2])[0]);
        Assert.Equal("2 / 2", Texts(rows[2])[1]);
        Assert.Equal(4, PhotonMatchmaking.GetPlayerCountInGame(7));
    }

    [Fact]
    public void TheCountdownStopsWhenTheHostIsLeftAlone()
    {
        Start.Load();
        Play(Game(true));
        Run("tap Canvas/CreatorUI/RoomSelectMenu/Button_NewRoom");
        Commands.Frames(10);
        PhotonPlayer guest = new PhotonPlayer();
        PhotonNetwork.room.Add(guest);
        global::Game.game.gui.characterSelect.Show();
        Run("tap Canvas/CharacterSelectMenu/Button_Start");
        Assert.True(PhotonGame.countdown.isActive);
        PhotonNetwork.room.Remove(guest);
        PhotonNetwork.SendMonoMessage("OnPhotonPlayerDisconnected", guest);

        Assert.False(PhotonGame.countdown.isActive);
    }

    // A published game with no placed assets, for two players when it is a multiplayer game.
    static SaveGame Game(bool multiplayer)
    {
        return new SaveGame("7") { isMultiplayer = multiplayer, playableAssetCount = 2 };
    }

    // The open details overlay of game 7, "Arena", once its data has come from the web, and its Play button.
    static void Play(SaveGame save)
    {
        GameDetailsOverlay overlay = global::Game.game.GetCreatorUI().GetGameDetailsOverlay();
        overlay.gameObject.SetActive(true);
        typeof(GameDetailsOverlay).GetField("fullGameData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(overlay, new Talnovo.Data.GameData { ID = 7, title = "Arena" });
        typeof(GameDetailsOverlay).GetField("savegame", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(overlay, save);
        overlay.Play();
    }

    // A room that another client made for a game, with its players, as the servers hold it.
    static Room RemoteRoom(string name, int gameId, string title, string host, int players, byte maxPlayers, bool open)
    {
        Hashtable properties = new Hashtable { { "C0", 0 }, { "game_id", gameId }, { "game_title", title }, { "host_name", host } };
        RoomOptions options = new RoomOptions { MaxPlayers = maxPlayers, CustomRoomProperties = properties, CustomRoomPropertiesForLobby = PhotonMatchmaking.CreateCustomPropertiesInLobby() };
        Room room = PhotonServer.Create(name, options, new TypedLobby("TalnovoLobby", LobbyType.SqlLobby), true);
        for (int i = 0; i < players; i++)
        {
            room.Add(new PhotonPlayer());
        }
        room.IsOpen = open;
        return room;
    }

    static RoomSelectField[] Rows(RoomSelectMenu menu)
    {
        return menu.GetComponentsInChildren<RoomSelectField>().ToArray();
    }

    static string[] Texts(RoomSelectField row)
    {
        return new[] { "FieldText", "PlayerCountText" }.Select(n => row.transform.Find(n).GetComponent<Text>().text).ToArray();
    }

    // The room list tab, hidden with the play view while a draft is edited, takes the list that comes on
    // going online again when it is shown again.
    [Fact]
    public void TheRoomListTabIsBackAfterTheBuildView()
    {
        RemoteRoom("r1", 7, "Arena", "Sam", 1, 2, true);
        Start.Load();
        Run("tap Button_Build_New_Game", "tap Tutorial/PartOne/Button_Close", "tap CreateNew", "frames 30", "key Escape",
            "tap Canvas/PauseMenu/Button_QuitEditor", "frames 30", "tap Button_Play");

        Assert.Equal("Arena" + Environment.NewLine + "by Sam", Texts(Rows(Object.FindObjectOfType<RoomSelectMenuTab>()).Single())[0]);
    }
}
