/*
 * Links the app to a web portal shown in a UniWebView. Initialization registers one shared
 * instance, checks connectivity, waits briefly for OneSignal subscription data and then loads the
 * page. Messages from the page arrive in OnReceivedMessage, which dispatches on the message path.
 * Depending on the path it stages scene loads on SceneHandler, reads or writes local savegames,
 * likes and screenshots, or replies to the page. Replies are JavaScript strings passed to
 * EvaluatingJavaScript. Their string arguments are escaped for single-quoted literals. Load state
 * is kept in isLoaded, and the current game ID is shared through SetCurrentGameId and
 * GetCurrentGameId.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using System.Globalization;


[RequireComponent (typeof (UniWebView))]
public class TalnovoWebView: MonoBehaviour
{
	[HideInInspector]
	public Game game;

	/// <summary>
	/// Static handle set by the first Initialization call. Any later instance finds it set and
	/// returns without wiring anything.
	/// </summary>
	public static TalnovoWebView talnovoWebView;
	[HideInInspector]
	public UniWebView webview;

	/// <summary>
	/// Set to true only in Webview_OnLoadComplete. Both IsLoaded and Loaded report this value.
	/// </summary>
	private bool isLoaded = false;

	/// <summary>
	/// Likes list filled in check_game_like and written to PlayerPrefs only when
	/// game_liked_callback arrives, so it carries state between those two messages.
	/// </summary>
	private Likes globalLikes;

	public InternetConnectionToastMessage internetConnectionToastMessage;
	/// <summary>
	/// Holds the game ID last stored by load_game or run_contest. It is 0 until one of them runs.
	/// </summary>
	private int currentGameId = 0;
	/// <summary>
	/// Fetched in CheckInternetConnection. It stays null until a connectivity probe succeeds, which
	/// is why get_info checks it before reading the user ID.
	/// </summary>
	private OSPermissionSubscriptionState permissionSubscriptionState = null;

	/// <summary>
	/// Call this once to set up; the static guard turns any repeat call into a no-op. The message
	/// and load-complete handlers are attached before CheckConnectionAndLoad starts the first load.
	/// </summary>
	public void Initialization()
	{
		if ((talnovoWebView)){
			return;
		}
		talnovoWebView = this;

		internetConnectionToastMessage.SetState(InternetConnectionToastMessage.State.Loading);
		internetConnectionToastMessage.gameObject.SetActive(true);

		// Keeps this object and its webview alive across scene loads, which the web messages below
		// trigger through SceneHandler.
		DontDestroyOnLoad(gameObject);
		webview = GetComponent<UniWebView>();
		// In debug builds the webview is pointed at the staging portal instead of its configured
		// URL.
		if (Debug.isDebugBuild) {
			webview.url = "https://staging.gameportal.example/";
		}

		webview.OnReceivedMessage += OnReceivedMessage;
		webview.OnLoadComplete    += Webview_OnLoadComplete;
		webview.backButtonEnable = false;

		if (internetConnectionToastMessage) {
			// The retry button shows the loading text again and reruns the connectivity check.
			// That check hides the text again one second after it finishes.
			internetConnectionToastMessage.retryButton.onClick.AddListener(() => {
				internetConnectionToastMessage.loadingText.gameObject.SetActive(true);
				CheckConnectionAndLoad();
			});

		}
		CheckConnectionAndLoad();
	}

	public void CheckConnectionAndLoad() {
		StartCoroutine(CheckInternetConnection());
	}

	/// <summary>
	/// Requests the portal's front page as a connectivity probe. If it fails, the error toast is
	/// shown and the page is not loaded. If it succeeds, the coroutine waits for notification data
	/// and then calls Load. In both cases the loading text is hidden one second later.
	/// </summary>
	IEnumerator CheckInternetConnection() {
		UnityWebRequest www;
		if (Debug.isDebugBuild) {
			www = UnityWebRequest.Get("https://staging.gameportal.example/");
		} else {
			www = UnityWebRequest.Get("https://www.gameportal.example");
		}
		yield return www.SendWebRequest();
		
		if (www.error != null) {
			internetConnectionToastMessage.SetState(InternetConnectionToastMessage.State.Error);
			internetConnectionToastMessage.gameObject.SetActive(true);
		}
		else {
			//this ensures we have getPermissionSubscriptionState from OneSignal
			float timeoutCounter = 0;
			// Each wait loop adds one frame's deltaTime until the total reaches 5. In the worst
			// case Load runs about 10 seconds after the probe returns, using whatever subscription
			// state and user ID exist by then.
			permissionSubscriptionState = OneSignal.GetPermissionSubscriptionState();
			while (!permissionSubscriptionState.subscriptionStatus.subscribed && timeoutCounter < 5) {
				Debug.Log("[Notifications] Wait for permission subscription state...");
				timeoutCounter += Time.deltaTime;
				yield return null;
			}
			Debug.Log($"[Notifications] Permission subscription state:{permissionSubscriptionState.subscriptionStatus.subscribed}");
			
			//this ensures we have the userId from OneSignal
			//sometimes permissionState is already fetched but userId is not yet set. this will give it another 5 sec timeout to try to set it
			timeoutCounter = 0;
			while (string.IsNullOrEmpty(permissionSubscriptionState.subscriptionStatus.userId) && timeoutCounter < 5) {
				Debug.Log("[Notifications] Wait for user ID...");
				timeoutCounter += Time.deltaTime;
				yield return null;
			}
			Debug.Log($"[Notifications] User ID:{permissionSubscriptionState.subscriptionStatus.userId}");
			webview.Load();
		}
		yield return new WaitForSeconds(1f);
		if (internetConnectionToastMessage && internetConnectionToastMessage.loadingText) {
			internetConnectionToastMessage.loadingText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs when the page finishes loading. It reports the seconds since startup, rounded to a
	/// whole number, as an analytics pageview. It then hides the connection toast, shows the
	/// webview with no slide edge over 0.4 seconds, and marks the view as loaded.
	/// </summary>
	private void Webview_OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		Debug.LogWarning($"Webview_OnLoadComplete after {Time.realtimeSinceStartup} seconds.");

		Game.game.googleAnalytics.analytics.TrackPageview("/TalnovoWebView/" + Application.platform, "gameportal.example", "OnLoadComplete in " + Math.Round(Time.realtimeSinceStartup) + " seconds.");

		internetConnectionToastMessage.gameObject.SetActive(false);

		Debug.Log("[Talnovo Webview] Is running in build, show webview.");
		webview.Show(false, UniWebViewTransitionEdge.None, 0.4f);

		isLoaded = true;
	}

	public bool IsLoaded() {
		return isLoaded;
	}

	/// <summary>
	/// Handles one message from the page, choosing the branch by message.path and reading arguments
	/// from message.args by key. A path not listed here falls through, and the handling time is
	/// logged for every message.
	/// </summary>
	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		float start = Time.realtimeSinceStartup;
		Debug.Log("[Talnovo Webview] "+message.rawMessage);
		String gameJSON = String.Empty;
		GameData gameData = null;
		int gameID = 0;

		switch (message.path) {
		case "load_game":
			// process: basically the same as run_contest, different fundraiser_url
			gameJSON = WWW.UnEscapeURL(message.args["game_data"]);
			var currentHighscore = int.Parse(message.args["current_highscore"]);
			PersistentSceneData.persistentSceneData.currentHighscore = currentHighscore;
			// The fundraiser URL is optional. If looking it up throws, the catch only logs it, and
			// the URL stored earlier stays as it was.
			try {
				PersistentSceneData.persistentSceneData.fundraiserUrl = message.args["fundraiser_url"];
				Debug.Log("[Talnovo Webview] Fundraiser URL: "+PersistentSceneData.persistentSceneData.fundraiserUrl);
			}
			catch  {
				Debug.Log("[Talnovo Webview] No Fundraiser URL provided.");
			}
			Debug.Log("[Talnovo Webview] Current highscore: "+PersistentSceneData.persistentSceneData.currentHighscore);
			gameData = JsonUtility.FromJson<GameData>(gameJSON);
			// Each field is set on SceneHandler one at a time, and CallSceneHandler runs last,
			// after all of them are set.
			SetCurrentGameId(gameData.ID);
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
			SceneHandler.sceneHandler.SetSavegameString(gameData.scene_data);
			Debug.Log(SceneHandler.sceneHandler.GetSavegame());
			Debug.Log(gameData.scene_data);
			SceneHandler.sceneHandler.SetPostId(gameData.ID);
			SceneHandler.sceneHandler.SetTitle(gameData.title);
			SceneHandler.sceneHandler.SetDescription(gameData.description);
			SceneHandler.sceneHandler.SetCreator(gameData.author.nickname);
			SceneHandler.sceneHandler.SetHighscore(gameData.highscore);
			SceneHandler.sceneHandler.SetCreatorId(gameData.author_id);
			SceneHandler.sceneHandler.SetPlays(gameData.plays);
			SceneHandler.sceneHandler.CallSceneHandler();
			break;
		case "remove_all_game_elements":
			game.assets.RemoveAllAssets(false);
			break;
		case "load_pack":
			var packSlug = message.args["slug"];
			Debug.Log("[Pack Slug]: " + packSlug);
			Debug.Log("[Load Pack]: 1");
			// The pack lookup and scene staging run inside the fader callback after the fade-in
			// completes, using the slug captured here.
			game.gui.fader.FadeIn(new Fader.Callback(delegate {
				Debug.Log("[Load Pack]: 2");
				Pack pack = game.GetPackBySlug(packSlug);
				Debug.Log(pack);
				Debug.Log("Pack: " + pack.slug);
				PersistentSceneData.persistentSceneData.SetBasePack(pack.slug);
				SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);
				SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(pack));
				SceneHandler.sceneHandler.CallSceneHandler();
				Debug.Log("Scene Handler called!");
			}));
			break;
		case "load_elements":
				var jsonElements = message.args["elements"];
				Debug.Log("[Load Elements]: " + jsonElements);
				// load_elements parses the JSON into a CollectionGameElements object and passes it
				// directly to the collection overlay.
				CollectionGameElements collectionGameElements = JsonUtility.FromJson<CollectionGameElements>(jsonElements);
				game.gui.collectionOverlay.LoadGameElements(collectionGameElements);
			break;
		case "hide_webview":
			HideWebView();
			break;
		case "get_savegames":
			GetSavegames();
			break;
		case "continue_game":
			game.gui.ChangeSubState(GuiSubState.playPlay);
			// The play-duration coroutine is started on game, not on this component.
			game.StartCoroutine(game.gui.MeasurePlayDuration());
			HideWebView();
			break;
		case "continue_build":
			game.gui.ChangeSubState(GuiSubState.editorActive);
			HideWebView();
			break;
		case "upload_screenshot":
			// The path is joined under the savegame folder with .jpg appended. The file is read
			// and uploaded only if it resolves inside that folder and exists; otherwise the
			// message is dropped with no reply to the page. For example, "../x" resolves to the
			// parent folder and is rejected.
			var screenshotPath = WWW.UnEscapeURL(message.args["screenshot_path"]);
			Debug.Log("[Upload Screenshot]: " + screenshotPath);

			var screenshotFile = game.saveGameController.saveGamePath + "/" + screenshotPath + ".jpg";
			if (IsInsideFolder(game.saveGameController.saveGamePath + "/", screenshotFile) && File.Exists(screenshotFile)) {
				Debug.Log("[Upload Screenshot]: 1");
				var screenshotBytes = File.ReadAllBytes(screenshotFile);
				game.StartCoroutine(UploadScreenshotRoutine(screenshotBytes, screenshotPath));
			}
			break;

		case "get_info":
			// get_info replies with device and build details. Fields not set here keep their
			// defaults, such as an empty user ID or channel slug, and developmentBuild stays
			// false.
			TalnovoInfo talnovoInfo = new TalnovoInfo();
			talnovoInfo.assetBundleVersion = Game.assetBundleVersion;
			talnovoInfo.platform = Application.platform.ToString();
			talnovoInfo.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
			if (permissionSubscriptionState != null && !String.IsNullOrEmpty(permissionSubscriptionState.subscriptionStatus.userId)) {
				talnovoInfo.onesignalUserId = permissionSubscriptionState.subscriptionStatus.userId;
			}
			if (game.customConfig != null) {
				talnovoInfo.channelSlug = game.customConfig.slug;
			}
			if (Debug.isDebugBuild) {
				talnovoInfo.developmentBuild = true;
			}

			// The JSON is escaped because it is placed inside a single-quoted JavaScript string.
			webView.EvaluatingJavaScript("Talnovo.app.setInfo('" + EscapeJavaScriptString(JsonUtility.ToJson(talnovoInfo)) + "')");
			break;
		case "load_savegame":
			// load_savegame looks up the local savegame with this ID, serializes it, and stages it
			// as the savegame string.
			string savegameID = message.args["ID"];
			SaveGame saveGame = game.saveGameController.GetSaveGame(savegameID);
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadSavegame);
			SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(saveGame));
			SceneHandler.sceneHandler.CallSceneHandler();
			break;
		case "run_contest":
			string contestData = message.args["contest_data"];
			// run_contest sets the contest flag and then stages the game the same way as
			// load_game. The ID from game_data is set after the game_id argument, so the game_data
			// ID is the one that stays.
			PersistentSceneData.persistentSceneData.SetIsRunningContest(true);

			gameID = int.Parse(message.args["game_id"]);
			SetCurrentGameId(gameID);
			Debug.Log("Run contest.");
			gameJSON = WWW.UnEscapeURL(message.args["game_data"]);
			Debug.Log("[Talnovo Webview]"+gameJSON);
			gameData = JsonUtility.FromJson<GameData>(gameJSON);
			SetCurrentGameId(gameData.ID);
			Debug.Log(gameData.scene_data);
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
			SceneHandler.sceneHandler.SetSavegameString(gameData.scene_data);
			Debug.Log(SceneHandler.sceneHandler.GetSavegame());
			Debug.Log(gameData.scene_data);
			SceneHandler.sceneHandler.SetPostId(gameData.ID);
			SceneHandler.sceneHandler.SetTitle(gameData.title);
			SceneHandler.sceneHandler.SetDescription(gameData.description);
			SceneHandler.sceneHandler.SetCreator(gameData.author.nickname);
			SceneHandler.sceneHandler.SetHighscore(gameData.highscore);
			SceneHandler.sceneHandler.SetCreatorId(gameData.author_id);
			SceneHandler.sceneHandler.SetPlays(gameData.plays);
			SceneHandler.sceneHandler.CallSceneHandler();
			break;
		case "check_game_like":
			// A new game ID is added to the in-memory list and the page is told true. An ID
			// already in the list gets false. The list is written to PlayerPrefs only when
			// game_liked_callback arrives.
			gameID = int.Parse(message.args["game_id"]);
			// get likes
			if (PlayerPrefs.HasKey("likes")) {
				globalLikes = JsonUtility.FromJson<Likes>(PlayerPrefs.GetString("likes"));
			} else {
				globalLikes = new Likes();
			}
			bool canLike = false;
			if (!globalLikes.sceneIds.Contains(gameID)) {
				canLike = true;
				globalLikes.sceneIds.Add(gameID);
			} else {
				Debug.Log("Game has already been liked!");
			}
			if (canLike) {
				webview.EvaluatingJavaScript("Talnovo.app.openGameController.unityLikeCheckCallback(true)");
			} else {
				webview.EvaluatingJavaScript("Talnovo.app.openGameController.unityLikeCheckCallback(false)");
			}
			break;
       case "game_liked_callback":
				// Saves the likes list left by the most recent check_game_like.
				PlayerPrefs.SetString("likes", JsonUtility.ToJson(globalLikes));
			break;
		case "clean_cache":
			// Clears Unity's asset bundle cache, then tells the page the clean-up has finished.
			Caching.ClearCache();
			webview.EvaluatingJavaScript("Talnovo.app.profileSettings.cleanCacheComplete()");
			break;
		case "load_empty_scene":
			// load_empty_scene stages the main menu task without any data.
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadMainMenu);
			SceneHandler.sceneHandler.CallSceneHandler();
			break;
		case "stop_build_session_recording":
			game.sessionController.StopUpdateBuildSessionIntervalRoutine();
			break;
		}
		Debug.LogWarning($"TalnovoWebView.OnReceivedMessage({message.path}) took {Time.realtimeSinceStartup - start} seconds.");
	}

	// shorten Screenshot Routine, because in the DOM we know the game state -> no needed for the params slug / basepack
	IEnumerator UploadScreenshotRoutine(byte[] screenshotBytes, string screenshotFilename) {
		// Posts the screenshot bytes as a multipart JPEG file field together with an action field.
		// On success, the response body is parsed as an integer screenshot ID and passed to the
		// page's share callback. On error, the failure is only logged.
		Debug.Log("[Upload Screenshot]: 2");
		Debug.Log(screenshotFilename);
		WWWForm uploadForm = new WWWForm();
		uploadForm.AddBinaryData("scene_screenshot", screenshotBytes, screenshotFilename + ".jpg", "image/jpeg");
		uploadForm.AddField("action", "upload_screenshot");

		UnityWebRequest www = null;
		if (Debug.isDebugBuild) {
			www = UnityWebRequest.Post("https://staging.gameportal.example/api/upload-screenshot/", uploadForm);
		} else {
			www = UnityWebRequest.Post("https://www.gameportal.example/api/upload-screenshot/", uploadForm);
		}
		yield return www.SendWebRequest();
				
		if (www.error == null) {
			Debug.Log(www.downloadHandler.text);
			// Int32.Parse throws if the body is not an integer, which ends the coroutine without
			// calling the page.
			int screenshotId = Int32.Parse(www.downloadHandler.text);
			string jsCall = "Talnovo.app.shareGameController.screenshotUploadCallback(" + screenshotId + ")";

			webview.EvaluatingJavaScript(jsCall);
			Debug.Log(screenshotId);
			Debug.Log("[Upload Screenshot]: 3");
		} else {
			Debug.Log("[Upload Screenshot]: An error occured: " + www.error);
		}
	}

	/// <summary>
	/// Slides the webview out toward the bottom over 0.3 seconds. The finish action it passes has
	/// an empty body.
	/// </summary>
	public void HideWebView()
	{
		webview.Hide(true, UniWebViewTransitionEdge.Bottom, 0.3f, HideWebViewFinishAction);
	}

	public void HideWebViewFinishAction() {
	}

	public void ShowWebView()
	{
		// The reverse of HideWebView: it slides in from the bottom over the same 0.3 seconds.
		webview.Show(true, UniWebViewTransitionEdge.Bottom, 0.3f);
	}

	void OnApplicationQuit()
	{
		// Unity's overloaded bool check skips cleanup when the webview component no longer exists.
		if (webview) {
			webview.CleanCache();
		}
	}

	public bool Loaded() {
		return isLoaded;
	}

	/// <summary>
	/// Opens the portal's share flow for a savegame; null does nothing. Thumbnails are wrapped in
	/// an object because JsonUtility serializes objects, not bare arrays. Each string argument is
	/// escaped for its single-quoted literal, except the platform, which is an enum name passed as
	/// is. The webview is shown before the call runs.
	/// </summary>
	public void ShareGame(SaveGame savegame) {
		if (savegame == null) {
			return;
		}
		Debug.Log("[Share Game]");
		Debug.Log("[Share Game] Screenshots: "+game.saveGameController.GetBuildScreenshotsArray());
		string screenshotsList = JsonUtility.ToJson(new ThumbnailArrayWrapper { thumbnails = game.saveGameController.GetBuildScreenshotsArray() });
		Debug.Log("[Share Game] Screenshots JSON: "+screenshotsList);
		string platform = Application.platform.ToString();
		var jsCall = "Talnovo.app.shareGame('" + EscapeJavaScriptString(JsonUtility.ToJson(savegame)) + "','" + EscapeJavaScriptString(savegame.id) + "','" + EscapeJavaScriptString(savegame.basePack) + "','" + platform + "','" + EscapeJavaScriptString(screenshotsList) + "')";
		Debug.Log("[Share Game] "+jsCall);
		ShowWebView();
		webview.EvaluatingJavaScript(jsCall);
	}

	public void GetSavegames() {
		game.StartCoroutine(GetSavegamesRoutine());
	}

	public IEnumerator GetSavegamesRoutine() {
		Debug.Log("Get savegames 1");
		// Runs GetSaveGames through ReturnDataCoroutine on game, waits for it to finish, and casts
		// its result to a list of savegames.
		ReturnDataCoroutine getSavegamesRoutine = new ReturnDataCoroutine(game, game.saveGameController.GetSaveGames());
		yield return getSavegamesRoutine.coroutine;
		Debug.Log("Get savegames 2");
		List<SaveGame> saveGames = (List<SaveGame>)getSavegamesRoutine.result;

		List<TalnovoWebviewSavegame> webviewSavegames = new List<TalnovoWebviewSavegame>();
		// For each savegame, the screenshot is read and base64-encoded if the file exists;
		// otherwise an empty string is sent. The whole list so far is pushed to the page after
		// every entry, one frame apart, and an empty list means no call is made. For example,
		// three savegames give three calls carrying 1, 2 and 3 entries.
		foreach (SaveGame savegame in saveGames){
			var screenshotPath = Path.Combine(game.saveGameController.saveGamePath, savegame.screenshot + ".jpg" );

			Debug.LogError(screenshotPath);
			string base64String = string.Empty;
			if (File.Exists(screenshotPath)) {
				byte[] imageBytes = File.ReadAllBytes(screenshotPath);
				base64String = Convert.ToBase64String(imageBytes);
			}
			webviewSavegames.Add(new TalnovoWebviewSavegame(savegame.id, savegame.fileInfo.LastWriteTime.ToString("MM dd yyy, HH:mm:ss"), savegame.basePack, base64String));

			string jsCall = "Talnovo.app.savegamesController.updateSavegames('" + EscapeJavaScriptString(JsonUtility.ToJson(new SavegameListWrapper(webviewSavegames))) + "')";
			webview.EvaluatingJavaScript(jsCall);
			Debug.Log("JS Call: "+jsCall);
			yield return null;
		}
	}

	public void RegisterScore(float score) {
		Debug.Log("Register score: "+score);
		// InvariantCulture keeps the decimal point as a period. A score of 12.5 is written as
		// 12.5, not 12,5, which the JavaScript call would read as two arguments.
		string jsString = "Talnovo.app.openGameController.registerScore("+score.ToString(CultureInfo.InvariantCulture)+")";
		webview.EvaluatingJavaScript(jsString);
	}

	public void SetCurrentGameId(int currentGameId) {
		Debug.Log($"[Talnovo WebView] Set current game ID: {currentGameId}");
		this.currentGameId = currentGameId;
	}

	public int GetCurrentGameId() {
		return currentGameId;
	}

	/// <summary>
	/// Resolves both paths to absolute form and checks, with an ordinal comparison, that the file
	/// path starts with the folder. A separator is appended to the folder first, so a sibling
	/// folder such as saves2 does not match saves. Any exception during path resolution returns
	/// false.
	/// </summary>
	private static bool IsInsideFolder(string folder, string filePath) {
		try {
			string fullFolder = Path.GetFullPath(folder);
			if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fullFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
				fullFolder += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(filePath);
			return fullPath.StartsWith(fullFolder, StringComparison.Ordinal);
		}
		catch (Exception) {
			return false;
		}
	}

	/// <summary>
	/// Escapes backslashes before single quotes, so the backslashes added for quotes are not
	/// doubled again. For example, a'b\c becomes a\'b\\c. A null value becomes an empty string.
	/// </summary>
	string EscapeJavaScriptString(string value) {
		if (value == null) {
			return string.Empty;
		}
		return value.Replace("\\", "\\\\").Replace("'", "\\'");
	}

	[Serializable]
	public class TalnovoInfo {
		public bool developmentBuild = false;
		public int assetBundleVersion = -1;
		public string platform = String.Empty;
		public string channelSlug = String.Empty;
		public string onesignalUserId = String.Empty;
		public string deviceUniqueIdentifier = String.Empty;
	}

	[Serializable]
	public class ThumbnailArrayWrapper {
		public ThumbnailElement[] thumbnails;
	}
}
