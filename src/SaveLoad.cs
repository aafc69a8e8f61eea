/*
 * Stores player progress in Unity PlayerPrefs as delimited strings and pushes it into scene UI
 * objects found by hierarchy path. Level records ("unlocked,bestTime,bestScore" joined by "|"),
 * best times ("index/mm:ss:mmm" joined by "£"), best scores (joined by "&"), kite slots ("True-3"
 * joined by "/") and options ("name£true") each live under one key, while money and tickets are
 * plain ints. Awake picks UI references by whether the active scene is "Game" or the network menu,
 * and only the Game branch sets numberOfLevels, so every loop bounded by it depends on Awake
 * running first. ActualizeRanking posts level records to a remote ranking service, caches the two
 * returned lists, and FillRankingList turns one of them into UI rows.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SaveLoad : MonoBehaviour {
	/// <summary>
	/// Assigned only in the Game-scene branch of Awake; LoadLastLevel, LoadLastKite, the Game
	/// branch of NewLoadKite and both ranking methods dereference it.
	/// </summary>
	private ScrMenu scrMenu ;
	private mainScript scrMain ;
	private Atributes scrAtributes ;
	/// <summary>
	/// Medal thresholds are split on ":" and only the first two parts are read as minutes and
	/// seconds, so "01:30" means 1'30''.
	/// </summary>
	public string timeGold ;
	public string timeSilver ;
	public string timeBronze ;
	public GameObject kiteLoader ;
	public GameObject linePrefab ;
	public UnityEngine.UI.Text txtError ;
	private UnityEngine.UI.InputField playerName ;
	private System.String optionsValue ;
	/// <summary>
	/// Holds kiteSlot objects in the same order as the attribute script's kite list; NewLoadKite
	/// forces slot 0 to be owned with quantity 999.
	/// </summary>
	public UnityScript.Lang.Array kiteInventory ;
	/// <summary>
	/// Set to 10 only in the Game scene; in the network menu it stays 0, so every loop bounded by
	/// it runs zero times there.
	/// </summary>
	private int numberOfLevels ;
	public System.String tipOnline = System.String.Empty ;
	[System.NonSerialized]
	public static System.Boolean tipOnlineLoaded ;
	private int initialMoney ;
	public UnityEngine.UI.Text txtMoney ;
	private UnityEngine.UI.Image kitesRect ;
	private UnityEngine.UI.Image ticketsRect ;
	private UnityEngine.UI.Image moneyRect ;
	public Sprite img_ButtonlockedLevel;
	/// <summary>
	/// LevelData objects in level order, rebuilt by LoadLevel and serialized by SaveLevel and
	/// ActualizeRanking.
	/// </summary>
	public UnityScript.Lang.Array levelArray ;
	/// <summary>
	/// Incremented by newLevelData for each unlocked record; nothing in this class resets it, so
	/// each LoadLevel call adds to the previous count.
	/// </summary>
	public int unlockedLevelCount ;
	/// <summary>
	/// Sum of stored kite quantities, leaving out the 999 starter slot; GetKite and LoseKite keep
	/// it in step.
	/// </summary>
	public int totalKites ;
	/// <summary>
	/// Raw "&lt;br&gt;"-separated ranking rows cached from the last ActualizeRanking response, read
	/// by FillRankingList.
	/// </summary>
	private System.String rankingTime ;
	private System.String rankingSurvivor ;

	public kiteSlot newKiteSlot(bool hasKite, int quant){
		kiteSlot k = new kiteSlot();
		k.hasKite = hasKite ;
		k.quant = quant ;
		return k;
	}

	/// <summary>
	/// Parses one "unlocked,bestTime,bestScore" record; for example "True,0000000,120" gives
	/// unlocked true, bestTime "0000000" and bestScore 120, and raises unlockedLevelCount. Only the
	/// exact text "True" unlocks. A record with fewer than three fields or a non-numeric score
	/// throws.
	/// </summary>
	public LevelData newLevelData(System.String data)
	{
		String[] info = data.Split(new string[]{","}, System.StringSplitOptions.None);
		bool unlocked;
		if(info[0] == "True"){
			unlocked = true;
			unlockedLevelCount ++;
		}
		else
			unlocked = false;
		// The best time is kept as text and never parsed here.
		String bestTime = info[1];
		int bestScore = int.Parse(info[2]);

		LevelData newLvl = new LevelData();
		newLvl.unlocked = unlocked;
		newLvl.bestTime = bestTime;
		newLvl.bestScore = bestScore;
		// Every level gets the same fixed price of 150.
		newLvl.price = 150;
		return newLvl;
	}

	/// <summary>
	/// bool formats as "True"/"False", which matches the exact "True" test in newLevelData when the
	/// string is read back.
	/// </summary>
	public void SaveLevel()
	{
		string allLevelSaved = null ;
		foreach (LevelData data in levelArray) {
			allLevelSaved += String.Concat(data.unlocked, ",", data.bestTime, ",", data.bestScore, "|");	
		}
		// Drops the trailing "|" so that splitting on "|" in LoadLevel yields one entry per level
		// and no empty entry, which int.Parse would reject.
		allLevelSaved = allLevelSaved.Remove(allLevelSaved.Length - 1);
		PlayerPrefs.SetString("LevelData", allLevelSaved);
	}

	public void LoadLevel()
	{
		bool unlocked = true;
		UnityEngine.UI.Image lockImage;
		LevelData newLevel;
		int i;
		levelArray = new UnityScript.Lang.Array();
		// With a save, one LevelData is rebuilt per stored record, in stored order.
		if(PlayerPrefs.HasKey("LevelData")){
			String[] savedLevel = PlayerPrefs.GetString("LevelData").Split(new string[]{"|"}, System.StringSplitOptions.None);
			foreach(String levelEntry in savedLevel){
				newLevel = newLevelData(levelEntry);
				levelArray.Add(newLevel);
				// Level buttons are named from 1, so after adding the nth level the button named n
				// is the matching one.
				LevelData level = levelArray [levelArray.length - 1] as LevelData;
				// unlocked is the constant true, so only unlocked levels have their lock image
				// hidden.
				if(level.unlocked == unlocked){
					lockImage = GameObject.Find("Canvas/MainMenu/newLevelSelect/ScrollMap/LevelButtons/"+levelArray.length+"/lockImage").transform.GetComponent<UnityEngine.UI.Image>();
					lockImage.enabled = false;
				}
			}
		}
		else{
			// With no save, numberOfLevels locked default records are created, each parsed through
			// newLevelData with a best score of 0.
			for(i=0 ; i< numberOfLevels ; i++){
					newLevel = newLevelData("False,0000000,00");
					levelArray.Add(newLevel);
					lockImage = GameObject.Find("Canvas/MainMenu/newLevelSelect/ScrollMap/LevelButtons/"+levelArray.length+"/lockImage").transform.GetComponent<UnityEngine.UI.Image>();
					lockImage.enabled = false;
			}
		}
		// Pads a shorter save up to numberOfLevels; for example, 7 stored records and 10 levels
		// append 3 locked defaults. Their lock images are left as they are.
		if(numberOfLevels > levelArray.length){
			for(i = levelArray.length ; i < numberOfLevels ; i ++){
					newLevel = newLevelData("False,0000000,00");
					levelArray.Add(newLevel);
			}
		}
	}

	public void Awake(){
		GameObject kiteSelect;
		
		// Fetched in both scenes because LoadLastKite and NewLoadKite read kite data from it.
		scrAtributes = transform.GetComponent("Atributes") as Atributes;
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Game"){//load game
			scrMenu = transform.GetComponent("ScrMenu") as ScrMenu;
			scrMain = transform.GetComponent("mainScript") as mainScript;
			playerName = GameObject.Find("/Canvas/Options/InputName").GetComponent("InputField") as UnityEngine.UI.InputField;
			kiteSelect = GameObject.Find("/Canvas/MainMenu/KiteSelect");
			txtMoney = GameObject.Find("myMoney/money").GetComponent("Text") as UnityEngine.UI.Text;
			kitesRect = GameObject.Find("totalKitesIcon").GetComponent("Image")as UnityEngine.UI.Image;//grab the variable to change the poisition of the kite Status
			ticketsRect = GameObject.Find("totalTicketsIcon").GetComponent("Image")as UnityEngine.UI.Image;
			moneyRect = GameObject.Find("myMoney").GetComponent("Image")as UnityEngine.UI.Image;
			numberOfLevels = 10;
			// GameObject.Find only returns active objects, so the kite panel is looked up before
			// it is hidden.
			kiteSelect.SetActive(false);
			// Must follow the numberOfLevels assignment, because LoadLevel pads and builds up to
			// that count.
			LoadLevel();
		}
		else{//load networkmenu
			// transform.Find on the parent also reaches a KiteSelect child that is inactive.
			kiteSelect= GameObject.Find("/Canvas/NetworkMenu").transform.Find("KiteSelect").gameObject;
        	txtMoney = kiteSelect.transform.Find("myMoney/money").GetComponent("Text") as UnityEngine.UI.Text;
			moneyRect = kiteSelect.transform.Find("myMoney").GetComponent("Image")as UnityEngine.UI.Image;
			kitesRect = kiteSelect.transform.Find("totalKitesIcon").GetComponent("Image")as UnityEngine.UI.Image;//grab the variable to change the poisition of the kite Status
			ticketsRect = kiteSelect.transform.Find("totalTicketsIcon").GetComponent("Image")as UnityEngine.UI.Image;
		}
	}
	/// <summary>
	/// Unity runs Start after Awake, so scrMenu and playerName are already set when LoadLastLevel
	/// and LoadOptionsValues use them.
	/// </summary>
	public void Start(){
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Game"){//load game
			LoadLastLevel();
			LoadOptionsValues();	
			StartCoroutine(CheckAnimaMsg());
		}
	}
	/// <summary>
	/// Runs as a coroutine: the yield waits for the request to finish before the response text is
	/// stored and the static flag is set.
	/// </summary>
	public IEnumerator CheckAnimaMsg(){
		if(!tipOnlineLoaded){
			string url = "http://www.kitegame.example/projects/realkite/tip/tip";
			WWW www = new WWW(url);
			yield return www;
			tipOnline = www.text;
			tipOnlineLoaded = true;
		}
	}

	public void Update () {
		// Pressing the "c" key erases every PlayerPrefs key and then writes showTutorial back as
		// 0.
		if(Input.GetKeyDown("c")){
			PlayerPrefs.DeleteAll();	
			PlayerPrefs.SetInt("showTutorial",0);
		}
	}


	/// <summary>
	/// The time arrives as "min:sec:ms" and replaces the stored time for the level in "lastLevel"
	/// only when it is faster. The stored list is then rewritten to exactly numberOfLevels entries.
	/// </summary>
	public void SaveBestTime(String time) {//save best times on locale
		int l = 0 ;
		String bestTimesList = String.Empty;
		int lastLevel = PlayerPrefs.GetInt("lastLevel");
		if(PlayerPrefs.HasKey("bestTimes")){
			bestTimesList = PlayerPrefs.GetString("bestTimes");
			String[] bestTimesArray = bestTimesList.Split(new string[]{"£"}, System.StringSplitOptions.None);
			// If lastLevel has no stored entry yet, the comparison is skipped and the rebuild loop
			// below writes the new time into that slot.
			if(lastLevel < bestTimesArray.Length){
				String [] currentTime = bestTimesArray[lastLevel].Split(new string[]{"/"}, System.StringSplitOptions.None);
				String[] llvlBestTime = currentTime[1].Split(new string[]{":"}, System.StringSplitOptions.None);
				String[] newBestTime = time.Split(new string[]{":"}, System.StringSplitOptions.None);
				int llvlBestMin = int.Parse(llvlBestTime[0]);
				int llvlBestSec = int.Parse(llvlBestTime[1]);
				int llvlBestMil = int.Parse(llvlBestTime[2]);
				int nBestMin = int.Parse(newBestTime[0]);
				int nBestSec = int.Parse(newBestTime[1]);
				int nBestMil = int.Parse(newBestTime[2]);

				// Compares minutes, then seconds, then milliseconds; a stored 00:00 means no time
				// yet and is always replaced. Example: stored "01:20:500" and new "01:19:900" have
				// equal minutes and 19 < 20, so the new time wins.
				if(nBestMin < llvlBestMin || (nBestMin == llvlBestMin && nBestSec < llvlBestSec) || (nBestMin == llvlBestMin && nBestSec == llvlBestSec && nBestMil < llvlBestMil) || (llvlBestMin ==0 && llvlBestSec ==0)){
					currentTime[1] = time;
				}
				bestTimesArray[lastLevel] = String.Concat(currentTime[0],"/",currentTime[1]);
			}
			
			bestTimesList = String.Empty ;
			// Keeps the stored entries, fills missing slots with "l/00:00:000" (or the new time
			// for lastLevel), and drops any entries past numberOfLevels.
			for(l = 0 ; l < numberOfLevels ; l++){
				if(l > 0) bestTimesList = String.Concat(bestTimesList, "£");
				if(l < bestTimesArray.Length)
					bestTimesList = String.Concat(bestTimesList,bestTimesArray[l]);
				else if(l == lastLevel)
					bestTimesList = String.Concat(bestTimesList,l,"/",time);
				else
					bestTimesList = String.Concat(bestTimesList,l,"/00:00:000");
			}
			PlayerPrefs.SetString("bestTimes",bestTimesList);
		}
		else{
			// First save: every level gets a zero time except lastLevel, which gets the given
			// time.
			for(l = 0 ; l < numberOfLevels ; l++){
				if(l > 0) bestTimesList = String.Concat(bestTimesList, "£");
					if(l == lastLevel)
						bestTimesList = String.Concat(bestTimesList,l,"/",time);
					else
						bestTimesList  = String.Concat(bestTimesList,l,"/00:00:000");
			}
			PlayerPrefs.SetString("bestTimes",bestTimesList);
		}
	}

	/// <summary>
	/// Writes the same gold, silver and bronze thresholds into every level button as m'ss''; for
	/// example "02:15" shows as 02'15''.
	/// </summary>
	public void FillTrophyText(){
		UnityEngine.UI.Text t; 
		UnityEngine.UI.Text s; 
		UnityEngine.UI.Text b; 
		String[] gold = null ;
		String[] silver = null ;
		String[] bronze = null ;
		for(int l = 0 ; l < numberOfLevels ; l++){//help finding the objs
			gold = timeGold.Split(new string[]{":"}, System.StringSplitOptions.None);
			t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(l+1)+"/GUI/Gold/Text").GetComponent("Text") as UnityEngine.UI.Text;
			t.text = gold[0]+"'"+gold[1]+"''";
			silver = timeSilver.Split(new string[]{":"}, System.StringSplitOptions.None);
			s = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(l+1)+"/GUI/Silver/Text").GetComponent("Text") as UnityEngine.UI.Text;
			s.text = silver[0]+"'"+silver[1]+"''";
			bronze = timeBronze.Split(new string[]{":"}, System.StringSplitOptions.None);
			b = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(l+1)+"/GUI/Bronze/Text").GetComponent("Text") as UnityEngine.UI.Text;
			b.text = bronze[0]+"'"+bronze[1]+"''";
		}
	}

	/// <summary>
	/// Color is a struct, so the copy is changed and then assigned back to the image; changing
	/// img.color in place would have no effect.
	/// </summary>
	private static void SetAlpha(UnityEngine.UI.Image img, float alpha){
		Color c = img.color;
		c.a = alpha;
		img.color = c;
	}

	/// <summary>
	/// For each level button this appends the best time to the label, dims all medals to 0.3 alpha,
	/// and lights each medal whose threshold is met. It disables the battle button when there is no
	/// time or bronze was missed, then opens the first blockLvl+1 levels and locks the rest.
	/// </summary>
	public void LoadBestTimes() {
		int i = 0 ;//indice
		String bestTimes = null ;
		UnityEngine.UI.Text t; 
		UnityEngine.UI.Image bronze; 
		UnityEngine.UI.Image silver; 
		UnityEngine.UI.Image gold; 
		int blockLvl = 0 ;
		UnityEngine.UI.Button battleButton ; 
		if(PlayerPrefs.HasKey("bestTimes")){
			bestTimes = PlayerPrefs.GetString("bestTimes");
			String[] bestTimesArray = bestTimes.Split(new string[]{"£"}, System.StringSplitOptions.None);
			for(i = 0; i < bestTimesArray.Length ; i++){
				// Takes the part after "/" and splits it on ":"; only minutes and seconds are
				// used, so milliseconds never affect medals.
				String[] bestArray = bestTimesArray[i].Split(new string[]{"/"}, System.StringSplitOptions.None)[1].Split(new string[]{":"}, System.StringSplitOptions.None);
				String bMin = bestArray[0];
				String bSec = bestArray[1];
				t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Text").GetComponent("Text") as UnityEngine.UI.Text;
				bronze = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Bronze").GetComponent("Image") as UnityEngine.UI.Image;
				silver = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Silver").GetComponent("Image") as UnityEngine.UI.Image;
				gold = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Gold").GetComponent("Image") as UnityEngine.UI.Image;
				int min = int.Parse(bMin);
				int sec = int.Parse(bSec);
				SetAlpha(bronze, 0.3f);
				SetAlpha(silver, 0.3f);
				SetAlpha(gold, 0.3f);
				// A stored 00:00 means the level has no recorded time.
				if(min == 0 && sec == 0) {
					t.text = String.Concat(t.text,": --'--''");
					battleButton = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/bt_Battle").GetComponent<UnityEngine.UI.Button>();
					battleButton.interactable = false;
				}
				else{
					t.text = String.Concat(t.text, ": ", bMin, "'", bSec,"''");
					String [] medalTime = timeGold.Split(new string[]{":"}, System.StringSplitOptions.None);
					// The check is inclusive on seconds: with a threshold of "01:30", 1'30'' earns
					// the medal and 1'31'' does not.
					if(min < int.Parse(medalTime[0]) || (min == int.Parse(medalTime[0]) && sec <= int.Parse(medalTime[1]))){
						SetAlpha(gold, 1);
					}
					medalTime = timeSilver.Split(new string[]{":"}, System.StringSplitOptions.None);
					if(min < int.Parse(medalTime[0]) || (min == int.Parse(medalTime[0]) && sec <= int.Parse(medalTime[1]))){
						SetAlpha(silver, 1);
					}
					medalTime = timeBronze.Split(new string[]{":"}, System.StringSplitOptions.None);	  
					if(min < int.Parse(medalTime[0]) || (min == int.Parse(medalTime[0]) && sec <= int.Parse(medalTime[1]))){
						SetAlpha(bronze, 1);
						// blockLvl counts every level with bronze or better, wherever it sits; for
						// example, bronze on levels 1 and 3 gives 2 and opens levels 1 to 3.
						blockLvl ++ ;
					}
					else{
						battleButton = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/bt_Battle").GetComponent<UnityEngine.UI.Button>();
						battleButton.interactable = false;
					}
				}
			}
			// Levels with no stored entry get the empty label, dim medals and a disabled battle
			// button.
			if(bestTimesArray.Length < numberOfLevels){
				for(i = bestTimesArray.Length ; i < numberOfLevels ; i++){
					t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Text").GetComponent("Text") as UnityEngine.UI.Text;
					t.text = String.Concat(t.text,": --'--''");
					bronze = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Bronze").GetComponent("Image") as UnityEngine.UI.Image;
					silver = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Silver").GetComponent("Image") as UnityEngine.UI.Image;
					gold = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Gold").GetComponent("Image") as UnityEngine.UI.Image;
					SetAlpha(bronze, 0.3f);
					SetAlpha(silver, 0.3f);
					SetAlpha(gold, 0.3f);
					battleButton = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/bt_Battle").GetComponent<UnityEngine.UI.Button>();
					battleButton.interactable = false;
				}
			}
			// Loops over 1-based button names; with blockLvl 2 and 10 levels, levels 1 to 3 show
			// their GUI and levels 4 to 10 are hidden by LockLevel.
			for(int l = 1 ; l < numberOfLevels+1 ; l++)
				if(l <= blockLvl+1){//help finding the objs
					UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+l+"/block").SetActive(false);
					UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+l+"/GUI").SetActive(true);
					continue;
				}
				else LockLevel(l);
		}
		else{
			// With no saved times only level 1 is opened, and its battle button stays disabled;
			// every other level is locked.
			for(i = 0 ; i < numberOfLevels ; i++){
				t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Text").GetComponent("Text") as UnityEngine.UI.Text;
				t.text = String.Concat(t.text,": --'--''");
				bronze = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Bronze").GetComponent("Image") as UnityEngine.UI.Image;
				silver = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Silver").GetComponent("Image") as UnityEngine.UI.Image;
				gold = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/Gold").GetComponent("Image") as UnityEngine.UI.Image;
				SetAlpha(bronze, 0.3f);
				SetAlpha(silver, 0.3f);
				SetAlpha(gold, 0.3f);
				if(i>0) LockLevel(i + 1);
				else{
					UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/block").SetActive(false);
					UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI").SetActive(true);
					battleButton = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/bt_Battle").GetComponent<UnityEngine.UI.Button>();
					battleButton.interactable = false;
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the "&amp;"-joined list to exactly numberOfLevels entries and replaces the entry
	/// for "lastLevel" only on a strictly higher score. Example with 10 levels, stored
	/// "50&amp;0&amp;30", lastLevel 2 and score 40: "50&amp;0&amp;40" followed by seven "&amp;0"
	/// entries.
	/// </summary>
	public void SaveBestScore(int score) {//save in locale best scores of each level
		int l = PlayerPrefs.GetInt("lastLevel");
		int i = 0;
		string allSaves = null ;
		if(PlayerPrefs.HasKey("BestScore")){
			String currentBestScores = PlayerPrefs.GetString("BestScore");
			String[] bestScoresArray = currentBestScores.Split(new string[]{"&"}, System.StringSplitOptions.None);
			for( i = 0 ; i < numberOfLevels ; i++){
				if( i < bestScoresArray.Length){
					// Ties keep the stored score; a non-numeric stored entry makes int.Parse
					// throw.
					if(i == l && score > int.Parse(bestScoresArray[i])){
						allSaves = String.Concat(allSaves, score);
					}
					else{
						allSaves = String.Concat(allSaves, bestScoresArray[i]);
					}
					// The separator is added only between entries, so the string never ends with
					// "&".
					if(i < numberOfLevels - 1) allSaves = String.Concat(allSaves, "&");
				}
				else{
					// Slots past the stored list are created here: the new score for lastLevel,
					// "0" for the others.
					if(i == l){
						allSaves = String.Concat(allSaves, score);
					}
					else allSaves = String.Concat(allSaves, "0");
					if(i < numberOfLevels -1) allSaves = String.Concat(allSaves, "&");
				}
			}
			PlayerPrefs.SetString("BestScore",allSaves);
		}
		else{
			for(i = 0 ; i <numberOfLevels ; i++){
				if(i == l){
						allSaves = String.Concat(allSaves, score);
				}
				else allSaves = String.Concat(allSaves, "0");
				if(i < numberOfLevels - 1) allSaves = String.Concat(allSaves, "&");
			}
			PlayerPrefs.SetString("BestScore",allSaves);
		}
	}

	/// <summary>
	/// Appends to whatever each label already holds, so a second call adds the scores again.
	/// </summary>
	public void LoadBestScores() {//load from locale best scores of each level
		int i;
		UnityEngine.UI.Text t; 
		if(PlayerPrefs.HasKey("BestScore")){
			String oldSaves = PlayerPrefs.GetString("BestScore");
			String[] savesArray = oldSaves.Split(new string[]{"&"}, System.StringSplitOptions.None);
			// Loops over the stored entry count rather than numberOfLevels.
			for(i = 0 ; i < savesArray.Length ; i++){
				t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/txt_Score").GetComponent("Text") as UnityEngine.UI.Text;
				t.text = String.Concat(t.text," ",savesArray[i]);
			}
		}
		else{
			for( i = 0 ; i < numberOfLevels ; i++){
				t = UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+(i+1)+"/GUI/txt_Score").GetComponent("Text") as UnityEngine.UI.Text;
				t.text = String.Concat(t.text," 0");
			}
		}
	}

	/// <summary>
	/// level is the 1-based button name; hiding GUI leaves the button's block object as it is.
	/// </summary>
	public void LockLevel(int level){
		UnityEngine.GameObject.Find("/Canvas/MainMenu/LevelSelect/buttonsBackground/"+level+"/GUI").SetActive(false);
	}

	public void SaveLastLevel(int levelNumber){//save last level on locale
		PlayerPrefs.SetInt("lastLevel",levelNumber);
	}

	/// <summary>
	/// The stored lastLevel is used directly as an index into skyboxLevel, so it must be within
	/// that array's range.
	/// </summary>
	public void LoadLastLevel() {//load last levelbackground of level select
		int i ;  
		if(PlayerPrefs.HasKey("lastLevel")){
			i = PlayerPrefs.GetInt("lastLevel");
			RenderSettings.skybox = scrMenu.skyboxLevel[i];//carrega a imagem de fundo
		}
		else RenderSettings.skybox = scrMenu.skyboxLevel[0];//carrega a imagem de fundo na menu				
	}

	/// <summary>
	/// The first time a slot is gained, hasKite is set; when not bought, 0 is written under the key
	/// equal to the kite index. In every case the quantity and totalKites go up by one and the
	/// scene's label is refreshed.
	/// </summary>
	public void GetKite(int index, bool bought){
		UnityEngine.MonoBehaviour.print("get kite "+index);
		UnityEngine.UI.Text QuantKite ;
		kiteSlot k = kiteInventory[index] as kiteSlot;
		if(!k.hasKite){
			k.hasKite = true;
			if(!bought)//if the player get a kite it stay 0, in case of buy on Style menu, it save number of re-buy
				PlayerPrefs.SetInt(index.ToString(),0);
		}
		k.quant += 1;
		totalKites++;
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Game"){
			QuantKite = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/"+index+"/Panel/Text").GetComponent<UnityEngine.UI.Text>();
			// The "00" format pads to two digits: 5 shows as "05", while 999 shows as "999".
			QuantKite.text = k.quant.ToString("00");
		}
		else{
			QuantKite = GameObject.Find("/Canvas/NetworkMenu/KiteSelect/SelectMask/KiteScroll/"+index+"/Panel/Text").GetComponent<UnityEngine.UI.Text>();
			QuantKite.text = k.quant.ToString("00");
		}
	}

	/// <summary>
	/// The quantity is only lowered when the kite is owned and above zero, so it never goes
	/// negative. Slot 0 is left out of totalKites, matching NewLoadKite's skipping of the 999
	/// quantity.
	/// </summary>
	public void LoseKite(int index){
		UnityEngine.UI.Text QuantKite ;
		kiteSlot k = kiteInventory[index] as kiteSlot;
		if(k.hasKite && k.quant > 0){
			k.quant = k.quant - 1;
			if(index != 0) totalKites--;//counted as NewLoadKite counts it, the 999 kite not
		}
		// When the selected kite's quantity is zero, the saved selection falls back to kite 0;
		// this check also runs when nothing was decremented.
		if(k.quant == 0 && PlayerPrefs.GetInt("lastKite") == index) PlayerPrefs.SetInt("lastKite",0);
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Game"){
			QuantKite = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/"+index+"/Panel/Text").GetComponent<UnityEngine.UI.Text>();
			QuantKite.text = k.quant.ToString("00");
		}
		else{
			QuantKite = GameObject.Find("/Canvas/NetworkMenu/KiteSelect/SelectMask/KiteScroll/"+index+"/Panel/Text").GetComponent<UnityEngine.UI.Text>();
			QuantKite.text = k.quant.ToString("00");
		}
	}

	public void SaveLastKite(int index){
		UnityEngine.PlayerPrefs.SetInt("lastKite",index);
	}

	/// <summary>
	/// Reads the selected kite (default 0) from the attribute script and shows its bars, its name
	/// in the current language, and its buy and sell prices. Language values other than 0, 1 and 2
	/// leave the name text unchanged.
	/// </summary>
	public void LoadLastKite(){//called on mainscript2, to load last kite on atributes
		int k ;
		float attSpeed ;
		float attPower ;
		float attResistence ;
		Texture2D harness ;
		UnityEngine.UI.Image kiteSpeedPannel ;
		UnityEngine.UI.Image kitePowerPannel ;
		UnityEngine.UI.Image kiteResistencePannel ;
		Kite currentKite ;
		if(PlayerPrefs.HasKey("lastKite"))
			k = PlayerPrefs.GetInt("lastKite");
		else k = 0;
		currentKite = scrAtributes.kiteArray[k] as Kite;
		attSpeed = currentKite.velocity;
		attPower = currentKite.cutPower;
		attResistence = currentKite.resistence;
		harness = scrMain.allKitePatterns[currentKite.textureIndex];
		kiteSpeedPannel = GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Speed/Speed_bar").GetComponent("Image") as UnityEngine.UI.Image;
		kitePowerPannel = GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Power/Power_bar").GetComponent("Image") as UnityEngine.UI.Image;
		kiteResistencePannel = GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Resistance/Resistance_bar").GetComponent("Image") as UnityEngine.UI.Image;
		// Attributes are divided by 10, so a value of 7 fills 70% of the bar; Image.fillAmount
		// clamps to 0..1.
		kiteSpeedPannel.fillAmount = attSpeed / 10f;
		kitePowerPannel.fillAmount = attPower / 10f;
		kiteResistencePannel.fillAmount = attResistence / 10f;
		UnityEngine.UI.Text kiteName = GameObject.Find("/Canvas/MainMenu/KiteSelect/txt_KiteName").GetComponent("Text") as UnityEngine.UI.Text;
		switch(scrMenu.languageNumber){
			case 0:
				kiteName.text = currentKite.name;
				break;
			case 1:
				kiteName.text = currentKite.nome;
				break;
			case 2:
				kiteName.text = currentKite.nombre;
				break;
		}
		//costLabel
		UnityEngine.UI.Text txt ;
		UnityEngine.UI.Text txt2 ;
		txt = GameObject.Find("/Canvas/MainMenu/KiteSelect/kitePrice/bkg/money").GetComponent<UnityEngine.UI.Text>();
		txt2 = GameObject.Find("/Canvas/MainMenu/KiteSelect/kitePrice/bkgSell/moneySell").GetComponent<UnityEngine.UI.Text>();
		// The sell loss is a percentage of the price rounded up; for example, a price of 200 with
		// lostOnSell 25 loses 50, so selling returns 150.
		float lostOnSell = Mathf.Ceil(currentKite.price * scrMenu.lostOnSell/100);
		float gotPrice = (currentKite.price - lostOnSell);//how much you get when you sell a kite
		GameObject rareLabel = GameObject.Find("/Canvas/MainMenu/KiteSelect/isRare");
		// Rarity above 10 or equal to 0 shows "---". Kite 0 still shows both price panels, while
		// any other such kite hides them and shows the rare label instead.
		if(currentKite.rarity > 10 || currentKite.rarity == 0){
				txt.text = "---";
				txt2.text = "---";
				if(k == 0){
					rareLabel.SetActive(false);
					txt.transform.parent.gameObject.SetActive(true);
					txt2.transform.parent.gameObject.SetActive(true);
				}
				else {
					rareLabel.SetActive(true);
					txt.transform.parent.gameObject.SetActive(false);
					txt2.transform.parent.gameObject.SetActive(false);
				}
		}
		else{
				rareLabel.SetActive(false);
				txt.transform.parent.gameObject.SetActive(true);
				txt2.transform.parent.gameObject.SetActive(true);
				txt.text = "$"+currentKite.price; //thats the cost to buy another one
				txt2.text = "$"+gotPrice; //thats the money you get with the selling
		}
	}

	/// <summary>
	/// Produces "True-3/False-0/..."; bool formats as "True"/"False", matching the exact test in
	/// NewLoadKite.
	/// </summary>
	public void SaveKite() {
		UnityEngine.MonoBehaviour.print("save kite");
		System.String allSaves = null ;
		foreach(object k in kiteInventory){
			kiteSlot slot = k as kiteSlot;
			allSaves = String.Concat(allSaves, slot.hasKite, "-", slot.quant, "/");
		}
		// Removes the trailing "/" so that splitting in NewLoadKite gives one entry per slot.
		allSaves = allSaves.Remove(allSaves.Length - 1);
		PlayerPrefs.SetString("KiteInventory",allSaves);
	}

	/// <summary>
	/// Rebuilds the inventory from the save, pads it to the kite list length, forces slot 0 to be
	/// owned with 999, and shows the unlocked count. totalKites is recomputed from scratch on each
	/// call.
	/// </summary>
	public void NewLoadKite() {
		totalKites = 0;
		System.String currentSave = null;
		int unlockedKites = 0;
		scrAtributes = transform.GetComponent("Atributes") as Atributes;
		kiteInventory = new UnityScript.Lang.Array();
		if(PlayerPrefs.HasKey("KiteInventory")){
			currentSave = PlayerPrefs.GetString("KiteInventory");
			String[] kiteInventoryArray = currentSave.Split(new string[]{"/"}, System.StringSplitOptions.None);
			foreach(String t in kiteInventoryArray){
				String[] slot = t.Split(new string[]{"-"}, System.StringSplitOptions.None);
				bool ex;
				int qt;
				if(slot[0] == "True"){
					ex = true;
					unlockedKites++;
				}
				else ex = false;
				qt = int.Parse(slot[1]);
				// The 999 starter quantity is skipped; "True-999/True-2/False-0" gives totalKites
				// 2 and unlockedKites 2.
				if(qt != 999) totalKites += qt;
				kiteInventory.Add(newKiteSlot(ex, qt));
			}
		}
		// Adds one empty slot per kite not yet in the save, so indexes line up with the kite list.
		if(scrAtributes.kiteList.length > kiteInventory.length){//if the game update with new itens
			for(int i = kiteInventory.length ; i < scrAtributes.kiteList.length ; i++)
				kiteInventory.Add(newKiteSlot(false,0));	
		}
		// Needs at least one slot after padding; an empty save with an empty kite list leaves no
		// index 0.
		kiteSlot starKite = kiteInventory[0] as kiteSlot;
		if(!starKite.hasKite){
			starKite.hasKite = true;
			unlockedKites ++;
		}
		// Reset to 999 on every load, whatever was stored.
		starKite.quant = 999;
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Game"){
			UnityEngine.UI.Text txt = GameObject.Find("/Canvas/MainMenu/KiteSelect/totalKitesIcon/txt_UnlockedKites").transform.GetComponent<UnityEngine.UI.Text>();
			// The Game scene divides by scrMenu.totalKites, while the network menu below divides
			// by the inventory length.
			txt.text = String.Concat(unlockedKites, "/", scrMenu.totalKites);
		}
		else{
			UnityEngine.Transform parent = GameObject.Find("/Canvas/NetworkMenu").transform;
			parent.Find("KiteSelect/totalKitesIcon/txt_UnlockedKites").transform.GetComponent<UnityEngine.UI.Text>().text = String.Concat(unlockedKites, "/", kiteInventory.length);
		}
	}

	/// <summary>
	/// Adds a signed difference to the stored total; 100 with -30 stores 70. A missing key counts
	/// as 0, and the result is not bounded below.
	/// </summary>
	public void SavePlayerMoney(int diference){
		int currentMoney = 0;
		if(PlayerPrefs.HasKey("PlayerMoney"))
			currentMoney = PlayerPrefs.GetInt("PlayerMoney");
		currentMoney += diference;//increase the value(call value to -value, to subtract the money when spend)  
		PlayerPrefs.SetInt("PlayerMoney",currentMoney);//save in memory

	}

	/// <summary>
	/// Shows the money and then places the kites icon after the money text at 21 units per
	/// character plus 60. The tickets icon goes after the kites count at 10 units per character
	/// plus 10. Example: "1250" puts the kites icon at moneyX + 144, and a count of "3/20" puts
	/// tickets at kitesX + 50.
	/// </summary>
	public void LoadMoney() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a new player shows "0".
		txtMoney.text = PlayerPrefs.GetInt("PlayerMoney").ToString();
		int size = txtMoney.text.Length ;//lenght from text
		UnityEngine.UI.Text txtTotalKites;
		float currentPosX = moneyRect.rectTransform.localPosition.x + (size * 21) +60;//size of text * width + 60
		Vector3 kitesPos = kitesRect.rectTransform.localPosition;
		kitesPos.x = currentPosX;
		kitesRect.rectTransform.localPosition = kitesPos;
		txtTotalKites = kitesRect.transform.Find("txt_UnlockedKites").GetComponent<UnityEngine.UI.Text>();
		float currentPosX2 = kitesRect.rectTransform.localPosition.x + (txtTotalKites.text.Length * 10)+10;//size of text * width + 10
		Vector3 ticketsPos = ticketsRect.rectTransform.localPosition;
		ticketsPos.x = currentPosX2;
		ticketsRect.rectTransform.localPosition = ticketsPos;
	}

	public int getMoney(){
		int currentMoney;
		if(!PlayerPrefs.HasKey("PlayerMoney"))
			currentMoney = 0;
		else
			currentMoney = PlayerPrefs.GetInt("PlayerMoney");
		return currentMoney;
	}

	public void SaveTickets(int diference){//save player tickets
		// Read-modify-write through LoadTickets, so a missing key starts from 0.
		int temp = LoadTickets();
		temp += diference;//increase the value(call value to -value, to subtract the tickets when spend) 
		PlayerPrefs.SetInt("Tickets",temp);//save in memory
	}

	public int LoadTickets(){ //load player tickets
		int currentTicket;
		if(!PlayerPrefs.HasKey("Tickets"))
			currentTicket = 0;
		else currentTicket = PlayerPrefs.GetInt("Tickets");
		return currentTicket;
	}

	/// <summary>
	/// Reads "name£flag": a flag equal to "false" in any letter case unmutes, and any other value
	/// mutes. Both mute buttons get sprite 0 when unmuted and 1 when muted. It needs playerName,
	/// which Awake sets only in the Game scene.
	/// </summary>
	public void LoadOptionsValues() {//load in the options the music, sound fx and nick name
		ScrMenu scrMen = null ;
		UnityEngine.AudioSource audioFundo;
		UnityEngine.UI.Image muteGUI;
		UnityEngine.UI.Image muteOptionsGUI;
		if(PlayerPrefs.HasKey("optionsValues")){
			optionsValue = PlayerPrefs.GetString("optionsValues");
			String[] optionsArray = optionsValue.Split(new string[]{"£"}, System.StringSplitOptions.None);
			playerName.text = optionsArray[0];
			if(optionsArray[1].ToLower() == "false"){
				audioFundo = gameObject.GetComponent("AudioSource")as UnityEngine.AudioSource;
				audioFundo.mute = false;
				scrMen = transform.GetComponent("ScrMenu") as ScrMenu;
				// transform.Find under Canvas also reaches Pause and Options when they are
				// inactive; the no-save branch uses GameObject.Find, which needs them active.
				muteGUI = (GameObject.Find("/Canvas").transform.Find("Pause/bt_Mute")).GetComponent("Image") as UnityEngine.UI.Image;
				muteOptionsGUI = (GameObject.Find("/Canvas").transform.Find("Options/bt_Mute")).GetComponent("Image") as UnityEngine.UI.Image;
				muteOptionsGUI.sprite = scrMen.muteTexture[0];
				muteGUI.sprite = scrMen.muteTexture[0];
			}
			else {	
				(gameObject.GetComponent("AudioSource")as UnityEngine.AudioSource).mute = true;
				scrMen = transform.GetComponent("ScrMenu") as ScrMenu;
				muteGUI = (GameObject.Find("/Canvas").transform.Find("Pause/bt_Mute")).GetComponent("Image") as UnityEngine.UI.Image;
				muteOptionsGUI = (GameObject.Find("/Canvas").transform.Find("Options/bt_Mute")).GetComponent("Image") as UnityEngine.UI.Image;
				muteGUI.sprite = scrMen.muteTexture[1];
				muteOptionsGUI.sprite = scrMen.muteTexture[1];
			}
		}
		else{
			audioFundo= gameObject.GetComponent("AudioSource")as UnityEngine.AudioSource;
			audioFundo.mute = false;
			scrMen = transform.GetComponent("ScrMenu") as ScrMenu;
			muteGUI = UnityEngine.GameObject.Find("/Canvas/Pause/bt_Mute").GetComponent("Image") as UnityEngine.UI.Image;
			muteOptionsGUI = UnityEngine.GameObject.Find("/Canvas/Options/bt_Mute").GetComponent("Image") as UnityEngine.UI.Image;
			muteGUI.sprite = scrMen.muteTexture[0];
			muteOptionsGUI.sprite = scrMen.muteTexture[0];
		}
	}

	/// <summary>
	/// Writes the same "name£true/false" format that LoadOptionsValues splits on "£".
	/// </summary>
	public void SaveOptionsValues() {
		bool isMute = (transform.GetComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource).mute;
		String theName = playerName.text;
		if(isMute)
			PlayerPrefs.SetString("optionsValues",String.Concat(theName,"£true"));
		else
			PlayerPrefs.SetString("optionsValues",String.Concat(theName,"£false"));
	}

	/// <summary>
	/// Clears the ranking list and shows the loader. It joins each level's ranking score with "|",
	/// posts them with the device identifier, displayed name, stage and a limit of 50, and waits
	/// for the reply. The reply is then handled as an error, a warning or two lists.
	/// </summary>
	public IEnumerator ActualizeRanking(System.String lastLevel){
		String records = null;
		GameObject list = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/Ranking/mask_Ranking/List");
		if(list.transform.childCount > 0){
			for(int ch = 0; ch < list.transform.childCount; ch++){
				// Destroy takes effect at the end of the frame, so childCount stays fixed and
				// every index in this loop stays valid.
				GameObject.Destroy(list.transform.GetChild(ch).gameObject);
			}		
		}
		kiteLoader.SetActive(true);
		String uniqueID = SystemInfo.deviceUniqueIdentifier;
		// The name is read from the input field's displayed Text child.
		UnityEngine.UI.Text nameUI = GameObject.Find("/Canvas").transform.Find("Options/InputName/Text").GetComponent<UnityEngine.UI.Text>();
		String userName = nameUI.text;
		foreach(object key in levelArray){//run the list and get the informations
			LevelData lvlData = key as LevelData;
			records = String.Concat(records, lvlData.getScoreToRanking(), "|");
		}
		// Drops the trailing "|"; levelArray must be non-empty, or Remove gets an index of -1.
		records  = records.Remove(records.Length -1);

		WWWForm form = new WWWForm();
		form.AddField ("useruniqueid", uniqueID);
		form.AddField ("records", records);
		form.AddField ("username", userName);
		form.AddField ("stage", lastLevel);
		form.AddField ("limit", 50);
        
		WWW rankingData = new WWW ("http://www.kitegame.example/projects/realkite/ranking.php", form);
		yield return rankingData;

		// A transport error hides the loader and shows the error label without changing its text.
		if (!String.IsNullOrEmpty(rankingData.error)) {
			kiteLoader.SetActive(false);
			txtError.gameObject.SetActive(true);
		}else if (rankingData.text.Substring(0,5) == "aviso") {//warning
			kiteLoader.SetActive(false);
			String warning = rankingData.text.Substring(5);
			String[] erroText = warning.Split(new string[]{"."}, System.StringSplitOptions.None);
			txtError.text = erroText[0];
     	} else {//get the list from server
			txtError.text = String.Empty;
			// Parts are separated by "<br><br>", with empty parts dropped; part 0 is skipped, part
			// 1 is the time list and part 2 is the survivor list. "<br>empty" marks a list with no
			// rows.
			String[] lists = rankingData.text.Split(new string[]{"<br><br>"},System.StringSplitOptions.RemoveEmptyEntries);
		 	if(lists[1] != "<br>empty") rankingTime = lists[1];
			else rankingTime = String.Empty;
			if(lists[2] != "<br>empty") rankingSurvivor = lists[2];
			else rankingSurvivor = String.Empty;
			// Only the survivor list is drawn automatically, and FillRankingList hides the loader
			// itself; otherwise it is hidden here.
			if(rankingSurvivor != String.Empty) FillRankingList("Survivor");
			else kiteLoader.SetActive(false);
			scrMenu.CallListBackAnimation();
		}
	}

	/// <summary>
	/// Rows are "name,time,id" separated by "&lt;br&gt;"; any listType other than "Time" uses the
	/// survivor list.
	/// </summary>
	public void FillRankingList(System.String listType){
		GameObject list = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/Ranking/mask_Ranking/List");
		String[] dataLine = null;
		if(list.transform.childCount > 0){
			for(int ch = 0; ch < list.transform.childCount; ch++){
				GameObject.Destroy(list.transform.GetChild(ch).gameObject);
			}		
		}
		if(listType == "Time")
			dataLine = rankingTime.Split(new string[]{"<br>"},System.StringSplitOptions.RemoveEmptyEntries);
		else
			dataLine = rankingSurvivor.Split(new string[]{"<br>"},System.StringSplitOptions.RemoveEmptyEntries);
		RectTransform rctLayout = list.transform.GetComponent(typeof(RectTransform)) as RectTransform;
		Vector2 layoutSize = rctLayout.sizeDelta;
		// The height is 35 per row plus 30; 4 rows give 170, and the list is then moved to y = -85
		// in world space.
		layoutSize.y = (35 * dataLine.Length) + 30;
		rctLayout.sizeDelta = layoutSize;
		Vector3 layoutPos = rctLayout.position;
		layoutPos.y = - rctLayout.sizeDelta.y / 2;
		rctLayout.position = layoutPos;
		for (int line = 0; line < dataLine.Length; line++) {
			String userName = dataLine[line].Split(new string[]{","},System.StringSplitOptions.None)[0];
			String userTime = dataLine[line].Split(new string[]{","},System.StringSplitOptions.None)[1];
			String userId = dataLine[line].Split(new string[]{","},System.StringSplitOptions.None)[2];
			GameObject ln = (GameObject)Instantiate(linePrefab, Vector3.zero, Quaternion.identity);
			UnityEngine.UI.Text txtNumber = ln.transform.Find("txt_Number").gameObject.GetComponent("Text") as UnityEngine.UI.Text;
			txtNumber.text = "#"+ (line + 1);
			UnityEngine.UI.Text txtName = ln.transform.Find("txt_Name").gameObject.GetComponent("Text") as UnityEngine.UI.Text;
			txtName.text = userName;
			UnityEngine.UI.Text txtTime = ln.transform.Find("txt_Time").gameObject.GetComponent("Text") as UnityEngine.UI.Text;
			txtTime.text = userTime;
			// The row whose id equals this device's identifier gets a gold background and white
			// text.
			if(userId == SystemInfo.deviceUniqueIdentifier){
				UnityEngine.UI.Image bkgLine = ln.transform.GetComponent<UnityEngine.UI.Image>();
				bkgLine.color = new Color32(227,187,67,255);
				UnityEngine.UI.Image bkgTime = ln.transform.Find("bkgTime").GetComponent<UnityEngine.UI.Image>();
				bkgTime.color = new Color32(227,187,67,255);
				txtNumber.color = Color.white;
				txtName.color = Color.white;
				txtTime.color = Color.white;
			 }
			// worldPositionStays is false, so the row keeps its prefab-local layout under the
			// list.
			ln.transform.SetParent(list.transform, false);
			// Rows go down 35 units from the top offset; at a height of 170, row 0 sits at 55, row
			// 1 at 20 and row 3 at -50.
			float thisPosY = (line * -35) + ((rctLayout.sizeDelta.y/2)-30) ;
			RectTransform lineRect = ln.transform.GetComponent(typeof(RectTransform)) as RectTransform;
			Vector2 linePos = lineRect.anchoredPosition;
			linePos.y = thisPosY;
			lineRect.anchoredPosition = linePos;
		}
		list.SetActive(true);
		kiteLoader.SetActive(false);
		// Runs after every fill, including fills started directly from ActualizeRanking.
		scrMenu.CallListBackAnimation();
	}

}
