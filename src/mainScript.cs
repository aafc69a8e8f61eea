/*
 * Runs a match. StartGame resets the state, sets the TimeMode goal or builds the EventMode board,
 * and spawns botsInGame bots drawn without repeat from fresh copies of the kite pools; later bots
 * come through NewRespaw's delayed SpawnBot. GotPoint counts each cut and shows the streak text.
 * In TimeMode, once the goal is met, CheckGameOver ends the match after no kite is falling and
 * saves the time. GameOver handles the player's own kite being cut, and matchOver keeps every
 * ending from running twice. In EventMode six board slots, slot 0 being the player, are animated
 * each frame, and rivals score every 4 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class mainScript : MonoBehaviour {

	/// <summary>
	/// Taken from this same object in Awake, so ScrMenu, SaveLoad and Atributes must sit beside
	/// mainScript or later calls throw.
	/// </summary>
	private ScrMenu scrMenu;
	private SaveLoad scrSaveLoad;
	private Atributes scrAtributes;
	private Transform gameCamera;
	/// <summary>
	/// Set once in Awake, 53 units ahead of the camera. The player spawns here, the tutorial bot 10
	/// units to its right, and each bot 20 units to one side and 10 up.
	/// </summary>
	private Vector3 playerStart;
	private Vector3 startRight;

	//Host: the kite patterns, indexed by Kite.textureIndex
	public Texture2D[] allKitePatterns;
	//Host: kite indexes into Atributes.kiteArray: common kites, rare (bonus) kites, event exclusive and event rare prizes
	public int[] normalKites;
	public int[] bonusKites;
	public int[] exclusiveKites;
	public int[] newRareKites;
	//Host: the update panel (child Panel/Txt with a Text), shown once after the update from 1.0
	public GameObject promoVersion;
	//Host: the 6 kite models by Kite.modelIndex, each with KiteControl (player and tutorial bot)
	public GameObject[] kiteModels;
	//Host: the 6 bot models by Kite.modelIndex, each with BotScr
	public GameObject[] botModels;
	//Host: the crosshair put under /Canvas/GamePlay/guiLifes (an Image) and the life bar (an Image, used twice: own and enemy life)
	public GameObject prefCrosshair;
	public GameObject prefLifeBar;
	//Host: one line of the event scoreboard (an Image with children "name" and "points", both Text)
	public GameObject prefEventSlot;

	/// <summary>
	/// Number of bots StartBots spawns at once. SpawnBot can return without a bot, so fewer may
	/// appear.
	/// </summary>
	public int botsInGame = 3;
	/// <summary>
	/// Cuts needed in TimeMode, indexed by the saved lastLevel: index 0 needs 5 and index 9 needs
	/// 14, and a lastLevel outside 0 to 9 throws in StartGame.
	/// </summary>
	public int[] stageGoal = new int[] {5, 6, 7, 8, 9, 10, 11, 12, 13, 14};

	public bool existPlayer;
	public string gameMode;
	public int score;
	/// <summary>
	/// Filled by LoadEvent, from PlayerPrefs or anew; Update, GameOver and ResumeEvent ask it
	/// whether the event is still on.
	/// </summary>
	public DayEvent dayEvent;
	public bool captureClicked;
	public bool allKitesCutted;
	/// <summary>
	/// Only reset here (StartGame, ResumeEvent); CheckGameOver ends a TimeMode match only while it
	/// is 0.
	/// </summary>
	public int kitesFalling;
	/// <summary>
	/// Raised when a rare bot spawns and reset only by StartBots, so at most one rare bot appears
	/// per StartBots round.
	/// </summary>
	public int specialKiteInGame;
	/// <summary>
	/// Copies of the pools that SpawnBot draws from and removes from, so within a round a kite
	/// index spawns at most as often as it appears in its pool.
	/// </summary>
	public List<int> normalToSort = new List<int>();
	public List<int> rareToSort = new List<int>();

	private int goal;
	private float startTime;
	private bool clockRunning;
	private bool matchOver;
	/// <summary>
	/// Streak counter for the bonus text; a gap over 3 seconds since lastCutTime restarts it.
	/// </summary>
	private int cutsInRow;
	private float lastCutTime;
	/// <summary>
	/// Never reset; its parity alternates the side each new bot spawns on.
	/// </summary>
	private int botCount;
	private bool eventRunning;
	/// <summary>
	/// Parallel to eventSlotObjs; index 0 is the player's slot, the rest are rivals.
	/// </summary>
	private List<EventScoreSlot> eventSlots = new List<EventScoreSlot>();
	private List<GameObject> eventSlotObjs = new List<GameObject>();
	/// <summary>
	/// Vertical distance between board rows: row n sits at -n * 35.
	/// </summary>
	private int slotGap = 35;

	public virtual void Awake () {
		scrMenu = transform.GetComponent<ScrMenu>();
		scrSaveLoad = transform.GetComponent<SaveLoad>();
		scrAtributes = transform.GetComponent<Atributes>();
		// /_MainCamera must exist when Awake runs, or Find gives null and this line throws.
		gameCamera = GameObject.Find("/_MainCamera").transform;
		playerStart = gameCamera.position + gameCamera.forward * 53;
		startRight = gameCamera.right;
	}

	public virtual void Start () {
		CachingLoadExample connection = GetComponent<CachingLoadExample>();
		StartCoroutine(connection.ConnTest(0));
		StartCoroutine(connection.DefaultSkybox());

		//a 1.0 player whose data CachingLoadExample wiped sees the update panel once
		if (PlayerPrefs.GetString("firstTimeV2") == "callPrize") {
			promoVersion.SetActive(true);
			PlayerPrefs.SetString("firstTimeV2", "prizeCalled");
		}

		scrSaveLoad.FillTrophyText();
		scrSaveLoad.LoadBestTimes();
		scrSaveLoad.LoadBestScores();
	}

	public virtual void Update () {
		if (clockRunning) {
			// Elapsed time since StartGame as mm:ss; TimeSpan.Minutes wraps at 60, so 3725 seconds
			// shows 02:05.
			TimeSpan t = TimeSpan.FromSeconds(Time.time - startTime);
			Text txtTime = GameObject.Find("/Canvas/GamePlay/GameTime").GetComponent<Text>();
			txtTime.text = t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
		}

		if (gameMode == "EventMode") {
			for (int i = 0; i < eventSlots.Count; i++) eventSlots[i].animation();
			// The event ending on its own while the player still flies closes it here; EndEvent
			// clears eventRunning, so later frames skip this.
			if (eventRunning && existPlayer && !matchOver && !dayEvent.isEventOn()) EndEvent();
		}
	}

	//The catch button (/Canvas/GamePlay/click_kiteCut) calls it; BotScr reads it
	public virtual void CaptureClick () {
		captureClicked = true;
	}

	/// <summary>
	/// The player is kite id 0 on line slot 0 at playerStart. If the model lacks cutArea/crosshair,
	/// Find gives null and SmoothLook leaves the camera still.
	/// </summary>
	public virtual void InstantiatePlayer (int model, int kiteIndex) {
		KiteControl kc = NewKite(kiteModels[model], "_playerKite", "Player", kiteIndex, 0, 0, playerStart);

		SmoothLook sm = gameCamera.GetComponent<SmoothLook>();
		sm.target = kc.transform.Find("cutArea/crosshair");

		existPlayer = true;
	}

	/// <summary>
	/// A random common kite tagged BootKite, id 1, line slot 1, placed 10 units right of the
	/// player.
	/// </summary>
	public virtual void newBotTutorial () {
		int kiteIndex = normalKites[UnityEngine.Random.Range(0, normalKites.Length)];
		Kite kite = scrAtributes.kiteArray[kiteIndex] as Kite;
		KiteControl kc = NewKite(kiteModels[kite.modelIndex], "_tutorialBot", "BootKite", kiteIndex, 1, 1, playerStart + startRight * 10);

		//the tutorial bot loses the fight
		kc.cutPower = 1;
		kc.cutResistence = 1;
		// Skills are recomputed after the override, since NewKite had computed them from the
		// kite's own stats.
		kc.calculateSkills();

		GameObject player = GameObject.Find("/_playerKite");
		if (player != null) player.GetComponent<KiteControl>().actualizeKiteArray();
		kc.actualizeKiteArray();
	}

	//A kite with KiteControl, set up from Atributes.kiteArray[kiteIndex]
	private KiteControl NewKite (GameObject model, string kiteName, string kiteTag, int kiteIndex, int id, int lineSlot, Vector3 pos) {
		// The new kite faces the camera from its spawn point.
		GameObject obj = Instantiate(model, pos, Quaternion.LookRotation(gameCamera.position - pos)) as GameObject;
		obj.name = kiteName;
		obj.tag = kiteTag;

		Kite kite = scrAtributes.kiteArray[kiteIndex] as Kite;
		KiteControl kc = obj.GetComponent<KiteControl>();
		kc.kiteIndex = kiteIndex;
		kc.kiteID = id;
		kc.lineSlotIndex = lineSlot;
		kc.speed = kite.velocity;
		kc.cutPower = kite.cutPower;
		kc.cutResistence = kite.resistence;
		// calculateSkills runs after speed, cutPower and resistance are set from the kite's data.
		kc.calculateSkills();

		// Texture, offset and tiling come from the kite's data; a tailed kite gets the same
		// pattern on its tail.
		Texture2D pattern = allKitePatterns[kite.textureIndex];
		kc.kiteRender.material.mainTexture = pattern;
		kc.kiteRender.material.mainTextureOffset = kite.matOffset;
		kc.kiteRender.material.mainTextureScale = kite.matTiling;
		if (kc.hasTail) {
			kc.GetTailParts();
			kc.SetTailTexture(pattern);
		}

		// The crosshair is named after the kite, and both life bars are its children, so
		// destroying the crosshair, as ClearBoots and DestroyPlayer do, also removes the bars.
		Transform guiLifes = GameObject.Find("/Canvas/GamePlay/guiLifes").transform;
		GameObject cross = Instantiate(prefCrosshair) as GameObject;
		cross.name = kiteName;
		cross.transform.SetParent(guiLifes, false);
		kc.newCrosshair = cross.GetComponent<Image>();
		GameObject bar = Instantiate(prefLifeBar) as GameObject;
		bar.name = "lifeBar";
		bar.transform.SetParent(cross.transform, false);
		kc.lifeBar = bar.GetComponent<Image>();
		bar = Instantiate(prefLifeBar) as GameObject;
		bar.name = "enemyLifeBar";
		bar.transform.SetParent(cross.transform, false);
		kc.enemyLifeBar = bar.GetComponent<Image>();

		return kc;
	}

	public virtual void StartGame (string mode) {
		gameMode = mode;
		score = 0;
		kitesFalling = 0;
		cutsInRow = 0;
		allKitesCutted = false;
		captureClicked = false;
		matchOver = false;
		clockRunning = false;
		// Pending spawns and rival scoring from an earlier match are dropped, so they cannot act
		// on the new one.
		CancelInvoke("SpawnBot");
		CancelInvoke("RivalsScore");

		GameObject txtCutted = GameObject.Find("/Canvas/GamePlay/txt_KitesCutted");
		txtCutted.SetActive(true);

		if (gameMode == "TimeMode") {
			goal = stageGoal[PlayerPrefs.GetInt("lastLevel")];
			startTime = Time.time;
			clockRunning = true;
		}

		if (gameMode == "EventMode") {
			LoadEvent();
			// The previous board's slot objects go before six new ones are built.
			for (int i = 0; i < eventSlotObjs.Count; i++) Destroy(eventSlotObjs[i]);
			eventSlotObjs.Clear();
			eventSlots.Clear();
			Transform board = GameObject.Find("/Canvas/GamePlay/EventScoreboard").transform;
			for (int i = 0; i < 6; i++) {
				GameObject slotObj = Instantiate(prefEventSlot) as GameObject;
				slotObj.transform.SetParent(board, false);
				// Only the first slot (i == 0) is flagged true, marking the player's row.
				EventScoreSlot slot = new EventScoreSlot(slotObj.GetComponent<Image>(), i == 0);
				slot.setName();
				// Start and target row match, so nothing moves at first; e.g. i = 3 sits at -105.
				slot.setPosition(-i * slotGap);
				slot.setNextPosition(-i * slotGap);
				eventSlotObjs.Add(slotObj);
				eventSlots.Add(slot);
			}
			eventRunning = true;
			// Rivals first score 4 seconds in, then every 4 seconds until EndEvent cancels it.
			InvokeRepeating("RivalsScore", 4, 4);
		}

		ShowScore();
		StartBots();
	}

	/// <summary>
	/// Continues an event after the player's kite was cut. Score and board stay, and RivalsScore
	/// was never cancelled, so rivals kept scoring meanwhile.
	/// </summary>
	public virtual void ResumeEvent () {
		kitesFalling = 0;
		allKitesCutted = false;
		captureClicked = false;
		matchOver = false;

		if (!dayEvent.isEventOn()) EndEvent();
		else StartBots();
	}

	private void StartBots () {
		specialKiteInGame = 0;
		// new List copies the arrays, so removals in SpawnBot leave normalKites and bonusKites
		// whole.
		normalToSort = new List<int>(normalKites);
		rareToSort = new List<int>(bonusKites);
		for (int i = 0; i < botsInGame; i++) SpawnBot();
	}

	//A bot from the pools: a rare one (Bot_Special) at most one at a time
	private void SpawnBot () {
		// No bot without a player, after the match, or during the tutorial (tutorialStep not -1).
		if (!existPlayer || matchOver || scrMenu.tutorialStep != -1) return;
		// Once the TimeMode goal is met, no more bots appear.
		if (gameMode == "TimeMode" && allKitesCutted) return;

		int kiteIndex;
		// A rare kite comes with chance 0.2, only while none has spawned this round and the rare
		// pool still has kites.
		bool special = specialKiteInGame == 0 && rareToSort.Count > 0 && UnityEngine.Random.value < 0.2f;
		int k;
		if (special) {
			k = UnityEngine.Random.Range(0, rareToSort.Count);
			kiteIndex = rareToSort[k];
			rareToSort.RemoveAt(k);
			specialKiteInGame++;
		} else {
			// An empty common pool gives no bot at all, even if rare kites remain.
			if (normalToSort.Count == 0) return;
			k = UnityEngine.Random.Range(0, normalToSort.Count);
			kiteIndex = normalToSort[k];
			normalToSort.RemoveAt(k);
		}

		Kite kite = scrAtributes.kiteArray[kiteIndex] as Kite;
		// botCount 0 spawns at +20 right, 1 at -20, 2 at +20 again.
		float side = (botCount++ % 2 == 0) ? 1f : -1f;
		Vector3 pos = playerStart + startRight * 20 * side + Vector3.up * 10;
		GameObject bot = Instantiate(botModels[kite.modelIndex], pos, Quaternion.LookRotation(gameCamera.position - pos)) as GameObject;
		bot.name = special ? "Bot_Special" : "Bot";
		bot.tag = "BootKite";

		BotScr bs = bot.GetComponent<BotScr>();
		bs.kiteIndex = kiteIndex;
		bs.speed = kite.velocity;
		bs.cutPower = kite.cutPower;
		bs.cutResistence = kite.resistence;
		bs.kiteRenderer.material.mainTexture = allKitePatterns[kite.textureIndex];
		bs.kiteRenderer.material.mainTextureOffset = kite.matOffset;
		bs.kiteRenderer.material.mainTextureScale = kite.matTiling;
	}

	public virtual IEnumerator NewRespaw (bool wait) {
		//the pause runs here, the kite that asks may be gone by then
		Invoke("SpawnBot", wait ? 3 : 0);
		yield break;
	}

	public virtual void GotPoint (string type) {
		// Cuts during the tutorial or after the match count nothing.
		if (scrMenu.tutorialStep != -1 || matchOver) return;

		score++;
		// Cuts at 10, 12 and 14.5 seconds give a streak of 1, 2, 3; a cut at 18 seconds comes 3.5
		// seconds later and restarts at 1.
		if (Time.time - lastCutTime > 3) cutsInRow = 0;
		lastCutTime = Time.time;
		cutsInRow++;

		GameObject bonus = GameObject.Find("/Canvas/GamePlay/txt_Corte");
		Text txtBonus = bonus.GetComponent<Text>();
		if (type == "special") txtBonus.text = scrMenu.translate.txtDirectCut;
		else txtBonus.text = scrMenu.CutBonusText[Mathf.Min(cutsInRow, 4) - 1];
		bonus.SetActive(false);
		// Switching off and on re-enables the text even when it is already active, so each cut
		// shows it again.
		bonus.SetActive(true);

		if (gameMode == "TimeMode" && score >= goal) allKitesCutted = true;

		if (gameMode == "EventMode") {
			// The player's slot scores without the rivals' goal cap, then every row gets a new
			// target.
			eventSlots[0].increaseScore();
			SortBoard();
		}
		ShowScore();
	}

	private void ShowScore () {
		Text txtCutted = GameObject.Find("/Canvas/GamePlay/txt_KitesCutted").GetComponent<Text>();
		// TimeMode shows progress against the goal, e.g. 3/7; other modes show only the count.
		if (gameMode == "TimeMode") txtCutted.text = score + "/" + goal;
		else txtCutted.text = score.ToString();
	}

	public virtual void CheckGameOver () {
		// The match ends only in TimeMode, with the goal met, no kite still falling, and only
		// once.
		if (gameMode != "TimeMode" || !allKitesCutted || kitesFalling > 0 || matchOver) return;

		matchOver = true;
		clockRunning = false;
		TimeSpan t = TimeSpan.FromSeconds(Time.time - startTime);
		// Saved as mm:ss:fff, e.g. 75.25 seconds gives 01:15:250; the level keeps 00:01:15.250.
		scrSaveLoad.SaveBestTime(t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + ":" + t.Milliseconds.ToString("000"));
		LevelData level = scrSaveLoad.levelArray[PlayerPrefs.GetInt("lastLevel")] as LevelData;
		level.setBestTime(t.ToString(@"hh\:mm\:ss\.fff"));
		scrSaveLoad.SaveLevel();
		scrMenu.EnableGameOverScreen();
	}

	//The player's kite was cut
	public virtual IEnumerator GameOver () {
		// The 2 second pause runs before any check, so a match ended meanwhile is caught by
		// matchOver.
		yield return new WaitForSeconds(2);

		// In the tutorial the cut goes to ScrMenu and the match state is untouched.
		if (scrMenu.tutorialStep != -1) {
			scrMenu.tutorialPlayerCut();
			yield break;
		}
		if (matchOver) yield break;
		matchOver = true;
		clockRunning = false;

		GameObject player = GameObject.Find("/_playerKite");
		if (player != null) {
			// The cut kite is taken from the player's saved kites.
			scrSaveLoad.LoseKite(player.GetComponent<KiteControl>().kiteIndex);
			scrSaveLoad.SaveKite();
		}

		if (gameMode == "EventMode") {
			// While the event is on the player may continue (ResumeEvent); otherwise the event
			// closes with its place.
			if (dayEvent.isEventOn()) scrMenu.EnableEventContinueScreen();
			else EndEvent();
		} else {
			// Only SurvivorMode keeps a best score; every non-event mode then shows the game over
			// screen.
			if (gameMode == "SurvivorMode") {
				scrSaveLoad.SaveBestScore(score);
				LevelData level = scrSaveLoad.levelArray[PlayerPrefs.GetInt("lastLevel")] as LevelData;
				level.setBestScore(score);
				scrSaveLoad.SaveLevel();
			}
			scrMenu.EnableGameOverScreen();
		}
	}

	public virtual void ClearBoots () {
		CancelInvoke("SpawnBot");
		// Bots, their tails and cut kites go; the player's kite is skipped by name whatever its
		// tag.
		string[] tags = new string[] {"BootKite", "BootTail", "KiteCut"};
		foreach (string t in tags) {
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag(t)) {
				if (obj.name == "_playerKite") continue;
				KiteControl kc = obj.GetComponent<KiteControl>();
				if (kc != null) {
					if (kc.newCrosshair != null) Destroy(kc.newCrosshair.gameObject);
					if (kc.catchButton != null) Destroy(kc.catchButton);
				}
				// Destroy takes effect at frame end, so untagging keeps same-frame
				// FindGameObjectsWithTag calls from finding it again.
				obj.tag = "Untagged";
				Destroy(obj);
			}
		}
	}

	public virtual void DestroyPlayer () {
		GameObject player = GameObject.Find("/_playerKite");
		if (player != null) {
			KiteControl kc = player.GetComponent<KiteControl>();
			if (kc.newCrosshair != null) Destroy(kc.newCrosshair.gameObject);
			GameObject tail = GameObject.Find("/PlayerTail");
			if (tail != null) {
				tail.name = "oldPlayerTail";
				Destroy(tail);
			}
			// Renaming and untagging before the deferred Destroy let a new /_playerKite be found
			// or created in the same frame.
			player.name = "oldPlayerKite";
			player.tag = "Untagged";
			Destroy(player);
		}
		// Cleared even when no player was found, so SpawnBot stops spawning.
		existPlayer = false;
	}

	/// <summary>
	/// Needs /_playerKite to exist; Find gives null otherwise and the next line throws.
	/// </summary>
	public virtual void RepositionPlayer () {
		GameObject player = GameObject.Find("/_playerKite");
		player.transform.position = playerStart;
		player.transform.rotation = Quaternion.LookRotation(gameCamera.position - playerStart);
		KiteControl kc = player.GetComponent<KiteControl>();
		// Leftover velocity is zeroed before StartTwo restarts the kite at playerStart.
		kc.kiteR.velocity = Vector3.zero;
		kc.StartTwo();
		existPlayer = true;
	}

	//Keeps dayEvent current; saved so it lasts across scene loads
	public virtual void LoadEvent () {
		if (dayEvent == null && PlayerPrefs.HasKey("dayEvent")) {
			string[] saved = PlayerPrefs.GetString("dayEvent").Split('|');
			dayEvent = new DayEvent(new DateTime(long.Parse(saved[0])), new DateTime(long.Parse(saved[1])), int.Parse(saved[2]), int.Parse(saved[3]));
		}
		// A new event is made when none exists or the saved nextEvent time has come.
		if (dayEvent == null || DateTime.Now >= dayEvent.nextEvent) {
			int eventInterval = 20;
			int eventTime = 10;
			// The two random ints are 1 to 10 and 10 to 29, since Random.Range's int upper bound
			// is exclusive.
			dayEvent = new DayEvent(DateTime.Now, UnityEngine.Random.Range(1, 11), UnityEngine.Random.Range(10, 30), eventInterval, eventTime);
			PlayerPrefs.SetString("dayEvent", dayEvent.nextEvent.Ticks + "|" + dayEvent.eventEnd.Ticks + "|" + dayEvent.level + "|" + dayEvent.goal);
		}
	}

	//A rival scores, up to the event's goal
	private void RivalsScore () {
		// Index 1 to Count - 1, so the player's slot 0 never gets rival points.
		EventScoreSlot rival = eventSlots[UnityEngine.Random.Range(1, eventSlots.Count)];
		// A rival already at the goal skips this tick; no other rival scores instead.
		if (rival.getScore() < dayEvent.goal) {
			rival.increaseScore();
			SortBoard();
		}
	}

	private void SortBoard () {
		// Each slot's target row follows its place, e.g. place 2 goes to -70.
		for (int i = 0; i < eventSlots.Count; i++) eventSlots[i].setNextPosition(-BoardPlace(i) * slotGap);
	}

	//0 is first; ties keep the board's order (the player first)
	private int BoardPlace (int index) {
		int place = 0;
		for (int i = 0; i < eventSlots.Count; i++) {
			// Scores [3, 5, 3, 1, 0, 0]: slot 0 has one higher, place 1; slot 2 has one higher and
			// an earlier tie, place 2.
			if (eventSlots[i].getScore() > eventSlots[index].getScore()) place++;
			else if (i < index && eventSlots[i].getScore() == eventSlots[index].getScore()) place++;
		}
		return place;
	}

	private void EndEvent () {
		if (!eventRunning) return;
		eventRunning = false;
		matchOver = true;
		CancelInvoke("RivalsScore");
		// The place is passed 1-based, so first is 1.
		scrMenu.EnableEventOver(BoardPlace(0) + 1);
		scrSaveLoad.SaveKite(); //the prize kites
	}
}
