/*
 * Shows the detail view of one published game and lets the user play, like and comment on it. Open
 * takes a GameData record, a GameDetails card or a game ID; the ID form fetches the record first
 * and then reuses the record form. PrepareOpen locks the play and like buttons and clears old
 * comments. Load fills the fields from the summary record, requests recommended games and requests
 * the full game, whose scene_data becomes the SaveGame that Play loads. Initialization must run
 * first, since it supplies the Game instance, loaders and event subscriptions that OnDestroy
 * removes. Scene progress arrives as percentages and Update eases the bar toward them.
 */
using System.Linq;
using Talnovo.Data;
using Talnovo.ErrorHandling;
using Talnovo.Multiplayer;
using Talnovo.SceneManagement;
using Talnovo.UI.Notifications;
using Talnovo.Web;
using Time = UnityEngine.Time;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    using GameData = Talnovo.Data.GameData;
	public class GameDetailsOverlay : MonoBehaviour
	{
		private Game game;
	
		/// <summary>
		/// The summary record passed in by the caller, as opposed to fullGameData, which holds the
		/// get_game response that Play requires.
		/// </summary>
		private GameData gameData;
		
		private GameData fullGameData;
		
		/// <summary>
		/// Parsed from fullGameData.scene_data and null until that response arrives.
		/// ResetProgressBar treats null as single player.
		/// </summary>
		private SaveGame savegame;
		
		/// <summary>
		/// The card this overlay was opened from, or null when it was opened by record or by ID.
		/// UpdateLikes refreshes it after a like.
		/// </summary>
		private GameDetails gameDetails;
		
		private RemoteTextureLoader remoteTextureLoader;
		
		private RemotePostRequest remotePostRequest;
		
		private RemoteJsonLoader remoteJsonLoader;
		
		[SerializeField]
		private UserDetails userDetails;
		
		[SerializeField]
		private GameObject loadingPanel;
		
		[SerializeField]
		private GameObject scrollviewPanel;
		
		[SerializeField]
		private GameObject creatorUI;
	
		[SerializeField]
		private Text title;
		
		[SerializeField]
		private GameObject progressBarHolder;

		[SerializeField]
		private RectTransform progressBar;

		[SerializeField]
		private Button likeButton;

		[SerializeField]
		private Button submitCommentButton;

		[SerializeField]
		private Button playButton;
		
		[SerializeField]
		private Text playButtonLabel;
		
		[SerializeField]
		private Text playButtonMultiplayerLabel;
		
		[SerializeField]
		private Text playButtonSingleplayerLabel;
			
		[SerializeField]
		private Text description;
		
		[SerializeField]
		private Text username;
		
		[SerializeField]
		private InputField comment;
		
		[SerializeField]
		private RawImage profilePicture;
		
		[SerializeField]
		private Text gamesCount;
		
		[SerializeField]
		private Text likes;
		
		[SerializeField]
		private Text plays;
		
		[SerializeField]
		private Image currentPlayersImage;
		
		[SerializeField]
		private Text currentPlayersNumber;
		
		[SerializeField]
		private RawImage mainImage;

		[SerializeField]
		private Comment commentTemplate;
		
		[SerializeField]
		private Notification commentErrorNotification;
		
		[SerializeField]
		private InputField permalink;

		[SerializeField]
		private GamesList recommendedGamesList;
		
		[SerializeField]
		private ScrollRect gameScrollRect;

		/// <summary>
		/// A fraction from 0 to 1 that Update eases the bar's right anchor toward.
		/// </summary>
		private float progressBarTargetValue;

		public void Initialization( Game game )
		{
			this.game = game;

			// All three subscriptions are removed again in OnDestroy.
			this.game.GetCoroutineSyncer().ChangedProgress += GameDetailsOverlay_ChangedProgress;
			this.game.sceneController.RestoredScene += SceneController_RestoredScene;
			PhotonMatchmaking.OnFetchedRooms += UpdatePlayerNumberText;

			remoteTextureLoader = this.game.remoteTextureLoader;
			remotePostRequest = this.game.remotePostRequest;
			creatorUI = this.game.GetCreatorUI()?.gameObject;
			// The JSON loader is expected on the same GameObject as this overlay.
			remoteJsonLoader = GetComponent<RemoteJsonLoader>();
		}
		
		private void OnDestroy()
		{
			game.GetCoroutineSyncer().ChangedProgress -= GameDetailsOverlay_ChangedProgress;
			game.sceneController.RestoredScene -= SceneController_RestoredScene;
			PhotonMatchmaking.OnFetchedRooms -= UpdatePlayerNumberText;
		}

		private void SceneController_RestoredScene(object sender, SceneRestoreEventArgs e)
		{
			creatorUI.SetActive(false);
			progressBarHolder.SetActive(false);
			// Vector2.up is (0, 1), a bar of zero width at full height.
			progressBar.anchorMax = Vector2.up;
			progressBarTargetValue = 0f;
			playButton.interactable = true;
			playButtonLabel.text = "Play";
		}
		
		/// <summary>
		/// On failure this unsubscribes and returns, and the play and like buttons keep the
		/// disabled "Please wait" state from PrepareOpen.
		/// </summary>
		private void RemoteJsonLoader_LoadedRemoteJson(object sender, LoadedRemoteJsonEventArgs e)
		{
			if(!e.Successful)
			{
				remoteJsonLoader.LoadedRemoteJson -= RemoteJsonLoader_LoadedRemoteJson;
				return;
			}

			fullGameData = e.DeserializedObject as GameData;

			if(fullGameData != null) {
				// Each comment from the response is added under the comment template's parent.
				foreach(CommentData commentData in fullGameData.comments) {
					AddCommentToList(commentData);
				}

				permalink.text = fullGameData.permalink;

				// Save game data
				savegame = JsonUtility.FromJson<SaveGame>( fullGameData.scene_data );

				// The play label and the player-count display depend on the draft's multiplayer
				// flag.
				bool isMultiplayer = savegame.isMultiplayer;

				if(currentPlayersImage != null)
				{
					currentPlayersImage.gameObject.SetActive(isMultiplayer);
					currentPlayersNumber.gameObject.SetActive(isMultiplayer);

					UpdatePlayerNumberText();
				}

				playButtonSingleplayerLabel.gameObject.SetActive(!isMultiplayer);
				playButtonMultiplayerLabel.gameObject.SetActive(isMultiplayer);
			}
			
			remoteJsonLoader.LoadedRemoteJson -= RemoteJsonLoader_LoadedRemoteJson;
			
			playButton.interactable = true;
			likeButton.interactable = true;
			playButtonLabel.text = "Play";

			// When matchmaking already holds a room name, play starts at once, without waiting for
			// a click.
			if(!string.IsNullOrEmpty(PhotonMatchmaking.currentRoomName))
			{
				Play();
			}
		}

		private void UpdatePlayerNumberText()
		{
			// Room fetches can arrive before any game is opened. The count is written even when it
			// is zero.
			if(gameData == null)
			{
				return;
			}

			currentPlayersNumber.text = PhotonMatchmaking.GetPlayerCountInGame(gameData.ID).ToString();
		}
	
		private void GameDetailsOverlay_ChangedProgress(object sender, ProgressEventArgs e)
		{
			// For example, a NewPercentage of 45 gives a target of 0.45.
			progressBarTargetValue = e.NewPercentage * 0.01f;
		}
	
		public void ResetProgressBar()
		{
			progressBarTargetValue = 0.0f;
			progressBar.anchorMax = Vector2.up;
			progressBarHolder.SetActive(false);
			playButton.interactable = true;
			playButtonLabel.text = "Play";
			// A null savegame compares as not true, so the single-player label is shown.
			bool isMultiplayer = savegame?.isMultiplayer == true;
			playButtonSingleplayerLabel.gameObject.SetActive(!isMultiplayer);
			playButtonMultiplayerLabel.gameObject.SetActive(isMultiplayer);
		}
		
		public void Close()
		{
			ResetGameDetailsOverlay();
			gameObject.SetActive(false);
		}

		public void ResetGameDetailsOverlay()
		{
			comment.text = string.Empty;
			submitCommentButton.gameObject.SetActive(true);
			permalink.gameObject.SetActive(false);
			
			// Cancels any scene load that is still pending for the game being closed.
			Talnovo.SceneManagement.SceneLoader.CancelLoading();
			ResetProgressBar();
			
			permalink.text = string.Empty;
			progressBar.gameObject.SetActive(false);
		}
	
		private void PrepareOpen()
		{
			// Always scroll to the top when we open the game details overlay!
			if (gameScrollRect != null)
			{
				gameScrollRect.normalizedPosition = Vector2.one;
			}
			
			ResetProgressBar();

			// These stay locked until the full game response arrives in
			// RemoteJsonLoader_LoadedRemoteJson.
			playButton.interactable = false;
			likeButton.interactable = false;
			playButtonLabel.text = "Please wait";
			
			loadingPanel?.SetActive(true);
			scrollviewPanel?.SetActive(false);
			
			progressBar.gameObject.SetActive(true);
			progressBar.anchorMax = Vector2.up;

			ClearComments();

			// Stops any load started from the previously opened game.
			Talnovo.SceneManagement.SceneLoader.CancelLoading();
		}
		
		public void Open(GameData gameData)
		{
			this.gameData = gameData;
			this.gameDetails = null;

			PrepareOpen();
			
			Load();
		}

		public void Open(GameDetails gameDetails)
		{
			this.gameDetails = gameDetails;

			PrepareOpen();
			
			// The record is read after PrepareOpen, and Load then fills the fields from it.
			gameData = gameDetails.GetGameData();
			
			Load();
		}

		public void Open(string gameID)
		{
			// PrepareOpen is not called here. It runs later, when the fetched record is passed to
			// Open(GameData).
			if (gameScrollRect != null && gameScrollRect.verticalScrollbar != null)
			{
				gameScrollRect.verticalScrollbar.value = 0f;
			}

			remoteJsonLoader.LoadedRemoteJson += RemoteJsonLoader_LoadedRemoteGameViaID;

			remoteJsonLoader.LoadFromRemoteJson<GameData>( URLs.GamesUrl, new WebFormField[]
			{
				new WebFormField
				{
					fieldName = "action", 
					fieldValue = "get_game"
				},
				new WebFormField
				{
					fieldName = "game_id", 
					fieldValue = gameID
				}
			});
		}

		private void RemoteJsonLoader_LoadedRemoteGameViaID(object sender, LoadedRemoteJsonEventArgs e)
		{
			// Unsubscribes before the check, so a failed or non-GameData response ends quietly and
			// leaves the overlay unchanged.
			remoteJsonLoader.LoadedRemoteJson -= RemoteJsonLoader_LoadedRemoteGameViaID;

			GameData loadedGameData = e.DeserializedObject as GameData;
			if (loadedGameData == null)
			{
				return;
			}

			gameData = loadedGameData;
			
			Open(gameData);
		}

		private void Load()
		{
			// A record without an author skips the author name, game count and profile picture.
			if(userDetails != null && gameData.author != null)
			{
				userDetails.LoadUserData( new TalnovoUser { ID = gameData.author.ID, nickname = gameData.author.nickname, profile_picture = gameData.author.profile_picture } );
			}

			// Update game details - should always be present!
			if(title != null)
			{
				title.text = gameData.title;
			}
			if(description != null)
			{
				description.text = gameData.description;
			}
			if(likes != null)
			{
				likes.text = gameData.likes.ToString();
			}
			if(plays != null)
			{
				plays.text = gameData.plays.ToString();
			}
			if(username != null && gameData.author != null)
			{
				username.text = gameData.author.nickname;
			}
			if(gamesCount != null && gameData.author != null)
			{
				gamesCount.text = $"{gameData.author.games_count} games created";
			}

			// Main image
			if(mainImage != null && gameData.image_attachment_sizes != null)
			{
				mainImage.texture = null;
				remoteTextureLoader.LoadRemoteTexture( mainImage, gameData.image_attachment_sizes?.large );
			}
			
			if(profilePicture != null && gameData.author != null)
			{
				profilePicture.texture = null;
				remoteTextureLoader.LoadRemoteTexture( profilePicture, gameData.author?.profile_picture );
			}

			// The flag is stored per game ID: game 42 uses "alreadyLikedGameID_42", and a value of
			// 1 means already liked. Like checks the same key again, so the button state alone
			// does not decide whether a like is posted.
			int hasAlreadyLiked = PlayerPrefs.GetInt( $"alreadyLikedGameID_{gameData.ID}", 0 );
			likeButton.interactable = hasAlreadyLiked != 1;
			
			loadingPanel?.SetActive(false);
			scrollviewPanel?.SetActive(true);
			
			// Recommended games
			recommendedGamesList.ClearGames();
			
			// Recommended games are asked for relative to this game through base_game_id.
			recommendedGamesList.LoadGames( new WebFormField[]
			{
				new WebFormField
				{
					fieldName = "action", 
					fieldValue = "get_games"
				},
				new WebFormField
				{
					fieldName = "type", 
					fieldValue = "recommended"
				},
				new WebFormField
				{
					fieldName = "base_game_id", 
					fieldValue = gameData.ID.ToString()
				}
			});
			
			// Subscribes on every Load. The handler removes itself when the response arrives.
			remoteJsonLoader.LoadedRemoteJson += RemoteJsonLoader_LoadedRemoteJson;

			// This full record carries the comments, permalink and scene_data that the handler
			// needs to enable play.
			remoteJsonLoader.LoadFromRemoteJson<GameData>( URLs.GamesUrl, new WebFormField[]
			{
				new WebFormField
				{
					fieldName = "action", 
					fieldValue = "get_game"
				},
				new WebFormField
				{
					fieldName = "game_id", 
					fieldValue = gameData.ID.ToString()
				},
			} );
		}

		private void ClearComments()
		{
			// Only active comments are destroyed, so an inactive template survives to be cloned.
			Comment[] comments = commentTemplate.transform.parent.GetComponentsInChildren<Comment>();
			
			for(int i = 0; i < comments.Length; i++)
			{
				GameObject comment = comments[i].gameObject;

				if(comment.activeSelf)
				{
					Destroy(comment);
				}
			}
		}

		private Comment AddCommentToList(CommentData commentData)
		{
			// ReferenceEquals tests for a true null, bypassing any overloaded equality operator.
			if(ReferenceEquals(commentData, null))
			{
				return null;
			}

			GameObject newCommentObject = Instantiate( commentTemplate.gameObject, commentTemplate.transform.parent);

			Comment comment = newCommentObject.GetComponent<Comment>();
			comment.gameObject.SetActive(true);
			comment.LoadCommentData(commentData);

			return comment;
		}

		public void Play()
		{
			// Play needs both the full record and the parsed save game, so clicks made before the
			// response are ignored.
			if(fullGameData == null || savegame == null)
			{
				return;
			}

			bool isMultiplayer = savegame.isMultiplayer;
			
			Game.game.currentGameId = fullGameData.ID;
			Game.game.currentGameTitle = fullGameData.title;
			// Single-player games run in offline mode. A multiplayer game with no current room
			// opens room selection, and both cases then go on to load the game.
			if(!isMultiplayer)
			{
				PhotonConnect.StartOfflineMode();
			}
			else if(string.IsNullOrEmpty(PhotonMatchmaking.currentRoomName))
			{
				// Open room list UI (RoomSelect) upon playing a Multiplayer game
				game.GetCreatorUI().GetRoomSelect().Show();
			}
			
			playButton.interactable = false;
			playButtonLabel.text = "Loading";
			progressBarHolder.SetActive(true);

			Talnovo.SceneManagement.SceneLoader.LoadGame(savegame);
			// Registers the play with null callbacks, so its response is not read.
			remotePostRequest.Post( URLs.RegisterPlayUrl, null, null, new WebFormField[]
			{
				new WebFormField
				{
					fieldName = "game_id", 
					fieldValue = fullGameData.ID.ToString()
				}
			});
		}
	
		private void Update()
		{
			// The lerp factor is 5 times the unscaled frame time. At 60 fps that is about 0.083,
			// so the bar closes roughly 8% of the remaining gap each frame, and it keeps moving
			// while timeScale is 0.
			progressBar.anchorMax = Vector2.Lerp( progressBar.anchorMax, new Vector2( progressBarTargetValue, 1.0f ), 5.0f * Time.unscaledDeltaTime );
		}

		public void Like()
		{
			// Users who already liked a game can not anymore
			int hasAlreadyLiked = PlayerPrefs.GetInt( $"alreadyLikedGameID_{gameData.ID}", 0 );
			if(hasAlreadyLiked == 1)
			{
				return;
			}
			
			// The button is disabled before the post. UpdateLikes stores the liked flag when the
			// like callback runs.
			likeButton.interactable = false;
			remotePostRequest?.Post( URLs.LikeUrl, UpdateLikes, null, new WebFormField[]
			{
				new WebFormField
				{
					fieldName = "game_id", 
					fieldValue = gameData.ID.ToString()
				}
			});
		}

		public void SubmitComment()
		{
			if((comment == null) || (string.IsNullOrEmpty(comment.text)))
			{
				commentErrorNotification?.ShowNotification("Error! You can't submit an empty comment.");
				return;
			}
			else
			{
				remotePostRequest?.Post( URLs.CommentsUrl, CommentSubmissionCallback, null, new WebFormField[]
				{
					new WebFormField
					{
						fieldName = "action", 
						fieldValue = "post_comment"
					},
					new WebFormField
					{
						fieldName = "game_id", 
						fieldValue = gameData.ID.ToString()
					},
					new WebFormField
					{
						fieldName = "content", 
						fieldValue = comment.text
					},
					new WebFormField
					{
						fieldName = "user_token", 
						fieldValue = game.talnovoUserWrapper != null ? game.talnovoUserWrapper.userToken : string.Empty
					}
				});
			}

			// Input stays locked until the post's answer, so the text still in the field is the
			// comment that was sent.
			comment.interactable = submitCommentButton.interactable = false;
		}

		private void CommentSubmissionCallback(string text)
		{
			// A refused or failed post is reported and leaves the comment in the field to send again.
			TalnovoError error = JsonUtility.FromJson<TalnovoError>(text);
			if (error == null || TalnovoWebRequest.IsTalnovoError(error))
			{
				commentErrorNotification?.ShowNotification("Error! Your comment couldn't be posted.");
				this.comment.interactable = submitCommentButton.interactable = true;
				return;
			}

			// The new comment is built locally from the text still in the field, a fixed date
			// label and the current or an anonymous user, then placed first in the list.
			Transform comment = AddCommentToList( new CommentData
			{
				content = this.comment.text,
				date = "just now:",
				ID = gameData.ID,
				user = game.talnovoUserWrapper != null ? game.talnovoUserWrapper.user : new TalnovoUser{ nickname = "anonymous", profile_picture = string.Empty }
			})?.transform;

			comment?.SetAsFirstSibling();

			this.comment.interactable = submitCommentButton.interactable = true;
			this.comment.text = string.Empty;
		}

		private void UpdateLikes( string newLikes )
		{
			// The label takes the text returned by the like post, while both records are
			// incremented locally.
			likes.text = newLikes;

			gameData.likes++;
			fullGameData.likes++;
			
			// If we opened this overlay from a GameDetails instance, also update their UI
			gameDetails?.LoadGameData(gameData);

			PlayerPrefs.SetInt( $"alreadyLikedGameID_{gameData.ID}", 1 );
			likeButton.interactable = false;
		}
		
		public void CancelLoading()
		{
			// Cancelling from this overlay returns to the main menu.
			game.gui.GoBackToMainMenu();
		}
	}
}
