/*
 * Runs a rewarded-ad flow. It checks connectivity, shows prize buttons once an ad video is ready
 * and a cooldown has passed, plays the ad, then spins a prize roll that the player stops by
 * tapping, granting a kite, coins or a ticket through saveLoad. HalfUpdate, invoked once a second
 * from Start, drives the cooldown counter, launches connectivity retests and starts a roll when
 * UnityAds reports videoDone. There are two roll paths: CreateArrayToSort with Sorting and
 * ClickOnPrize, and SortRoll with StartRoll and ClickPrize; when sortKite.isClicked is set, the
 * SortKite component drives the roll instead. Static fields share button, timer and promotion
 * state across instances, and Start picks offline or online scene objects depending on whether a
 * NetworkMenu object exists.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UnityAdsManager : MonoBehaviour
{
	public UnityAdsCall UnityAds;

	public UnityAdsHelper UnityAdsHelper;

	public SaveLoad saveLoad;

	public Atributes scrAtribute;

	public GameObject buttonPrizeHome;

	public GameObject buttonPrizeGameOver;

	public GameObject noConnectionHome;

	public GameObject noConnectionGameOver;

	public mainScript mainScr;

	public MainOnline mainOnline;

	private ScrMenu scrMenu;

	private BuildGame scrBuildGame;

	public GameObject btBack;

	public GameObject handObj;

	public GameObject bkgButton;

	public Animator kiteAnim;

	public Animator coinAnim;

	public Animator bkgAnim;

	public GameObject winFx;

	public GameObject coinFx;

	public Button prizeButton;

	public GameObject prizeScreen;

	public RawImage kiteTexture;

	public Image kiteMask;

	public Text coinText;

	public GameObject kiteObj;

	public GameObject coinObj;

	public GameObject ticketObj;

	public AudioSource myAudioSource;

	public AudioClip clickPrizeSound;

	public AudioClip winPrizeSound;

	public AudioClip rollSound;

	public GameObject btPromo;

	public GameObject promoUI;

	public GameObject winPromo;

	/// <summary>
	/// Static, so once CheckPromotion sets it, later Start calls show the promo button directly
	/// without asking the server again.
	/// </summary>
	[NonSerialized]
	public static bool btPromoEnabled;

	/// <summary>
	/// Rare kite ids, taken by reference from mainScr or mainOnline in Start.
	/// </summary>
	private int[] kitesSort;

	private int[] normalKites;

	/// <summary>
	/// Slot index of the single rare kite placed by SortRoll.
	/// </summary>
	private int rareKey;

	/// <summary>
	/// Kite id per SortRoll slot; GetKite reads the slot that was last shown from here.
	/// </summary>
	public int[] keyToSave;

	/// <summary>
	/// Together with nRare this fixes the slot counts: SortRoll fills 4 + 1 = 5 slots, and
	/// CreateArrayToSort fills 4 + 1 + 2 = 7.
	/// </summary>
	private int nCommons = 4;

	private int nRare = 1;

	public int[] sortArray;

	/// <summary>
	/// Slot where StartRoll shows the coin. It is set to 999 while that slot's coin is skipped and
	/// restored from tmpCoinKey after a full pass.
	/// </summary>
	private int coinKey;

	/// <summary>
	/// Coin amounts come from Random.Range(5, 20), whose int upper bound is exclusive, so they run
	/// from 5 to 19.
	/// </summary>
	private int coinSortMin;

	private int coinSortMax;

	/// <summary>
	/// Cooldown in seconds between ad offers; HalfUpdate counts one tick per second toward it.
	/// </summary>
	private float showVideoInterval;

	[NonSerialized]
	public static bool buttonVisible;

	[NonSerialized]
	public static int countTime;

	[NonSerialized]
	public static bool timePassed;

	[NonSerialized]
	public static bool firstConnCheck;

	/// <summary>
	/// Stays false until the first focus event, so the focus event at launch does not start a
	/// second test.
	/// </summary>
	private bool canTestAgain;

	public bool haveInternet;

	private AudioClip oldAudio;

	/// <summary>
	/// True while ConnTest is in flight; it keeps tests from overlapping.
	/// </summary>
	private bool checkingNet;

	[NonSerialized]
	public static int countInterstitial;

	private SortKite sortKite;

	/// <summary>
	/// True when a NetworkMenu object exists. It selects the online or offline sources for
	/// attributes, kites and masks.
	/// </summary>
	private bool online;

	private GameObject checkOnline;

	/// <summary>
	/// Lets the promo open action run only once per instance.
	/// </summary>
	private bool sendingStatus;

	private int countLoop;

	private int tmpCoinKey;

	private int tmpTicketKey;

	private int ticketKey;

	/// <summary>
	/// Prize list built by CreateArrayToSort; Sorting and ClickOnPrize index it with actualSlot.
	/// </summary>
	private UnityScript.Lang.Array rollArray;

	private int actualSlot;

	public virtual void Start()
	{
		// Whether this object exists decides online mode for the rest of Start and for later
		// lookups.
		checkOnline = GameObject.Find("/Canvas/NetworkMenu");
		if (checkOnline != null)
		{
			online = true;
		}
		else
		{
			online = false;
		}
		sortKite = (SortKite)GetComponent("SortKite");
		if (!online)
		{
			scrAtribute = GameObject.Find("/Canvas/_MainScript").GetComponent<Atributes>();
			scrMenu = GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>();
		}
		else
		{
			scrAtribute = GameObject.Find("/Canvas/MainScript").GetComponent<Atributes>();
			scrBuildGame = GameObject.Find("/Canvas/NetworkMenu").GetComponent<BuildGame>();
		}
		showVideoInterval = 120f;
		// The static flag means only the first Start in the app's lifetime tests connectivity
		// here; after that, HalfUpdate and focus events handle retests.
		if (!firstConnCheck)
		{
			StartCoroutine_Auto(ConnTest());
		}
		if (buttonVisible)
		{
			ShowButton();
		}
		coinText.text = string.Empty;
		coinSortMin = 5;
		coinSortMax = 20;
		if (!online)
		{
			normalKites = mainScr.normalKites;
			kitesSort = mainScr.bonusKites;
		}
		else
		{
			normalKites = mainOnline.normalKites;
			kitesSort = mainOnline.bonusKites;
		}
		// Both arrays hold one entry per SortRoll slot, which is 5 with the current counts.
		sortArray = new int[nCommons + nRare];
		keyToSave = new int[nCommons + nRare];
		// HalfUpdate is the once-per-second tick for the cooldown and for ad completion.
		InvokeRepeating("HalfUpdate", 1f, 1f);
		btBack.SetActive(value: false);
		// The server query runs only if gotPromotion is zero and the promo is not already enabled;
		// an already enabled promo just shows its button.
		if (PlayerPrefs.GetInt("gotPromotion") == 0 && !btPromoEnabled)
		{
			StartCoroutine_Auto(CheckPromotion());
		}
		else if (btPromoEnabled)
		{
			btPromo.SetActive(value: true);
		}
	}

	/// <summary>
	/// Posts the device id and a game id to the stats endpoint; the response is not read.
	/// </summary>
	public virtual IEnumerator CheckGameInstall()
	{
		WWWForm form = new WWWForm();
		form.AddField("idDevice", SystemInfo.deviceUniqueIdentifier);
		form.AddField("idGame", "1");
		string url = "http://www.games-portal.example/projects/general/interGamesStats.php";
		WWW post = new WWW(url, form);
		yield return post;
	}

	/// <summary>
	/// askPromotion works as a state: 0 asks the server, 1 reports stats and shows the promo
	/// button, and 3 (set by DisablePromo) does neither.
	/// </summary>
	public virtual IEnumerator CheckPromotion()
	{
		if (!PlayerPrefs.HasKey("askPromotion"))
		{
			PlayerPrefs.SetInt("askPromotion", 0);
		}
		if (PlayerPrefs.GetInt("askPromotion") == 0)
		{
			string url = "http://www.games-portal.example/projects/general/startPromo";
			WWW w = new WWW(url);
			yield return w;
			string startPromo = w.text;
			// Only an exact response of "1" moves the state to 1; any other text leaves it at 0,
			// so the server is asked again on a later run.
			if (startPromo == "1")
			{
				PlayerPrefs.SetInt("askPromotion", 1);
				StartCoroutine_Auto(CheckGameInstall());
			}
		}
		else if (PlayerPrefs.GetInt("askPromotion") == 1)
		{
			StartCoroutine_Auto(CheckGameInstall());
		}
		// Checked after the branches, so a state that was just moved to 1 also shows the button in
		// this same run.
		if (PlayerPrefs.GetInt("askPromotion") == 1)
		{
			btPromoEnabled = true;
			btPromo.SetActive(value: true);
		}
	}

	/// <summary>
	/// Starts the stats post without waiting for it, then opens an external page after one second.
	/// </summary>
	public virtual IEnumerator SendPromoStatus()
	{
		WWWForm form = new WWWForm();
		form.AddField("idDevice", SystemInfo.deviceUniqueIdentifier);
		form.AddField("idGame", "1");
		string url = "http://www.games-portal.example/projects/general/interGamesStats.php";
		WWW w = new WWW(url, form);
		yield return new WaitForSeconds(1f);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.WelnoTra.DeadChristmas");
	}

	public virtual void OpenDeadChristmas()
	{
		// sendingStatus makes a repeated tap do nothing.
		if (!sendingStatus)
		{
			promoUI.SetActive(value: false);
			btPromo.SetActive(value: false);
			sendingStatus = true;
			StartCoroutine_Auto(SendPromoStatus());
		}
	}

	public virtual void ShowPromoWindow()
	{
		promoUI.SetActive(value: true);
		btPromo.SetActive(value: false);
	}

	/// <summary>
	/// State 3 keeps CheckPromotion from showing the button on later starts.
	/// </summary>
	public virtual void DisablePromo()
	{
		PlayerPrefs.SetInt("askPromotion", 3);
		btPromoEnabled = false;
		promoUI.SetActive(value: false);
	}

	/// <summary>
	/// Only hides the window; btPromoEnabled stays true, so the next Start shows the button again.
	/// </summary>
	public virtual void ShowPromoLater()
	{
		promoUI.SetActive(value: false);
	}

	public virtual void ClosePromoWindow()
	{
		winPromo.SetActive(value: false);
	}

	public virtual void ShowButton()
	{
		buttonPrizeHome.SetActive(value: true);
		buttonPrizeGameOver.SetActive(value: true);
		buttonVisible = true;
	}

	/// <summary>
	/// Acts only after the cooldown and when no test is running. The prize buttons hide in both
	/// modes, but the no-connection notices appear only offline.
	/// </summary>
	public virtual void ShowConnectionMsg()
	{
		if (!checkingNet && timePassed)
		{
			buttonPrizeHome.SetActive(value: false);
			buttonPrizeGameOver.SetActive(value: false);
			if (!online)
			{
				noConnectionHome.SetActive(value: true);
				noConnectionGameOver.SetActive(value: true);
			}
		}
	}

	/// <summary>
	/// Saves the coins at once; the 2 second wait only delays hiding the coin effect.
	/// </summary>
	public virtual IEnumerator GiveMoney(int v)
	{
		saveLoad.SavePlayerMoney(v);
		yield return new WaitForSeconds(2f);
		coinFx.SetActive(value: false);
	}

	/// <summary>
	/// Counts any downloaded bytes from a public site as being online, and always ends by calling
	/// ConnectAds, whatever the result.
	/// </summary>
	public virtual IEnumerator ConnTest()
	{
		checkingNet = true;
		// Reset first, so a test that downloads nothing reports offline.
		haveInternet = false;
		string url = "http://www.google.com";
		WWW w = new WWW(url);
		yield return w;
		if (w.isDone && w.bytesDownloaded > 0)
		{
			haveInternet = true;
		}
		if (w.isDone && w.bytesDownloaded == 0)
		{
			haveInternet = false;
		}
		checkingNet = false;
		ConnectAds();
	}

	public virtual void ConnectAds()
	{
		if (haveInternet)
		{
			UnityAdsHelper.TryConnect();
			if (noConnectionHome.activeInHierarchy && !online)
			{
				noConnectionHome.SetActive(value: false);
			}
			// If the ad is still not ready on a retest, countTime jumps to 60 of 120 and
			// timePassed clears, so HalfUpdate retries after about 60 more seconds.
			if (UnityAdsHelper.videoReady && !buttonVisible)
			{
				ShowButton();
			}
			else if (!UnityAdsHelper.videoReady && firstConnCheck)
			{
				countTime = (int)(showVideoInterval / 2f);
				timePassed = false;
			}
		}
		else
		{
			ShowConnectionMsg();
		}
		// Set last, so the very first call never takes the shortened-retry branch.
		firstConnCheck = true;
	}

	public virtual void OnApplicationFocus(bool focusStatus)
	{
		// The first focus event only arms canTestAgain. Later regains of focus retest when the
		// cooldown has passed, no button is shown and no test is running.
		if (focusStatus == true && canTestAgain)
		{
			if (!checkingNet && !buttonVisible && timePassed)
			{
				StartCoroutine_Auto(ConnTest());
			}
		}
		else
		{
			canTestAgain = true;
		}
	}

	/// <summary>
	/// Runs every second in this order: cooldown check, ad completion, then either count one second
	/// or, once the cooldown has passed, start a retest.
	/// </summary>
	public virtual void HalfUpdate()
	{
		// Example: after 120 ticks countTime reaches 120, timePassed turns true and the counter
		// goes back to 0.
		if (countTime >= (int)showVideoInterval)
		{
			timePassed = true;
			countTime = 0;
		}
		if (UnityAds.videoDone)
		{
			// Cleared before the roll starts, so one finished ad starts exactly one roll.
			UnityAds.videoDone = false;
			if (sortKite.isClicked)
			{
				sortKite.SortRoll();
			}
			else
			{
				CreateArrayToSort();
			}
		}
		// While the cooldown runs, return early. Once it has passed, a retest starts on every tick
		// in which no test is running, until a button shows.
		if (!timePassed)
		{
			countTime++;
			return;
		}
		if (!checkingNet && !buttonVisible)
		{
			StartCoroutine_Auto(ConnTest());
		}
	}

	/// <summary>
	/// Saves the playing clip in oldAudio for CloseWindow to restore, puts the prize screen back
	/// into its unrevealed state, then shows the ad.
	/// </summary>
	public virtual void CallVideo()
	{
		print("callVideo");
		if (online)
		{
			// In online mode, flags the network manager that an ad is showing.
			GameObject.Find("/Canvas/NetworkMenu").GetComponent<NetworkManager>().showingAd = true;
		}
		oldAudio = myAudioSource.clip;
		myAudioSource.Stop();
		myAudioSource.clip = null;
		kiteObj.SetActive(value: false);
		coinObj.SetActive(value: false);
		ticketObj.SetActive(value: false);
		prizeButton.interactable = false;
		winFx.SetActive(value: false);
		kiteAnim.Play("DoNothing");
		bkgAnim.Play("bkgPrizeBack");
		coinAnim.Play("prizeCoinBack");
		coinText.text = string.Empty;
		bkgButton.SetActive(value: true);
		handObj.SetActive(value: true);
		btBack.SetActive(value: false);
		UnityAds.ShowVideo();
	}

	/// <summary>
	/// Fills 5 slots with exactly one rare kite. Each slot before the rare one has a 1 in 3 chance
	/// of being rare (Range(0,3) == 1), and the last slot is forced rare if none was chosen. Common
	/// kites are drawn from pool index 1 upward and removed after use, so they do not repeat.
	/// </summary>
	public virtual void SortRoll()
	{
		int raresPicked = 0;
		UnityScript.Lang.Array commonPool = new UnityScript.Lang.Array();
		commonPool = (UnityScript.Lang.Array)normalKites;
		UnityScript.Lang.Array rarePool = new UnityScript.Lang.Array();
		rarePool = (UnityScript.Lang.Array)kitesSort;
		int slotCount = nCommons + nRare;
		int pick = 0;
		int key = 0;
		for (int i = 0; i < slotCount; i++)
		{
			if (raresPicked >= nRare)
			{
				pick = UnityEngine.Random.Range(1, commonPool.length);
				key = (int)commonPool[pick];
				keyToSave[i] = key;
				sortArray[i] = key;
				commonPool.RemoveAt(pick);
				continue;
			}
			pick = UnityEngine.Random.Range(0, 3);
			if (pick == 1)
			{
				pick = UnityEngine.Random.Range(0, rarePool.length);
				key = (int)rarePool[pick];
				keyToSave[i] = key;
				rareKey = i;
				int rareKite = key;
				sortArray[i] = rareKite;
				rarePool.RemoveAt(pick);
				raresPicked++;
				continue;
			}
			if (i < slotCount - 1)
			{
				pick = UnityEngine.Random.Range(1, commonPool.length);
				key = (int)commonPool[pick];
				keyToSave[i] = key;
				sortArray[i] = key;
				commonPool.RemoveAt(pick);
				continue;
			}
			pick = UnityEngine.Random.Range(0, rarePool.length);
			key = (int)rarePool[pick];
			keyToSave[i] = key;
			rareKey = i;
			sortArray[i] = key;
			rarePool.RemoveAt(pick);
		}
		// The coin and ticket slots are drawn apart from the kites, and the loop redraws until the
		// two differ.
		coinKey = UnityEngine.Random.Range(0, slotCount);
		int ticketSlot = coinKey;
		while (ticketSlot == coinKey)
		{
			ticketSlot = UnityEngine.Random.Range(0, slotCount);
		}
		ticketKey = ticketSlot;
		bkgAnim.Play("bkgPrizeInverse");
		// StartRoll then steps the display every 0.2 seconds until ClickPrize cancels it.
		InvokeRepeating("StartRoll", 0.2f, 0.2f);
		prizeScreen.SetActive(value: true);
		prizeButton.interactable = true;
	}

	/// <summary>
	/// Steps the display like StartRoll, but it has only a coin slot and no ticket slot.
	/// </summary>
	public virtual void StartRoll_Backup()
	{
		if (countLoop != coinKey)
		{
			int kiteIndex = sortArray[countLoop];
			Kite kite = scrAtribute.kiteArray[kiteIndex] as Kite;
			Texture2D pattern = (!online) ? mainScr.allKitePatterns[kite.textureIndex] : mainOnline.allKitePatterns[kite.textureIndex];
			kiteTexture.texture = pattern;
			kiteObj.SetActive(value: true);
			coinObj.SetActive(value: false);
			ticketObj.SetActive(value: false);
			countLoop++;
			if (countLoop == sortArray.Length)
			{
				countLoop = 0;
				coinKey = tmpCoinKey;
			}
		}
		else
		{
			tmpCoinKey = coinKey;
			coinKey = 999;
			kiteObj.SetActive(value: false);
			coinObj.SetActive(value: true);
		}
		myAudioSource.PlayOneShot(rollSound);
	}

	/// <summary>
	/// On the coin or ticket slot it shows that prize without advancing countLoop and sets the key
	/// to 999, so the next tick shows the kite in the same slot. Example: with coinKey 2, the coin
	/// shows, then the kite of slot 2 on the next tick.
	/// </summary>
	public virtual void StartRoll()
	{
		int slot = countLoop;
		if (slot == coinKey)
		{
			tmpCoinKey = coinKey;
			coinKey = 999;
			coinObj.SetActive(value: true);
			kiteObj.SetActive(value: false);
			ticketObj.SetActive(value: false);
		}
		else if (slot == ticketKey)
		{
			tmpTicketKey = ticketKey;
			ticketKey = 999;
			ticketObj.SetActive(value: true);
			kiteObj.SetActive(value: false);
			coinObj.SetActive(value: false);
		}
		else
		{
			int kiteIndex = sortArray[countLoop];
			Kite kite = scrAtribute.kiteArray[kiteIndex] as Kite;
			Texture2D pattern = (!online) ? mainScr.allKitePatterns[kite.textureIndex] : mainOnline.allKitePatterns[kite.textureIndex];
			kiteTexture.texture = pattern;
			kiteObj.SetActive(value: true);
			coinObj.SetActive(value: false);
			ticketObj.SetActive(value: false);
			countLoop++;
			// At the end of a pass, countLoop wraps to 0 and both saved keys are restored.
			if (countLoop == sortArray.Length)
			{
				countLoop = 0;
				coinKey = tmpCoinKey;
				ticketKey = tmpTicketKey;
			}
		}
		myAudioSource.PlayOneShot(rollSound);
	}

	public virtual void ClickPrize()
	{
		// winFx turns on at the end of a claim, so further clicks do nothing until CallVideo turns
		// it off.
		if (!winFx.activeInHierarchy)
		{
			myAudioSource.PlayOneShot(clickPrizeSound);
			myAudioSource.PlayOneShot(winPrizeSound);
			btBack.SetActive(value: true);
			if (sortKite.isClicked)
			{
				sortKite.StopRoll();
			}
			else
			{
				CancelInvoke("StartRoll");
			}
			// The prize is whichever object the roll was showing when the click came.
			if (kiteObj.activeInHierarchy)
			{
				bkgAnim.Play("bkgPrize");
				if (sortKite.isClicked)
				{
					sortKite.GetKite();
				}
				else
				{
					GetKite();
				}
			}
			else if (coinObj.activeInHierarchy)
			{
				bkgAnim.Play("bkgPrize");
				if (sortKite.isClicked)
				{
					sortKite.isClicked = false;
				}
				coinAnim.Play("prizeCoin");
				coinFx.SetActive(value: true);
				int randomInt = UnityEngine.Random.Range(coinSortMin, coinSortMax);
				coinText.text = "x" + randomInt;
				StartCoroutine_Auto(GiveMoney(randomInt));
				bkgButton.SetActive(value: false);
			}
			else
			{
				bkgAnim.Play("bkgPrize");
				sortKite.isClicked = false;
				saveLoad.SaveTickets(1);
			}
			winFx.SetActive(value: true);
			handObj.SetActive(value: false);
		}
	}

	/// <summary>
	/// countLoop is advanced right after a kite is shown, so the shown slot is countLoop - 1. With
	/// 5 slots, countLoop 3 gives slot 2, and countLoop 0 wraps to slot 4.
	/// </summary>
	public virtual void GetKite()
	{
		int slot = 0;
		if (countLoop == 0)
		{
			slot = sortArray.Length - 1;
		}
		else
		{
			slot = countLoop - 1;
		}
		saveLoad.GetKite(keyToSave[slot], false);
		saveLoad.SaveKite();
		saveLoad.NewLoadKite();
	}

	/// <summary>
	/// Resets the background image scale to 0.9, hides the prize buttons, restarts the 120 second
	/// cooldown from zero, then restores the clip that CallVideo saved.
	/// </summary>
	public virtual void CloseWindow()
	{
		Image image = bkgAnim.GetComponent<Image>();
		Transform component = image.GetComponent<Transform>();
		Vector3 localScale = new Vector3(0.9f, 0.9f, 0.9f);
		component.localScale = localScale;
		buttonPrizeHome.SetActive(value: false);
		buttonPrizeGameOver.SetActive(value: false);
		buttonVisible = false;
		countTime = 0;
		timePassed = false;
		myAudioSource.clip = oldAudio;
		myAudioSource.Play();
		prizeScreen.SetActive(value: false);
	}

	/// <summary>
	/// Builds 7 prizes: one ticket, one coin prize of 5 to 19 and five kites. Coin and ticket go
	/// into distinct random slots. Each kite is rare with 1 in 2 odds (Range(1,3) gives 1 or 2) and
	/// may repeat.
	/// </summary>
	public virtual void CreateArrayToSort()
	{
		print("creating array...");
		rollArray = new UnityScript.Lang.Array();
		int slotCount = nCommons + nRare + 2;
		int coinSlot = UnityEngine.Random.Range(0, slotCount);
		int ticketSlot = coinSlot;
		while (ticketSlot == coinSlot)
		{
			ticketSlot = UnityEngine.Random.Range(0, slotCount);
		}
		for (int slot = 0; slot < slotCount; slot++)
		{
			int current = slot;
			if (current == ticketSlot)
			{
				rollArray.Add(new Prize("Ticket", 1));
				continue;
			}
			if (current == coinSlot)
			{
				int randomInt = UnityEngine.Random.Range(coinSortMin, coinSortMax);
				rollArray.Add(new Prize("Coin", randomInt));
				continue;
			}
			int kiteValue = 0;
			int rareRoll = 0;
			if (nRare >= 1)
			{
				rareRoll = UnityEngine.Random.Range(1, 3);
			}
			if (rareRoll == 1)
			{
				int rareIndex = UnityEngine.Random.Range(0, kitesSort.Length);
				kiteValue = kitesSort[rareIndex];
			}
			else
			{
				int commonIndex = UnityEngine.Random.Range(0, normalKites.Length);
				kiteValue = normalKites[commonIndex];
			}
			rollArray.Add(new Prize("Kite", kiteValue));
		}
		// Sorting then advances the display every 0.2 seconds until ClickOnPrize cancels it.
		InvokeRepeating("Sorting", 0.2f, 0.2f);
		prizeScreen.SetActive(value: true);
		prizeButton.interactable = true;
	}

	public virtual void Sorting()
	{
		// actualSlot advances before the display and wraps at 7, so it names the prize that is on
		// screen; ClickOnPrize depends on this.
		actualSlot++;
		if (actualSlot == rollArray.length)
		{
			actualSlot = 0;
		}
		Prize prize = rollArray[actualSlot] as Prize;
		string type = prize.type;
		if (type == "Ticket")
		{
			kiteObj.SetActive(value: false);
			coinObj.SetActive(value: false);
			ticketObj.SetActive(value: true);
		}
		else if (type == "Coin")
		{
			kiteObj.SetActive(value: false);
			ticketObj.SetActive(value: false);
			coinObj.SetActive(value: true);
		}
		else
		{
			coinObj.SetActive(value: false);
			ticketObj.SetActive(value: false);
			int value = prize.value;
			Kite kite = scrAtribute.kiteArray[value] as Kite;
			Texture2D pattern = (!online) ? mainScr.allKitePatterns[kite.textureIndex] : mainOnline.allKitePatterns[kite.textureIndex];
			kiteTexture.texture = pattern;
			int modelIndex = kite.modelIndex;
			// The mask sprite comes from the offline menu or the online build script, chosen by
			// model index.
			kiteMask.sprite = ((!online) ? scrMenu.buttonMask[modelIndex] : scrBuildGame.buttonMask[modelIndex]);
			int model = modelIndex;
			// Model indexes 0 to 5 each get their own uvRect framing; any other index keeps the
			// previous one.
			if (model == 0)
			{
				kiteTexture.uvRect = new Rect(-0.11f, -0.11f, 1.2f, 1.2f);
			}
			else if (model == 1)
			{
				kiteTexture.uvRect = new Rect(-0.11f, -0.16f, 1.2f, 1.2f);
			}
			else if (model == 2)
			{
				kiteTexture.uvRect = new Rect(-0.51f, -0.98f, 2f, 2f);
			}
			else if (model == 3)
			{
				kiteTexture.uvRect = new Rect(-0.09f, -0.25f, 1.2f, 1.2f);
			}
			else if (model == 4)
			{
				kiteTexture.uvRect = new Rect(-0.06f, -0.12f, 1.1f, 1.1f);
			}
			else if (model == 5)
			{
				kiteTexture.uvRect = new Rect(-0.1f, -0.12f, 1.2f, 1.2f);
			}
			kiteObj.SetActive(value: true);
		}
		myAudioSource.PlayOneShot(rollSound);
	}

	public virtual void ClickOnPrize()
	{
		// When SortKite is running the roll, ClickPrize handles the click instead.
		if (sortKite.isClicked) { ClickPrize(); return; }
		// Same single-claim guard as ClickPrize. The prize data comes from rollArray at
		// actualSlot, while the kind of prize is read from which object is visible.
		if (!winFx.activeInHierarchy)
		{
			Prize prize = rollArray[actualSlot] as Prize;
			myAudioSource.PlayOneShot(clickPrizeSound);
			myAudioSource.PlayOneShot(winPrizeSound);
			btBack.SetActive(value: true);
			if (sortKite.isClicked)
			{
				sortKite.StopRoll();
			}
			else
			{
				CancelInvoke("Sorting");
			}
			if (kiteObj.activeInHierarchy)
			{
				bkgAnim.Play("bkgPrize");
				if (sortKite.isClicked)
				{
					sortKite.GetKite();
				}
				else
				{
					getKite(prize.value);
				}
			}
			else if (coinObj.activeInHierarchy)
			{
				bkgAnim.Play("bkgPrize");
				if (sortKite.isClicked)
				{
					sortKite.isClicked = false;
				}
				bkgAnim.Play("bkgPrize");
				sortKite.isClicked = false;
				coinAnim.Play("prizeCoin");
				coinFx.SetActive(value: true);
				// The coin amount was fixed when the array was built.
				coinText.text = "x" + prize.value;
				StartCoroutine_Auto(GiveMoney(prize.value));
			}
			else
			{
				bkgAnim.Play("bkgPrize");
				// Grants as many tickets as the prize value, which is 1 as built.
				saveLoad.SaveTickets(prize.value);
			}
			winFx.SetActive(value: true);
			handObj.SetActive(value: false);
		}
	}

	/// <summary>
	/// Grants a kite by id, unlike GetKite, which works out the slot from countLoop.
	/// </summary>
	public virtual void getKite(int index)
	{
		saveLoad.GetKite(index, false);
		saveLoad.SaveKite();
		saveLoad.NewLoadKite();
	}
}
