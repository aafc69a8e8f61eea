/*
 * Downloads each level's skybox material from an asset bundle through Unity's cache. It tries the
 * root server first, then two mirror URL lists, as download failures pile up. The ButtonClicked
 * and DefaultSkybox coroutines fetch a bundle into the shared www field, load the level's material
 * from it and set RenderSettings.skybox. Update polls that same www every frame to draw the
 * percentage, the emptying load image and the blinking label. Per-level state lives in PlayerPrefs
 * under the key index + "fase": 2 marks a pending download and 1 a finished one.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CachingLoadExample : MonoBehaviour {

	AssetBundle bundle;
	public bool isCached;
	public Text txtPercent;
	public int version;
	Material mat;
	public string RootURL;
	string BundleURL;
	public string androidURL;
	public string iosURL;
	public string wp8URL;
	private float percent;
	/// <summary>
	/// Shared by both coroutines and Update, so Update always reads the progress of whichever
	/// download started last.
	/// </summary>
	private WWW www;
	public bool clicked;
	//UI
	public Image imgLoad;
	/// <summary>
	/// Each name serves both as the bundle file name on the root server and as the material asset
	/// name inside that bundle.
	/// </summary>
	private string[] lvlName;
	public Text txt_load;
	private bool fadeAwayTextLoad;

	public bool loadingDefaultSkybox;
	public Image imgLoadingBarDefaultSkybox;
	public Text txtPercentDefaultSkybox;

	/// <summary>
	/// First fallback source, indexed like lvlName and chosen when the error count is 1.
	/// </summary>
	private string[] dropboxDownload;
	/// <summary>
	/// Second fallback source, chosen when the error count is 2.
	/// </summary>
	private string[] dropboxDownload2;
	/// <summary>
	/// Failed level downloads so far: 0 selects RootURL, 1 and 2 the mirrors, and retries stop once
	/// it reaches 3.
	/// </summary>
	public int downloadErrorCounter;
	/// <summary>
	/// The same failure count, kept separately for the level 0 download in DefaultSkybox.
	/// </summary>
	public int initialDownloadError;
	/// <summary>
	/// Set by each ButtonClicked before it yields, so a later call overwrites it and the earlier
	/// call will not apply its skybox.
	/// </summary>
	public int indexDownloading;
	public int lastLevelClicked;
	public bool buyLocked;
	public bool hasInternet;
	public bool isLevelEvent;
	public bool defaultSkyboxLoaded;
	public bool failDownloadFL;
	
	public void Awake(){
		// Wipes every saved pref once for players who have "firstTime" but not "firstTimeV2".
		// Setting the marker after DeleteAll keeps it from being erased, so the wipe never
		// repeats.
		if(!PlayerPrefs.HasKey("firstTimeV2") && PlayerPrefs.HasKey("firstTime")){
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("firstTimeV2","callPrize");
		}
		BundleURL = androidURL;

		imgLoad = GameObject.Find ("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/uncolorBackground").GetComponent<Image>();
		txt_load = GameObject.Find ("/Canvas/MainMenu/newLevelSelect/LevelScreen/txt_Loading").GetComponent<Text>();

		lvlName = new string[10];
		lvlName[0] = "lvl1_FavelaRoff";
		lvlName[1] = "lvl2_FavelaBeach";
		lvlName[2] = "lvl3_JapanBridge";
		lvlName[3] = "lvl4_JapanMountain";
		lvlName[4] = "lvl5_CityBuilding";
		lvlName[5] = "lvl6_CityStone";
		lvlName[6] = "lvl7_CityNightBuilding";
		lvlName[7] = "lvl8_CityNightStreet";
		lvlName[8] = "lvl9_PakistanHouse";
		lvlName[9] = "lvl10_PakistanTower";
		
		dropboxDownload = new string[10];
		dropboxDownload[0] = "https://mirror1.example/lvl1_FavelaRoff.unity3d?dl=1";
		dropboxDownload[1] = "https://mirror1.example/lvl2_FavelaBeach.unity3d?dl=1";
		dropboxDownload[2] = "https://mirror1.example/lvl3_JapanBridge.unity3d?dl=1";
		dropboxDownload[3] = "https://mirror1.example/lvl4_JapanMountain.unity3d?dl=1";
		dropboxDownload[4] = "https://mirror1.example/lvl5_CityBuilding.unity3d?dl=1";
		dropboxDownload[5] = "https://mirror1.example/lvl6_CityStone.unity3d?dl=1";
		dropboxDownload[6] = "https://mirror1.example/lvl7_CityNightBuilding.unity3d?dl=1";
		dropboxDownload[7] = "https://mirror1.example/lvl8_CityNightStreet.unity3d?dl=1";
		dropboxDownload[8] = "https://mirror1.example/lvl9_PakistanHouse.unity3d?dl=1";
		dropboxDownload[9] = "https://mirror1.example/lvl10_PakistanTower.unity3d?dl=1";
		
		dropboxDownload2 = new string[10];
		dropboxDownload2[0] = "https://mirror2.example/lvl1_FavelaRoff.unity3d?dl=1";
		dropboxDownload2[1] = "https://mirror2.example/lvl2_FavelaBeach.unity3d?dl=1";
		dropboxDownload2[2] = "https://mirror2.example/lvl3_JapanBridge.unity3d?dl=1";
		dropboxDownload2[3] = "https://mirror2.example/lvl4_JapanMountain.unity3d?dl=1";
		dropboxDownload2[4] = "https://mirror2.example/lvl5_CityBuilding.unity3d?dl=1";
		dropboxDownload2[5] = "https://mirror2.example/lvl6_CityStone.unity3d?dl=1";
		dropboxDownload2[6] = "https://mirror2.example/lvl7_CityNightBuilding.unity3d?dl=1";
		dropboxDownload2[7] = "https://mirror2.example/lvl8_CityNightStreet.unity3d?dl=1";
		dropboxDownload2[8] = "https://mirror2.example/lvl9_PakistanHouse.unity3d?dl=1";
		dropboxDownload2[9] = "https://mirror2.example/lvl10_PakistanTower.unity3d?dl=1";
		// Marks level 0 as finished, so LocateStageDownload never resumes it.
		PlayerPrefs.SetInt("0fase",1);
	}

	/// <summary>
	/// Each failed attempt starts a fresh copy of this coroutine with the error count raised. For
	/// example, a root failure makes the count 1, so the next copy fetches
	/// dropboxDownload[indexLevel].
	/// </summary>
	public IEnumerator ButtonClicked(int indexLevel)
	{
		if(downloadErrorCounter == 0)
		{
			BundleURL = RootURL + "/" + lvlName[indexLevel] + ".unity3d";
			clicked = true;
			txt_load.gameObject.SetActive(true);
		}
		else if(downloadErrorCounter == 1)
		{
			BundleURL = dropboxDownload[indexLevel];
			clicked = true;
			txt_load.gameObject.SetActive(true);	
		}
		else if(downloadErrorCounter == 2)
		{
			BundleURL = dropboxDownload2[indexLevel];
			clicked = true;
			txt_load.gameObject.SetActive(true);
		}
		else
		{
			// Every source has failed. The label is kept visible only when this level is still
			// pending and is both the downloading and the last clicked level; clearing clicked
			// stops Update's progress drawing.
			if(!isCached){
				Color textLoadingColor = txt_load.color;
				textLoadingColor.a = 255;
				txt_load.color = textLoadingColor;

				//reset loading
				int prefsValue = PlayerPrefs.GetInt(indexLevel + "fase");
				if(prefsValue == 2 && indexDownloading == lastLevelClicked){
				}
				else{
					txt_load.text = string.Empty;
					txt_load.gameObject.SetActive(false);
				}
				clicked = false;
			}
			// No source is left, so BundleURL still names the last one tried, possibly another
			// level's bundle: nothing is downloaded.
			yield break;
		}

		 // LoadFromCacheOrDownload needs the cache system ready, so the coroutine waits a frame at
		 // a time until it is.
		 while (!Caching.ready)
			 yield return null;

		using (www = WWW.LoadFromCacheOrDownload(BundleURL, version)){

			indexDownloading = indexLevel;
			yield return www;
			if (www.error != null)
			{
				if(downloadErrorCounter < 3)
				{
					downloadErrorCounter += 1;
					StartCoroutine(ButtonClicked(indexLevel));
				}

			}
			else{

				bundle = www.assetBundle;
				yield return bundle;


				// The material is looked up by the level's own name, so each bundle must hold a
				// Material with exactly that name.
				AssetBundleRequest abr = www.assetBundle.LoadAssetAsync(lvlName[indexLevel], typeof(Material));
				yield return abr;
				mat = (Material)abr.asset;
				// Unloading with false frees the bundle but keeps the loaded material usable for
				// the skybox.
				bundle.Unload(false);
				
				// The skybox is applied only for a finished level, and only when this call is
				// still the latest download.
				if(PlayerPrefs.GetInt(indexDownloading + "fase") == 1){
					if(Caching.IsVersionCached(BundleURL,version))
					{
						isCached = true;
					}

					if(isCached)
					{
						if(indexDownloading == indexLevel){
							RenderSettings.skybox = mat;			

							GameObject buttons = GameObject.Find ("/Canvas/MainMenu/newLevelSelect/LevelScreen/GameMode");
							buttons.SetActive(true);
							buttons.transform.Find("bt_Event").gameObject.SetActive(isLevelEvent);
						}
						// Reset so the next selection re-checks the cache for itself.
						isCached = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same source choice as ButtonClicked but starts no download; a count of 3 or more
	/// leaves BundleURL unchanged.
	/// </summary>
	public void RefreshBundle(int index){
		if(downloadErrorCounter == 0)
		{
			BundleURL = RootURL + "/" + lvlName[index] + ".unity3d";
		}
		else if(downloadErrorCounter == 1)
		{
			BundleURL = dropboxDownload[index];			
		}
		else if(downloadErrorCounter == 2)
		{
			BundleURL = dropboxDownload2[index];
		}
	}

	void Update()
	{
		// Pressing B clears Unity's whole bundle cache, so every level downloads again.
		if (Input.GetKeyDown("b"))
			Caching.CleanCache();

		if (hasInternet && loadingDefaultSkybox && initialDownloadError < 3)
		{
			// Progress is rounded to a whole percent, then scaled back to 0..1. For example,
			// progress 0.374 gives percent 37 and x 0.37.
			percent = Convert.ToInt32(www.progress * 100);
			float x = percent / 100f;
			if(percent < 100)
			{
				txtPercentDefaultSkybox.text = (x*100) + "%";
			}

			if (www.isDone) //after download finishes
			{
				imgLoad.fillAmount = 0f;
				
				fadeAwayTextLoad = true;
				Color a = txt_load.color;
				a.a = 0f;
				txt_load.color = a;
				
				CancelInvoke("textLoadBlink");

				loadingDefaultSkybox = false;		
				
				// A failed download is done too; DefaultSkybox then retries from the next source or
				// shows the no-connection screen, so only a successful one hides the loading screen.
				if (www.error == null)
				{
					GameObject loadingScreen =  GameObject.Find ("Canvas/FirstLoadingScreen");
					loadingScreen.SetActive(false);
					defaultSkyboxLoaded = true;
				}
			}
		}
		if (clicked && !isCached)
		{
			if(downloadErrorCounter < 3)
			{
				percent = Convert.ToInt32(www.progress * 100);
				float x = percent / 100f;
				if(percent < 100)
				{
					if(indexDownloading == lastLevelClicked){
						txtPercent.text = Convert.ToString(percent) + "%";
						// The image empties as the download advances: at 37% the fill target is
						// 0.63. Lerping with 4·deltaTime moves about 6.7% of the remaining gap per
						// frame at 60 fps.
						x = 1 - x;
						imgLoad.fillAmount = Mathf.Lerp(imgLoad.fillAmount,x,4f*Time.deltaTime);
						if(!IsInvoking("textLoadBlink")){
							// Toggles fadeAwayTextLoad every half second, and the lerps below fade
							// the label toward 0 or 1 accordingly.
							InvokeRepeating("textLoadBlink", 0f, 0.5f);
						}
						Color a = txt_load.color;
						if(fadeAwayTextLoad)
							a.a = Mathf.Lerp(a.a,0,2f*Time.deltaTime);
						else
							a.a = Mathf.Lerp(a.a,1,2f*Time.deltaTime);
						txt_load.color = a;
					}
					else
						txtPercent.text = string.Empty;
				}
			}

			if (www.isDone){ //after download finishes
				// Only a download that succeeded and reached a rounded 100% marks its level as
				// finished; a failed one is done too and leaves the level pending.
				if(percent == 100 && www.error == null){
					PlayerPrefs.SetInt(indexDownloading + "fase",1);
				}
				txtPercent.text = string.Empty;
				clicked = false;
				
				imgLoad.fillAmount = 0f;
				
				fadeAwayTextLoad = true;
				Color a = txt_load.color;
				a.a = 0f;
				txt_load.color = a;
				
				CancelInvoke("textLoadBlink");
			}
			
		}
		else {
			// Once all sources have failed for the pending level on screen, the image refills
			// toward full instead of emptying.
			if(indexDownloading == lastLevelClicked && 
			   PlayerPrefs.GetInt(indexDownloading + "fase") == 2 && 
			   downloadErrorCounter == 3)
			{
				imgLoad.fillAmount = Mathf.Lerp(imgLoad.fillAmount,1f,4f*Time.deltaTime);				
			}
		}
	}
	private void textLoadBlink(){
		if(fadeAwayTextLoad){
			fadeAwayTextLoad = false;
		}
		else {
			fadeAwayTextLoad = true;
		}
	}

	/// <summary>
	/// Re-derives the URL for the current source, and if that version is cached, reruns
	/// ButtonClicked to load and apply it from the cache. Otherwise it applies the material held
	/// from the last finished load.
	/// </summary>
	public void ApplyChanges(int index)
	{
		RefreshBundle(index);
		
		if(Caching.IsVersionCached(BundleURL,version))
		{
			isCached = true;
			clicked = false;
			StartCoroutine(ButtonClicked(index));
		}
		else
		{
			isCached = false;
		}

		if(www!=null && clicked == false){
			RenderSettings.skybox = mat;
		}
	}

	/// <summary>
	/// Scans from level 0 and stops at the first level marked 2, setting buyLocked. It ends false
	/// when no level is pending; passing false only updates the flag.
	/// </summary>
	public void LocateStageDownload(bool download){
		//locate the last stage to download
		for(int i = 0; i < lvlName.Length;i++)
		{
			int prefsValue = PlayerPrefs.GetInt(i + "fase");
			if(prefsValue == 2)
			{
				buyLocked = true;
				if(download){
					StartCoroutine(ButtonClicked(i));
				}
				break;
			}
			else
				buyLocked = false;
		}
	}

	/// <summary>
	/// Any downloaded bytes from the test URL count as being online. When offline it still runs
	/// ButtonClicked, which can serve a bundle already in the cache.
	/// </summary>
	public IEnumerator ConnTest(int number){
		hasInternet = false;
		
		// check network status and let the  user know 
		string url = "http://www.google.com";
		WWW www = new WWW ( url ); 
	
		yield return www;
		
		if ( www.isDone && www.bytesDownloaded > 0 ){
			//The app is connected...
			hasInternet = true;
		}
		if ( www.isDone && www.bytesDownloaded == 0 ){
			//no internet 
			hasInternet = false;
		}
		www.Dispose();

		if(!hasInternet){
			StartCoroutine(ButtonClicked(number));
		}
	}

	public IEnumerator DefaultSkybox(){
		//site test
		string url = "http://www.studio.example/projects/general/startPromo";
		WWW serverTest = new WWW (url);
		yield return new WaitForSeconds(2f); //this is to stabilish connection
		//connection and download 1st bundle source

		if(initialDownloadError == 0 && serverTest.isDone){
			BundleURL = RootURL + "/" + lvlName[0] + ".unity3d";
		}
		else if(initialDownloadError == 1){
			BundleURL = dropboxDownload[0];
		}
		else if(initialDownloadError == 2){
			BundleURL = dropboxDownload2[0];
		}
		else{
			GameObject screenFirstLoad = GameObject.Find("Canvas/FirstLoadingScreen");
			txtPercentDefaultSkybox.text = "No Connection";
			screenFirstLoad.transform.Find("firstSkyboxLoader").gameObject.SetActive(false);
			screenFirstLoad.transform.Find("btTryAgain").gameObject.SetActive(true);
			failDownloadFL = true;
			// Also reached with a count of 0 when the server test is unfinished: the count is set
			// as if every source had failed, so no download follows and Update stops polling.
			initialDownloadError = 3;
		}
		serverTest.Dispose();
		loadingDefaultSkybox = true;
		
		while (!Caching.ready)
			yield return null;
		
		// No download is attempted after the no-connection screen is shown.
		if(initialDownloadError == 0 || initialDownloadError == 1 || initialDownloadError == 2){
			using (www = WWW.LoadFromCacheOrDownload(BundleURL, version)){
				
				yield return www;
				if (www.error != null)
				{
					// Retries from the next source by starting a new coroutine: root, then the
					// first mirror, then the second, then the no-connection screen.
					if(initialDownloadError < 4)
					{
						initialDownloadError += 1;
						StartCoroutine(DefaultSkybox());
					}
				}
				else{
					
					bundle = www.assetBundle;
					yield return bundle;
					
					AssetBundleRequest abr = www.assetBundle.LoadAssetAsync(lvlName[0], typeof(Material));
					yield return abr;
					mat = (Material)abr.asset;
					bundle.Unload(false);

					if(Caching.IsVersionCached(BundleURL,version))
					{
						isCached = true;
					}
					
					if(isCached)
					{
						GameObject canvas =  GameObject.Find ("/Canvas");
						
						GameObject loadingScreen =  canvas.transform.Find ("FirstLoadingScreen").gameObject;
						loadingScreen.SetActive(false);

						loadingDefaultSkybox = false;	
						defaultSkyboxLoaded = true;

						RenderSettings.skybox = mat;
						isCached = false;
					}

					// With the default skybox in place, resumes the first level whose download is
					// still pending.
					LocateStageDownload(true);
				}
				
			}
		}
		
	}
}
