/*
 * Builds the online match around NetworkManager, on /Canvas/NetworkMenu beside it and its
 * PhotonView. It puts the menu texts in the system language, opens only the stages unlocked
 * offline, shows the interstitial ad, lays out the chosen stage, spawns the player's kite and the
 * master's bots, and keeps the scoreboard. Every kite is reported to the master
 * (ActualizeMasterClient), which gives it a scoreboard slot and tells every client, by RPC, how to
 * paint it and on which rope slot it flies. A match ends when a player reaches pointsToWin; after
 * nextMatchDelay the master starts the next one on every client.
 * Name labels (guiNames) and life displays (guiLifes) are named "ownerId-viewId": the viewId part
 * is what KiteControl puts after the owner in its tail's name, so
 * NetworkManager.OnPhotonPlayerDisconnected finds label, life display and tail of a leaver.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BuildGame : MonoBehaviour
{
	#region Atachments
	/// <summary>
	/// Kite prefabs by model index (Kite.modelIndex), registered under their names for
	/// PhotonNetwork.Instantiate (KiteControl, KiteSync, PhotonView, kiteNew/Render...).
	/// </summary>
	public GameObject[] kitePrefabs;
	/// <summary>
	/// Life display by kite, under GamePlay/guiLifes: an Image (KiteControl.newCrosshair) with the
	/// Image children "lifeBar" and "enemyLifeBar". The name label comes from KiteSync.prefabKiteName.
	/// </summary>
	public GameObject prefabLife;
	/// <summary>
	/// One scoreboard line (Image with the Text children "name" and "points"), made once per rope slot
	/// under GamePlay/Scoreboard.
	/// </summary>
	public GameObject prefabScoreSlot;
	/// <summary>
	/// Colour of each scoreboard slot.
	/// </summary>
	public Color32[] slotColors;
	/// <summary>
	/// Kite button masks by model index, as ScrMenu.buttonMask (read by UnityAdsManager online).
	/// </summary>
	public Sprite[] buttonMask;
	/// <summary>
	/// Ambient light of each stage, stage 1 first.
	/// </summary>
	public Color[] levelAmbient;
	/// <summary>
	/// Interstitial ad unit handed to the Google Mobile Ads API.
	/// </summary>
	public string adUnitId;
	#endregion

	public int pointsToWin = 10;
	public float nextMatchDelay = 5f;

	private Transform networkMenu, gamePlay;
	private NetworkManager scrNetwork;
	private Atributes scrAtributes;
	private SaveLoad scrSaveLoad;
	private MainOnline mainOnline;
	private TranslatedTexts translate;
	private ScoreboardSlot[] scoreboard;
	private InterstitialAd interstitial;

	/// <summary>
	/// One flag with NetworkManager's: the master passes it to newcomers (firstKiteSpaw) and the
	/// kites read it here to stop fighting between matches.
	/// </summary>
	public bool waitingNewMatch {
		get { return GetComponent<NetworkManager> ().waitingNewMatch; }
		set { GetComponent<NetworkManager> ().waitingNewMatch = value; }
	}

	void Awake ()
	{
		networkMenu = transform;
		gamePlay = GameObject.Find ("/Canvas").transform.Find ("GamePlay");
		scrNetwork = GetComponent<NetworkManager> ();
		Transform mainScript = GameObject.Find ("/Canvas/MainScript").transform;
		scrAtributes = mainScript.GetComponent<Atributes> ();
		scrSaveLoad = mainScript.GetComponent<SaveLoad> ();
		mainOnline = mainScript.GetComponent<MainOnline> ();
	}

	void Start ()
	{
		if (Application.systemLanguage == SystemLanguage.Portuguese)
			translate = new TranslatedTexts ("Portuguese");
		else if (Application.systemLanguage == SystemLanguage.Spanish)
			translate = new TranslatedTexts ("Spanish");
		else
			translate = new TranslatedTexts ("English");

		setText ("TestConnection/TryingConnection/Text", translate.txtTryingConnection);
		setText ("TestConnection/ConnectionFailed/Text", translate.txtConnectionFailed);
		setText ("TestConnection/ConnectionFailed/bt_Retry/Text", translate.btTryAgain);
		setText ("TestConnection/ChooseHostServer/Text", translate.txtChooseServer);
		setText ("TestConnection/ChooseHostServer/bt_Connect/Text", translate.txtConnect);
		setText ("TestConnection/Disconnected/Text", translate.txtDisconnect);
		networkMenu.Find ("TestConnection/Disconnected").gameObject.SetActive (false);
		// Same order as NetworkManager.connectToServer: sa, us, usw, cae, eu, asia, jp, au.
		Dropdown serverDrop = networkMenu.Find ("TestConnection/ChooseHostServer/Dropdown").GetComponent<Dropdown> ();
		string[] servers = { translate.serverBrazil, translate.serverUsEast, translate.serverUsWest, translate.serverCanada,
			translate.serverEurope, translate.serverAsia, translate.serverJapan, translate.serverAustralia };
		for (int i = 0; i < servers.Length; i++)
			if (i < serverDrop.options.Count)
				serverDrop.options [i].text = servers [i];
			else
				serverDrop.options.Add (new Dropdown.OptionData (servers [i]));
		setText ("GameMode/bt_QuickMatch/txt", translate.txtQuickMatch);
		setText ("GameMode/bt_QuickMatch/description", translate.descrQuickMatch);
		setText ("GameMode/bt_CustomMatch/txt", translate.txtCustomMatch);
		setText ("GameMode/bt_CustomMatch/description", translate.descrCustomMatch);
		setText ("GameMode/panelCustomMatch/bt_Create/Text", translate.btCreate);
		setText ("GameMode/panelCustomMatch/bt_Join/Text", translate.btJoin);
		setText ("GameMode/panelCustomMatch/nRoomName/InputField/Placeholder", translate.roomNameHold);
		setText ("KiteSelect/txt_SelectKite", translate.txtSelectKite);
		setText ("KiteSelect/bt_Start/Text", translate.btStart);

		// The inventory SaveLoad keeps is what the online kite is lost from or caught into.
		scrSaveLoad.NewLoadKite ();
		scrSaveLoad.LoadMoney ();

		// One scoreboard line per rope slot (the reels under the camera).
		Transform board = gamePlay.Find ("Scoreboard");
		scoreboard = new ScoreboardSlot[GameObject.Find ("/_MainCamera").transform.childCount];
		for (int i = 0; i < scoreboard.Length; i++) {
			GameObject line = Instantiate (prefabScoreSlot) as GameObject;
			line.name = i.ToString ();
			line.transform.SetParent (board, false);
			scoreboard [i] = new ScoreboardSlot (line.transform);
			scoreboard [i].setPosition (-40 * i);
			scoreboard [i].active (false);
		}
	}

	void setText (string path, string text)
	{
		networkMenu.Find (path).GetComponent<Text> ().text = text;
	}

	#region Menu
	/// <summary>
	/// Stage buttons 1 to 10 can be pressed only for the stages unlocked offline (saved LevelData).
	/// </summary>
	void LockUnableLevels ()
	{
		string[] saved = PlayerPrefs.HasKey ("LevelData") ? PlayerPrefs.GetString ("LevelData").Split ('|') : new string[0];
		for (int level = 1; level <= 10; level++) {
			bool unlocked = level <= saved.Length && scrSaveLoad.newLevelData (saved [level - 1]).unlocked;
			networkMenu.Find ("LevelSelect/buttonsBackground/" + level).GetComponent<Button> ().interactable = unlocked;
		}
	}

	void adMob ()
	{
		interstitial = new InterstitialAd (adUnitId);
		interstitial.OnAdLoaded += HandleAdLoaded;
		interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	void HandleAdLoaded (object sender, EventArgs args)
	{
		// The ad takes the focus away; NetworkManager must not take that for leaving the game.
		scrNetwork.showingAd = true;
		interstitial.Show ();
	}

	void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("Interstitial failed to load: " + args.Message);
	}

	/// <summary>
	/// The stage's scenery (LevelObjects/Level_N), its ambient light and its skybox.
	/// </summary>
	void LoadLevel (int level)
	{
		Transform scenery = GameObject.Find ("/LevelObjects").transform;
		for (int i = 0; i < scenery.childCount; i++)
			scenery.GetChild (i).gameObject.SetActive (scenery.GetChild (i).name == "Level_" + level);
		RenderSettings.ambientLight = levelAmbient [level - 1];

		// From the cache when the stage's bundle is there, else downloaded (with its mirrors).
		CachingLoadOnline caching = GameObject.Find ("/Canvas/MainScript").GetComponent<CachingLoadOnline> ();
		caching.ApplyChanges (level - 1);
		if (!caching.isCached)
			caching.StartCoroutine (caching.ButtonClicked (level - 1));
	}

	void roomError (string key)
	{
		Text textError = networkMenu.Find ("GameMode/panelCustomMatch/textError").GetComponent<Text> ();
		string roomName = networkMenu.Find ("GameMode/panelCustomMatch/nRoomName/InputField").GetComponent<InputField> ().text;
		switch (key) {
		case "roomUnnamed":
			textError.text = translate.roomUnnamed;
			break;
		case "doesntExist":
			textError.text = translate.txtTheRoom + roomName + translate.roomDoesntExist;
			break;
		case "isFull":
			textError.text = translate.txtTheRoom + roomName + translate.roomIsFull;
			break;
		case "alreadyExist":
			textError.text = translate.txtTheRoom + roomName + translate.roomAlreadyExist;
			break;
		}
	}

	/// <summary>
	/// The connection was lost: the room is left behind and the server chooser shown with the message.
	/// </summary>
	void disconnectedPlayer ()
	{
		scrNetwork.isOnline = false;
		waitingNewMatch = false;
		scrNetwork.checkLineSlot = new int[scrNetwork.checkLineSlot.Length];
		GameObject.Find ("/Canvas/MainScript").GetComponent<TouchCommands> ().existPlayer = false;
		CancelInvoke ();

		Transform trash = GameObject.Find ("/Trash").transform;
		foreach (string gui in new string[] { "guiNames", "guiLifes" }) {
			Transform parent = gamePlay.Find (gui);
			while (parent.childCount > 0)
				parent.GetChild (0).SetParent (trash);
		}
		foreach (ScoreboardSlot slot in scoreboard) {
			slot.resetSlot ();
			slot.active (false);
		}

		gamePlay.Find ("txt_Match").gameObject.SetActive (false);
		gamePlay.gameObject.SetActive (false);
		foreach (string panel in new string[] { "KiteSelect", "OnlineGameOver", "GameMode", "LevelSelect" })
			networkMenu.Find (panel).gameObject.SetActive (false);
		Transform testConnection = networkMenu.Find ("TestConnection");
		testConnection.gameObject.SetActive (true);
		testConnection.Find ("TryingConnection").gameObject.SetActive (false);
		testConnection.Find ("ConnectionFailed").gameObject.SetActive (false);
		testConnection.Find ("ChooseHostServer").gameObject.SetActive (true);
		testConnection.Find ("Disconnected").gameObject.SetActive (true);
		Invoke ("closeDisconnected", 3);
	}

	void closeDisconnected ()
	{
		networkMenu.Find ("TestConnection/Disconnected").gameObject.SetActive (false);
	}
	#endregion

	#region Kites
	/// <summary>
	/// The player's own kite, on the rope slot the master gave (NetworkManager.lineSlot).
	/// </summary>
	void SpawPlayer (int kiteIndex)
	{
		Kite kite = scrAtributes.kiteArray [kiteIndex] as Kite;
		GameObject obj = PhotonNetwork.Instantiate (kitePrefabs [kite.modelIndex].name, spawnPosition (scrNetwork.lineSlot), Quaternion.identity, 0);
		setKite (obj, kiteIndex, scrNetwork.lineSlot);

		string playerName = PlayerPrefs.GetString ("optionsValues").Split ('£') [0];
		addKiteGui (obj, playerName);

		gamePlay.Find ("txt_GameOver").gameObject.SetActive (false);
		networkMenu.Find ("OnlineGameOver").gameObject.SetActive (false);
		GameObject.Find ("/Canvas/MainScript").GetComponent<TouchCommands> ().existPlayer = true;
	}

	/// <summary>
	/// On the master, a bot as a scene object flying a common kite.
	/// </summary>
	void SpawBot ()
	{
		if (!PhotonNetwork.isMasterClient)
			return;
		int kiteIndex = mainOnline.normalKites.Length > 0 ? mainOnline.normalKites [Random.Range (0, mainOnline.normalKites.Length)] : 0;
		Kite kite = scrAtributes.kiteArray [kiteIndex] as Kite;
		int slot = Random.Range (0, 4);
		GameObject obj = PhotonNetwork.InstantiateSceneObject (kitePrefabs [kite.modelIndex].name, spawnPosition (slot), Quaternion.identity, 0, null);
		// The tag and the name are read by NetworkManager.newKiteHasBeenInstantiated.
		obj.tag = "BootKite";
		obj.name = "Bot" + Random.Range (10, 100);
		setKite (obj, kiteIndex, slot);
		addKiteGui (obj, obj.name);
	}

	Vector3 spawnPosition (int lineSlot)
	{
		Transform cam = GameObject.Find ("/_MainCamera").transform;
		return cam.GetChild (lineSlot).position + cam.forward * 50f;
	}

	/// <summary>
	/// The kite's stats and rope slot, as the offline game sets them.
	/// </summary>
	void setKite (GameObject obj, int kiteIndex, int lineSlot)
	{
		Kite kite = scrAtributes.kiteArray [kiteIndex] as Kite;
		KiteControl kc = obj.GetComponent<KiteControl> ();
		kc.kiteIndex = kiteIndex;
		kc.lineSlotIndex = lineSlot;
		kc.speed = kite.velocity;
		kc.cutPower = kite.cutPower;
		kc.cutResistence = kite.resistence;
		kc.calculateSkills ();
		obj.GetComponent<KiteSync> ().kiteIndex = kiteIndex;
	}

	/// <summary>
	/// Name label and life display of a kite, once on each client.
	/// </summary>
	void addKiteGui (GameObject obj, string kiteName)
	{
		KiteSync ks = obj.GetComponent<KiteSync> ();
		if (ks.guiKiteName != null)
			return;
		PhotonView pv = obj.GetComponent<PhotonView> ();
		string guiName = pv.ownerId + "-" + pv.viewID;

		GameObject label = Instantiate (ks.prefabKiteName) as GameObject;
		label.name = guiName;
		label.transform.SetParent (gamePlay.Find ("guiNames"), false);
		ks.guiKiteName = label.GetComponent<Text> ();
		ks.guiKiteName.text = kiteName;

		GameObject life = Instantiate (prefabLife) as GameObject;
		life.name = guiName;
		life.transform.SetParent (gamePlay.Find ("guiLifes"), false);
		KiteControl kc = obj.GetComponent<KiteControl> ();
		kc.newCrosshair = life.GetComponent<Image> ();
		kc.lifeBar = life.transform.Find ("lifeBar").GetComponent<Image> ();
		kc.enemyLifeBar = life.transform.Find ("enemyLifeBar").GetComponent<Image> ();
	}

	/// <summary>
	/// On the master: a player's kite takes its owner's scoreboard slot (or the first free one),
	/// and every client is told how to show the kite.
	/// </summary>
	[PunRPC]
	public void ActualizeMasterClient (int kiteIndex, int viewId, int lineSlot, string name, bool isBot)
	{
		int scoreSlot = -1;
		if (!isBot) {
			int ownerId = PhotonView.Find (viewId).ownerId;
			for (int i = 0; i < scoreboard.Length && scoreSlot == -1; i++)
				if (!scoreboard [i].isEmpty && scoreboard [i].id == ownerId)
					scoreSlot = i;
			for (int i = 0; i < scoreboard.Length && scoreSlot == -1; i++)
				if (scoreboard [i].isEmpty)
					scoreSlot = i;
		}
		GetComponent<PhotonView> ().RPC ("showKite", PhotonTargets.All, kiteIndex, viewId, lineSlot, name, isBot, scoreSlot);
	}

	/// <summary>
	/// On every client: the kite painted, on its rope slot, with its name, and its owner on the scoreboard.
	/// </summary>
	[PunRPC]
	public void showKite (int kiteIndex, int viewId, int lineSlot, string name, bool isBot, int scoreSlot)
	{
		PhotonView pv = PhotonView.Find (viewId);
		if (pv == null)
			return;
		GameObject obj = pv.gameObject;
		if (isBot)
			obj.tag = "BootKite";
		setKite (obj, kiteIndex, lineSlot);
		addKiteGui (obj, name);

		Kite kite = scrAtributes.kiteArray [kiteIndex] as Kite;
		Texture2D pattern = mainOnline.allKitePatterns [kite.textureIndex];
		KiteControl kc = obj.GetComponent<KiteControl> ();
		kc.kiteRender.material.mainTexture = pattern;
		kc.kiteRender.material.mainTextureOffset = kite.matOffset;
		kc.kiteRender.material.mainTextureScale = kite.matTiling;
		if (kc.hasTail) {
			kc.GetTailParts ();
			kc.SetTailTexture (pattern);
		}

		if (scoreSlot >= 0) {
			scoreboard [scoreSlot].addPlayer (name, pv.ownerId);
			scoreboard [scoreSlot].setColor (slotColors [scoreSlot]);
			scoreboard [scoreSlot].active (true);
		}
	}

	/// <summary>
	/// After the own kite is cut: go on with another kite while any is left, else game over.
	/// </summary>
	public void checkContinue ()
	{
		int next = PlayerPrefs.GetInt ("lastKite");
		for (int i = 1; next == 0 && i < scrSaveLoad.kiteInventory.length; i++)
			if ((scrSaveLoad.kiteInventory [i] as kiteSlot).quant > 0)
				next = i;

		if (next > 0) {
			// The KiteSelect's start button goes through NetworkManager.connectRoom, which respawns it.
			PlayerPrefs.SetInt ("lastKite", next);
			scrSaveLoad.LoadMoney ();
			networkMenu.Find ("KiteSelect").gameObject.SetActive (true);
			setText ("KiteSelect/txt_Continue", translate.txtContinueAnotherKite);
		} else {
			networkMenu.Find ("OnlineGameOver").gameObject.SetActive (true);
			setText ("OnlineGameOver/Text", translate.onlineGameOver);
		}
	}
	#endregion

	#region Match
	/// <summary>
	/// Called on the cutter's client: its scoreboard slot scores on every client.
	/// </summary>
	public void getPoint (int id)
	{
		GetComponent<PhotonView> ().RPC ("addPoint", PhotonTargets.All, id);
	}

	[PunRPC]
	public void addPoint (int id)
	{
		foreach (ScoreboardSlot slot in scoreboard)
			if (!slot.isEmpty && slot.id == id) {
				slot.increaseScore ();
				if (slot.getScore () >= pointsToWin && !waitingNewMatch)
					endMatch (false);
			}
	}

	/// <summary>
	/// The match is over (the winner shown), or a newcomer waits for the next one; the master starts
	/// the next match after nextMatchDelay.
	/// </summary>
	void endMatch (bool waiting)
	{
		waitingNewMatch = true;
		Text txtMatch = gamePlay.Find ("txt_Match").GetComponent<Text> ();
		txtMatch.gameObject.SetActive (true);
		if (waiting)
			txtMatch.text = translate.txtWaitingNewMatch;
		else {
			ScoreboardSlot winner = null;
			foreach (ScoreboardSlot slot in scoreboard)
				if (!slot.isEmpty && (winner == null || slot.getScore () > winner.getScore ()))
					winner = slot;
			txtMatch.text = translate.txtWinner + "\n" + winner.getName () + " " + translate.txtChamp + "\n" + translate.txtWaitingNewMatch;
		}
		if (PhotonNetwork.isMasterClient && !IsInvoking ("callNextMatch"))
			Invoke ("callNextMatch", nextMatchDelay);
	}

	void callNextMatch ()
	{
		GetComponent<PhotonView> ().RPC ("nextMatch", PhotonTargets.All);
	}

	/// <summary>
	/// On every client: points reset, own kites (and the master's bots) back on their start, fighting again.
	/// </summary>
	[PunRPC]
	public void nextMatch ()
	{
		foreach (ScoreboardSlot slot in scoreboard)
			slot.resetPoints ();
		foreach (string tag in new string[] { "Player", "BootKite" })
			foreach (GameObject kite in GameObject.FindGameObjectsWithTag (tag)) {
				PhotonView pv = kite.GetComponent<PhotonView> ();
				if (pv.isMine || (pv.isSceneView && PhotonNetwork.isMasterClient)) {
					KiteControl kc = kite.GetComponent<KiteControl> ();
					kite.transform.position = spawnPosition (kc.lineSlotIndex);
					kc.life = 100;
				}
			}
		waitingNewMatch = false;
		gamePlay.Find ("txt_Match").GetComponent<Text> ().text = translate.txtNextMatch;
		Invoke ("hideMatchText", 2);
	}

	void hideMatchText ()
	{
		gamePlay.Find ("txt_Match").gameObject.SetActive (false);
	}

	/// <summary>
	/// A player left: points reset and the leaver's slot freed.
	/// </summary>
	void resetPlayerPoints (int id)
	{
		foreach (ScoreboardSlot slot in scoreboard) {
			slot.resetPoints ();
			if (!slot.isEmpty && slot.id == id) {
				slot.resetSlot ();
				slot.active (false);
			}
		}
	}
	#endregion
}
