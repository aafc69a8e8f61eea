/*
 * Runs the online menu flow and room logic for kite matches. It connects to a chosen region, joins
 * a lobby for the selected stage, then creates or joins a public or private room. The master
 * client gives each arriving player a rope slot and tells every client, by RPC, which slot is
 * taken and whose kite to spawn. Shared state links the steps: `level` is set when a lobby is
 * chosen and later picks the stage images and music, and `checkLineSlot` mirrors slot ownership on
 * every client. `choosingServer` and `connectionSucessfull` together decide whether a disconnect
 * is reported to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Sent with every region connection, so only clients using the same version string are grouped
	/// together.
	/// </summary>
	private string gameVersion = "v2.0.1";
	/// <summary>
	/// Used as the player cap for both public and private rooms.
	/// </summary>
	private byte numberMaxPlayers = 6;
	// Use this for initialization
	void Start ()
	{
		// Builds one lobby per stage, so each stage has its own room list and room names do not
		// clash across stages.
		connectionSucessfull = false;
		checkLineSlot = new int[6];
		lobbyFavela = new TypedLobby ("Favela", LobbyType.Default);
		lobbyPraia = new TypedLobby ("Praia", LobbyType.Default);
		lobbyJapao = new TypedLobby ("Japao", LobbyType.Default);
		lobbyChina = new TypedLobby ("China", LobbyType.Default);
		lobbyEuaBuild = new TypedLobby ("EuaBuild", LobbyType.Default);
		lobbyPark = new TypedLobby ("EuaPark", LobbyType.Default);
		lobbyNightBuild = new TypedLobby ("NightBuild", LobbyType.Default);
		lobbyNightStreet = new TypedLobby ("NightStreet", LobbyType.Default);
		lobbyPaquistan = new TypedLobby ("lobbyPaquistan", LobbyType.Default);
		lobbyAfhganistan = new TypedLobby ("lobbyAfhganistan", LobbyType.Default);
		networkMenu = transform;
		pnLevelSelect = networkMenu.Find ("LevelSelect");
		pnGameMode = networkMenu.Find ("GameMode");
		pnTestConnection = networkMenu.Find ("TestConnection");

		pnTestConnection.gameObject.SetActive (true);
		pnTestConnection.Find ("ChooseHostServer").gameObject.SetActive (true);
		Dropdown serverDrop = pnTestConnection.Find ("ChooseHostServer/Dropdown").GetComponent<Dropdown> ();

		// The saved server is stored as the dropdown index in string form and parsed back here.
		// Without a saved choice, Portuguese systems connect straight to index 0. Everyone else is
		// left on the server chooser.
		if (PlayerPrefs.HasKey ("lastServer")) {
			serverDrop.value = int.Parse (PlayerPrefs.GetString ("lastServer"));
			connectToServer ();
		} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			serverDrop.value = 0;
			connectToServer ();
		}

		// Cleared after any auto-connect so that a later unexpected disconnect is reported by
		// OnDisconnectedFromPhoton.
		choosingServer = false;
	}

	public void openServerSettings ()
	{
		// Set before disconnecting so OnDisconnectedFromPhoton treats this as a deliberate switch
		// and shows no disconnect message.
		choosingServer = true;
		PhotonNetwork.Disconnect ();
		
		pnTestConnection.gameObject.SetActive (true);
		pnTestConnection.Find ("ChooseHostServer").gameObject.SetActive (true);
	}

	void OnApplicationFocus (bool focusStatus)
	{
		// Only Android drops the connection when the app loses focus, and not while an ad is
		// showing. Any later focus change clears the ad flag, so the next background event
		// disconnects normally.
		if (Application.platform == RuntimePlatform.Android && !focusStatus && !showingAd && isOnline)
			disconnectFromServer ();
		
		if (showingAd) {
			showingAd = false;
		}
	}

	private TypedLobby lobbyFavela, lobbyPraia,
		lobbyJapao, lobbyChina, lobbyEuaBuild, lobbyPark, lobbyNightBuild, lobbyNightStreet, lobbyPaquistan, lobbyAfhganistan;

	#region Private Pannel
	private Transform networkMenu, pnLevelSelect, pnGameMode, pnTestConnection;
	#endregion

	private GameObject imgLoading;

	#region Atachments

	[SerializeField]
	private Sprite[] levelImages;
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private AudioClip buttonSound;
	[SerializeField]
	private AudioClip[] levelTheme;
	#endregion

	#region Flag
	/// <summary>
	/// Se estiver online, o valor é verdadeiro
	/// </summary>
	public bool isOnline = false;
	/// <summary>
	/// Becomes true only in OnConnectedToMaster. OnDisconnectedFromPhoton then resets it, so the
	/// disconnect message fires at most once per connection.
	/// </summary>
	private bool connectionSucessfull = false;
	#endregion
	public int kiteIndex ; //Padrão: first kite
	public int lineSlot ; // Slot na corda. Usado para o posicionamento da pipa na corda

	/// <summary>
	/// One entry per rope slot; 0 means free and any other value is the ID of the player holding
	/// it. It is written only through actulizeSlotStatus, so every client keeps the same view.
	/// </summary>
	public int[] checkLineSlot ;

	public bool waitingNewMatch = false;

	/// <summary>
	/// Set elsewhere before an ad opens, so the focus loss the ad causes does not disconnect the
	/// player.
	/// </summary>
	public bool showingAd;

	#region Connect to a Server
	bool choosingServer = false;

	/// <summary>
	/// Maps dropdown index to region, e.g. index 4 connects to eu. An index outside 0–7 leaves the
	/// region as none. The index is saved first, so Start reconnects to the same choice next
	/// launch.
	/// </summary>
	public void connectToServer ()
	{
		// Reset here so a disconnect after this connection succeeds is reported again.
		choosingServer = false;

		Dropdown serverDrop = pnTestConnection.Find ("ChooseHostServer/Dropdown").GetComponent<Dropdown> ();
		CloudRegionCode serverRegion = CloudRegionCode.none;
		PlayerPrefs.SetString ("lastServer", serverDrop.value.ToString ());
		
		switch (serverDrop.value) {
		case 0:
			serverRegion = CloudRegionCode.sa;
			break;
		case 1:
			serverRegion = CloudRegionCode.us;
			break;
		case 2:
			serverRegion = CloudRegionCode.usw;
			break;
		case 3:
			serverRegion = CloudRegionCode.cae;
			break;
		case 4:
			serverRegion = CloudRegionCode.eu;
			break;
		case 5:
			serverRegion = CloudRegionCode.asia;
			break;
		case 6:
			serverRegion = CloudRegionCode.jp;
			break;
		case 7:
			serverRegion = CloudRegionCode.au;
			break;
		}

		PhotonNetwork.ConnectToRegion (serverRegion, gameVersion);

		pnTestConnection.Find ("ChooseHostServer").gameObject.SetActive (false);
		pnTestConnection.gameObject.SetActive (true);
		pnTestConnection.FindChild ("TryingConnection").gameObject.SetActive (true);
	}

	/// <summary>
	/// Se a conexão com o server é bem sucedida
	/// </summary>
	void OnConnectedToMaster ()
	{
		// Reaching the master server moves the menu from the connection panel to stage selection.
		// It also marks the connection as successful, which enables disconnect reporting.
		pnTestConnection.FindChild ("TryingConnection").gameObject.SetActive (false);
		pnTestConnection.gameObject.SetActive (false);
		pnLevelSelect.gameObject.SetActive (true);

		//controller das fases desbloqueadas
		GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("LockUnableLevels");
		//chama o ad
		GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("adMob");
		connectionSucessfull = true;
	}

	/// <summary>
	/// Se a conexão falha
	/// </summary>
	void OnFailedToConnectToPhoton ()
	{
		pnTestConnection.FindChild ("TryingConnection").gameObject.SetActive (false);
		pnTestConnection.FindChild ("ConnectionFailed").gameObject.SetActive (true);
	}

	public void RetryConnection ()
	{
		pnTestConnection.FindChild ("ConnectionFailed").gameObject.SetActive (false);
		pnTestConnection.FindChild ("ChooseHostServer").gameObject.SetActive (true);
		audioSource.PlayOneShot (buttonSound);
	}
	#endregion

	#region Disconnect from server
	public void disconnectFromServer ()
	{
		PhotonNetwork.Disconnect ();
	}

	/// <summary>
	/// Sends disconnectedPlayer only for a connection that had succeeded and was not dropped on
	/// purpose. openServerSettings and cancelConnection set choosingServer to suppress it, but
	/// disconnectFromServer does not.
	/// </summary>
	void OnDisconnectedFromPhoton ()
	{
		if (connectionSucessfull && !choosingServer) {//caso tenha perdido a conexão, retorna para o painel de treino + chama a caixa de dialogo de desconexão (mensagem de desconex∫o s≠o chamadas em menus distintos)
			gameObject.SendMessage ("disconnectedPlayer");
			connectionSucessfull = false;
		}
	}

	/// <summary>
	/// Publico para ser chamado nos botoes
	/// </summary>
	public void cancelConnection ()
	{
		// Marks the disconnect as deliberate and shows the failure panel, so the player can retry
		// from the server chooser.
		choosingServer = true;
		PhotonNetwork.Disconnect ();
		pnTestConnection.FindChild ("TryingConnection").gameObject.SetActive (false);
		pnTestConnection.FindChild ("ConnectionFailed").gameObject.SetActive (true);
	}

	#endregion

	#region Connect to Lobby

	/// <summary>
	/// Stage number from 1 to 10. OnJoinedLobby and OnJoinedRoom subtract one to index levelImages
	/// and levelTheme, so those arrays must follow the same stage order.
	/// </summary>
	int level;

	/// <summary>
	/// Se a conexão for bem sucedida, entra no lobby específico da fase
	/// </summary>
	public void ConnectToLobby (int levelIndex)
	{
		// Stored even when no case matches. A value outside 1–10 joins no lobby, so OnJoinedLobby
		// never runs for it.
		level = levelIndex;
		
		switch (levelIndex) {
		case 1:
			PhotonNetwork.JoinLobby (lobbyFavela);
			break;
		case 2:
			PhotonNetwork.JoinLobby (lobbyPraia);
			break;
		case 3:
			PhotonNetwork.JoinLobby (lobbyJapao);
			break;
		case 4:
			PhotonNetwork.JoinLobby (lobbyChina);
			break;
		case 5:
			PhotonNetwork.JoinLobby (lobbyEuaBuild);
			break;
		case 6:
			PhotonNetwork.JoinLobby (lobbyPark);
			break;
		case 7:
			PhotonNetwork.JoinLobby (lobbyNightBuild);
			break;
		case 8:
			PhotonNetwork.JoinLobby (lobbyNightStreet);
			break;
		case 9:
			PhotonNetwork.JoinLobby (lobbyPaquistan);
			break;
		case 10:
			PhotonNetwork.JoinLobby (lobbyAfhganistan);
			break;
		}

		audioSource.PlayOneShot (buttonSound);
	}

	void OnJoinedLobby ()
	{
		//carrega o background
		pnLevelSelect.gameObject.SetActive (false);
		pnGameMode.gameObject.SetActive (true);

		// Stage 3, for example, shows levelImages[2] both as the small preview and as the large
		// background.
		pnGameMode.Find ("BkgBig/levelImage/background").GetComponent<Image> ().sprite = levelImages [level - 1];
		pnGameMode.Find ("BkgBig").GetComponent<Image> ().sprite = levelImages [level - 1];

		//CANVAS > NetworkMenu
		GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("LoadLevel", level);
	}

	/// <summary>
	/// Leaves the stage lobby and returns to stage selection; the next ConnectToLobby call sets
	/// `level` again.
	/// </summary>
	public void closeWindow ()
	{
		PhotonNetwork.LeaveLobby ();
		pnGameMode.gameObject.SetActive (false);
		pnLevelSelect.gameObject.SetActive (true);

		audioSource.PlayOneShot (buttonSound);
	}
	#endregion

	#region Connect Room
	public void connectRoom (bool newRoom)
	{
		// When already online this path only respawns the local kite and joins no room. Otherwise
		// newRoom chooses between creating a public room and joining a random one.
		if (isOnline) {
			Transform canvas = GameObject.Find ("/Canvas").transform;
			canvas.Find ("NetworkMenu/KiteSelect").gameObject.SetActive (false);
			GameObject modelKiteMenu3D = GameObject.Find ("KiteMenu3D");
			if (modelKiteMenu3D != null)
				modelKiteMenu3D.SetActive (false);
			kiteSpaw ();
		} else if (newRoom) {
			RoomInfo[] rooms = PhotonNetwork.GetRoomList ();
			// The name is built from the lobby name plus the current room count. With two rooms
			// listed in lobby "Praia" it becomes "publicRoomPraia2". If a room with that name
			// already exists (another room closed meanwhile), the number goes up until it is free.
			int roomNumber = rooms.Length;
			string roomName = "publicRoom" + PhotonNetwork.lobby.Name + roomNumber;
			while (existRoom (roomName))
				roomName = "publicRoom" + PhotonNetwork.lobby.Name + ++roomNumber;
			RoomOptions options = new RoomOptions () { isVisible = true, maxPlayers = numberMaxPlayers };
			PhotonNetwork.CreateRoom (roomName, options, PhotonNetwork.lobby);
		} else {
			// On failure Photon calls OnPhotonRandomJoinFailed, which falls back to
			// connectRoom(true) and creates a public room.
			PhotonNetwork.JoinRandomRoom ();
			audioSource.PlayOneShot (buttonSound);
		}
	}

	public void connectCustomRoom ()
	{
		Text textError = GameObject.Find ("/Canvas/NetworkMenu/GameMode/panelCustomMatch/textError").GetComponent<Text> ();
		textError.text = string.Empty;

		InputField inpRoomname = GameObject.Find ("/Canvas/NetworkMenu/GameMode/panelCustomMatch/nRoomName/InputField").GetComponent<InputField> ();
		// The typed name gets the lobby name as a prefix, matching createCustomRoom, so a private
		// room can only be joined from the same stage.
		if (inpRoomname.text.Length >= 1)//Se o nome da sala esta vazio, não deixa continuar
			PhotonNetwork.JoinRoom (PhotonNetwork.lobby.Name + inpRoomname.text);
		else
			gameObject.SendMessage ("roomError", "roomUnnamed");
		audioSource.PlayOneShot (buttonSound);
	}

	public void createCustomRoom ()
	{
		Text textError = GameObject.Find ("/Canvas/NetworkMenu/GameMode/panelCustomMatch/textError").GetComponent<Text> ();
		textError.text = string.Empty;

		InputField inpRoomname = GameObject.Find ("/Canvas/NetworkMenu/GameMode/panelCustomMatch/nRoomName/InputField").GetComponent<InputField> ();
		if (inpRoomname.text.Length >= 1) {//Se o nome da sala esta vazio, não deixa continuar
			// The room is created hidden from room lists, so others must type its exact name to
			// join.
			RoomOptions options = new RoomOptions () { isVisible = false, maxPlayers = numberMaxPlayers };
			PhotonNetwork.CreateRoom (PhotonNetwork.lobby.Name + inpRoomname.text, options, PhotonNetwork.lobby);
		} else
			gameObject.SendMessage ("roomError", "roomUnnamed");

		audioSource.PlayOneShot (buttonSound);
	}

	public bool inRoom;

	/// <summary>
	/// Runs on every client that enters a room. It switches the canvas to gameplay, swaps the menu
	/// music for the stage theme, and, only on the master client, assigns a slot, spawns its own
	/// kite and adds bots.
	/// </summary>
	void OnJoinedRoom ()
	{
		pnGameMode.gameObject.SetActive (false);
		isOnline = true;

		Transform canvas = GameObject.Find ("/Canvas").transform;
		
		canvas.Find ("GamePlay").gameObject.SetActive (true);
		canvas.Find ("NetworkMenu/KiteSelect").gameObject.SetActive (false);

		//remove o modelo 3d
		GameObject modelKiteMenu3D = GameObject.Find ("KiteMenu3D");
		if (modelKiteMenu3D != null)
			modelKiteMenu3D.SetActive (false);
		//remove o tema (troca)
		AudioSource audio = GameObject.Find ("Canvas/MainScript").GetComponent<AudioSource> ();
		audio.Stop ();
		audio.clip = levelTheme [level - 1];
		audio.Play ();

		// Random.Range with ints excludes the upper bound, so the first try is slot 0–3. The loop
		// steps forward, wrapping after 4, for at most four steps. If every slot it checks is
		// taken, it keeps the last one reached. Example: slots 2 and 3 taken and a start of 2
		// gives 3, then 4.
		if (PhotonNetwork.isMasterClient) {
			
			//random line slot pro master cliente
			int randomLineSlot = Random.Range (0, 4);
			int masterLoopBreak = 4;//contador para impedir que entre em looping quando algum slot de linha nao estiver sendo usado
			while (checkLineSlot [randomLineSlot] != 0) {
				randomLineSlot ++;
				//verificação para voltar o valor para 0
				if (randomLineSlot > 4)
					randomLineSlot = 0;
				masterLoopBreak --;
				if(masterLoopBreak == 0)
					break;
			}

			PhotonView photonView = base.transform.GetComponent<PhotonView>();
			// The slot claim goes out before the spawn RPC, so every client marks the slot as
			// taken before firstKiteSpaw reads it.
			photonView.RPC ("actulizeSlotStatus", PhotonTargets.All, randomLineSlot, PhotonNetwork.player.ID);
			
			
			photonView.RPC ("firstKiteSpaw", PhotonTargets.All, 
		        	PhotonNetwork.player.ID,
				        randomLineSlot,
				        waitingNewMatch
					);
			
			// Only the master adds bots: three SpawBot messages per room it opens as master.
			spawBots ();
		}
	}


    #region Reaction Event Connection
	void OnPhotonRandomJoinFailed ()
	{
		Debug.Log ("Fail to random connect room");
		// No random room was available, so a new public room is created instead.
		connectRoom (true);
	}

	void OnPhotonJoinRoomFailed (object[] codeAndMsg)
	{
		// Each error code is mapped to the roomError key it triggers; other codes send nothing.
		if (codeAndMsg [0].ToString () == "32758")
			gameObject.SendMessage ("roomError", "doesntExist");
		if (codeAndMsg [0].ToString () == "32765")
			gameObject.SendMessage ("roomError", "isFull");
	}

	void OnPhotonCreateRoomFailed (object[] codeAndMsg)
	{
		if (codeAndMsg [0].ToString () == "32766")
			gameObject.SendMessage ("roomError", "alreadyExist");

	}

	/// <summary>
	/// Only the master picks a slot for the newcomer, using the same bounded search as
	/// OnJoinedRoom. It passes its own waitingNewMatch flag, so a player who joins while the master
	/// is waiting also waits for the next match.
	/// </summary>
	void OnPhotonPlayerConnected (PhotonPlayer newPlayer)
	{
		if (PhotonNetwork.isMasterClient) {//caso eu seja o master client, eu que vou mandar as pipas se criarem localmente
			//random line slot pro master cliente
			int randomLineSlot = Random.Range (0, 4);
			int masterLoopBreak = 4;//contador para impedir que entre em looping quando algum slot de linha nao estiver sendo usado
			while (checkLineSlot [randomLineSlot] != 0) {
				randomLineSlot ++;
				//verificação para voltar o valor para 0
				if (randomLineSlot > 4)
					randomLineSlot = 0;
				masterLoopBreak --;
				if(masterLoopBreak == 0)
					break;
			}

			
			PhotonView photonView = base.GetComponent<PhotonView> ();
			photonView.RPC ("actulizeSlotStatus", PhotonTargets.All, randomLineSlot, newPlayer.ID);
			
			
			photonView.RPC ("firstKiteSpaw", PhotonTargets.All, 
		        	newPlayer.ID,
				        randomLineSlot,
				        waitingNewMatch
					);
		}

		
	}

	/// <summary>
	/// Runs on every client. Scores are reset, and the leaver's name label, trail and life display
	/// are moved under /Trash rather than destroyed.
	/// </summary>
	void OnPhotonPlayerDisconnected (PhotonPlayer player)
	{
		gameObject.SendMessage ("resetPlayerPoints", player.ID);
		Transform trash = GameObject.Find ("/Trash").transform;

		//Nome de jogador
		string findName = null;
		Transform guiNames = GameObject.Find ("/Canvas/GamePlay/guiNames").transform;
		for (int i = 0; i<guiNames.childCount; i++) {
			Transform child = guiNames.GetChild (i);
			string childName = child.transform.name;
			// Name labels are named "ID-name". The first part is matched to the player ID and the
			// second part rebuilds the names of the trail and life objects. If no label matches,
			// findName stays null and those lookups usually find nothing.
			string[] splited = childName.Split (new string[]{ "-" },System.StringSplitOptions.None);
			if (splited [0] == player.ID.ToString ()) {
				child.SetParent (trash);
				findName = splited [1];
				break;
			}
		}
	
		print ("player: "  + player.ID + "/" + findName);

		GameObject playerTail = null;
		playerTail = GameObject.Find ("/PlayerTail " + 
			  player.ID + "-" +
			  findName);
		if (playerTail != null)
			playerTail.transform.SetParent (trash);

		Transform playerLife = null;
		playerLife = GameObject.Find ("/Canvas/GamePlay/guiLifes")
					.transform.Find (
						player.ID + "-" + 
						findName);
		if (playerLife != null)
			playerLife.SetParent (trash);

		// Slot de linha comeca em zero
		int lineSlotCheck = 0;
		// Searches only up to the second-to-last index. If no slot holds the ID, the loop ends on
		// the last index and that slot is freed.
		for (; lineSlotCheck<checkLineSlot.Length-1; lineSlotCheck++)
				if (checkLineSlot [lineSlotCheck] == player.ID)
						break;

	
		PhotonView photonViewDestroy = base.GetComponent<PhotonView> ();
		photonViewDestroy.RPC ("actulizeSlotStatus", PhotonTargets.All, lineSlotCheck, 0);
	}

    #endregion
	#endregion

	#region KITE SPAW
	/// <summary>
	/// Spawns the last kite saved in PlayerPrefs, or kite 0 if none was saved.
	/// </summary>
	public void kiteSpaw ()
	{
		kiteIndex = 0;
		if (PlayerPrefs.HasKey ("lastKite"))
			kiteIndex = PlayerPrefs.GetInt ("lastKite");
		
		GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("SpawPlayer", kiteIndex);
	}

	public void spawBots ()
	{
		//loop para spawnar a quantidade de inimigos
		for (int i = 0; i < 3; i++)
			GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("SpawBot");
	}
	#endregion

	#region Manipulação das pipas e proriedades específícas da pipa (incluindo location)

	/// <summary>
	/// O RPC serve para criar as pipas pelo master client. Como tem o waitingNewMatch == true, não cria o indicador, não passa a cor...
	/// é o método que faz com a pipa do jogador seja criada localmente. Nao tem o indicador de conctado
	/// </summary>
	/// <param name="emptylineSlot">Empty line slot.</param>
	[PunRPC]
	public void firstKiteSpaw (int playerId, int emptylineSlot, bool isWaiting)
	{
		// Sent to all clients, but only the client whose ID matches spawns, so each player creates
		// its own kite locally in the slot the master chose. If the master was waiting for a new
		// match, endMatch puts this player into the waiting state too.
		if (PhotonNetwork.player.ID == playerId) {
			waitingNewMatch = isWaiting;

			kiteIndex = 0;
			if (PlayerPrefs.HasKey ("lastKite")) {
				kiteIndex = PlayerPrefs.GetInt ("lastKite");
			}

			lineSlot = emptylineSlot;

			GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("SpawPlayer", kiteIndex);

			if (waitingNewMatch)
				GameObject.Find ("/Canvas/NetworkMenu").SendMessage ("endMatch", true);
		}
	}

	/// <summary>
	/// Verifica se o valor ja existe, local antes de somar
	/// </summary>
	public int setLineSlot (int slotValue)
	{
		// Returns the index already holding slotValue, else the first free index, else -1. A match
		// later in the array wins over an earlier free slot. Example: with [5,0,7,0,0,0],
		// slotValue 7 gives 2 and slotValue 9 gives 1.
		int lineSlotCheck = -1;
		for (int i = 0; i<checkLineSlot.Length; i++) {
			if (checkLineSlot [i] == slotValue) {
				lineSlotCheck = i;
				break;
			}
			if (lineSlotCheck == -1)
				if (checkLineSlot [i] == 0) {
					lineSlotCheck = i;
				}			
		}
		return lineSlotCheck;
	}

	[PunRPC]
	public void actulizeSlotStatus (int slotNumber, int slotValue)
	{
		// Ignores out-of-range slots, such as -1 from setLineSlot, instead of throwing.
		if (checkLineSlot == null || slotNumber < 0 || slotNumber >= checkLineSlot.Length)
			return;
		checkLineSlot [slotNumber] = slotValue;
	}

	/// <summary>
	/// Reports a newly created kite to the master client. For the player's own kite, the fifth
	/// argument is the first '£'-separated field of the saved options. For a bot, it is the object
	/// name.
	/// </summary>
	public void newKiteHasBeenInstantiated (int viewId, bool isBot, string objName)
	{
		PhotonView photonView = base.GetComponent<PhotonView> ();
		
		if (!isBot) {
			string optionsValues = PlayerPrefs.GetString ("optionsValues");
			string playerName = optionsValues.Split ('£') [0];

			photonView.RPC ("ActualizeMasterClient", PhotonTargets.MasterClient, kiteIndex, viewId, lineSlot, playerName, isBot);
		} else {
			GameObject[] currentKitesInScene = GameObject.FindGameObjectsWithTag ("BootKite");
			// This local hides the kiteIndex field, so the bot's kite index is read from the
			// KiteSync on the bot with a matching view ID. If none matches, 0 is sent.
			int kiteIndex = 0;
			foreach (GameObject kiteInScene in currentKitesInScene) {
				PhotonView kiteView = kiteInScene.GetComponent<PhotonView> ();
				if (kiteView.viewID == viewId) {
					KiteSync script = kiteInScene.GetComponent<KiteSync> ();
					kiteIndex = script.kiteIndex; // KiteSync
				}
			}
			
			// Bots get a random slot from 0–3 that is not checked against checkLineSlot. It stays
			// local, so the player's own lineSlot is kept.
			int botLineSlot = Random.Range (0, 4);
			
			photonView.RPC ("ActualizeMasterClient", PhotonTargets.MasterClient, kiteIndex, viewId, botLineSlot, objName, isBot);
		}

		// Every kite and bot is asked on all clients to rebuild its kite array, so the new kite is
		// included.
		resetCutRelationship ();
	}
	#endregion

	#region Room list
	/// <summary>
	/// Photon calls this whenever the lobby's room list changes.
	/// </summary>
	void OnReceivedRoomListUpdate ()
	{
		//executado auto quando entra no lobby, se nao estiver vazio o lobby, lista as salas existentes
		makeRoomList ();
	}

	void makeRoomList ()
	{
		//refresh da lista de salas
		RoomInfo[] rooms = PhotonNetwork.GetRoomList ();
	}

	//Para bater com a matriz, -1, vai transformar em um numero negativo caso nao exista nenhuma sala. Retorn as salas abertas existentes
	int numberOfRooms ()
	{
		RoomInfo[] rooms = PhotonNetwork.GetRoomList ();
		// With no rooms this returns -1, so the result is the highest valid index into the room
		// list.
		return rooms.Length - 1;
	}

	/// <summary>
	/// A binary search that halves the range by comparing names with CompareTo. It assumes the room
	/// list is ordered by name in the same way. The bounds are floats but are floored to an int
	/// index each step.
	/// </summary>
	bool existRoom (string roomName)
	{
		RoomInfo[] rooms = PhotonNetwork.GetRoomList ();
		// The server lists rooms in no set order, so they are sorted by name for the search.
		System.Array.Sort (rooms, (a, b) => a.name.CompareTo (b.name));

		bool exists = false;

		if (rooms.Length > 0) {
			// INITIALISE LOW AND HIGH VARIABLES.
			float low = 0; // SET LOW TO ZERO
			float high = rooms.Length - 1; // SET HIGH TO LAST "i" INDEX

			// OK LOOP STARTS HERE
			while (low <= high) {
				// GET THE MIDDLE OF THE DISTANCE
				// Note: Math.floor makes integer numbers only
				int middle = (int)Mathf.Floor ((low + high) / 2);

				if (rooms [middle].name == roomName) {
					exists = true;
					break;
				} else if (roomName.CompareTo (rooms [middle].name) < 0) {
					// ANALYSE BELOW
					high = middle - 1;
				} else {
					// ANALYSE ABOVE
					low = middle + 1;
				}
			}
		}

		return exists;
	}
	#endregion

	public void resetCutRelationship ()
	{
		GameObject[] currentKitesInScene = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject kiteInScene in currentKitesInScene) {
			PhotonView photonViewPlayer = kiteInScene.GetComponent<PhotonView> ();
			photonViewPlayer.RPC ("actualizeKiteArray", PhotonTargets.All);
		}
		
		GameObject[] currentBootKitesInScene = GameObject.FindGameObjectsWithTag ("BootKite");
		foreach (GameObject bootKiteInScene in currentBootKitesInScene) {
			PhotonView photonViewBootKite = bootKiteInScene.GetComponent<PhotonView> ();
			photonViewBootKite.RPC ("actualizeKiteArray", PhotonTargets.All);
		}
	}
}
