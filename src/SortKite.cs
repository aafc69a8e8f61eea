/*
 * Runs two reward features on the menu: a consecutive-days streak check on startup, and a prize
 * roll that flashes kite pictures, a coin and a ticket in turn. SortRoll fills sortArray with five
 * kite ids drawn from mainScr.bonusKites, picks the coin and ticket slots, then runs StartRoll
 * every 0.2 s. StopRoll ends the roll and GetKite saves whichever kite was shown last. Start must
 * have run first, since it builds the arrays and finds the ads manager and attribute script that
 * the roll uses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[Serializable]
public class SortKite : MonoBehaviour{
	private UnityAdsManager unityAdsManager;
	private ScrMenu scrMenu;
	private Atributes scrAtribute;

	public GameObject congratulation;
	private int daysCount;

	public Text txt_Msg2;
	public bool isClicked;
	public mainScript mainScr;
	public SaveLoad saveLoad;
	public int[] rareKites;
	public int[] sortArray;	
	private int nTitle = 3;
	private int nRare = 5;
	public int[] keyToSave;
	private int rareKey;
	private int coinKey;
	private int countLoop = 0;
	private int tmpCoinKey = 0;
	private int tmpTicketKey = 0;
	private int ticketKey; 


	IEnumerator Start(){
		scrMenu = GameObject.Find("/Canvas/_MainScript").GetComponent ("ScrMenu") as ScrMenu;
		scrAtribute = GameObject.Find("/Canvas/_MainScript").GetComponent<Atributes>();
		rareKites = mainScr.bonusKites;
		keyToSave = new int[nRare];
		sortArray = new int[nRare];
		isClicked =false;

		unityAdsManager = (UnityAdsManager) GameObject.Find ("/UnityAds").GetComponent ("UnityAdsManager");

		if (PlayerPrefs.HasKey ("Days")) {
			daysCount = PlayerPrefs.GetInt ("Days");
		}

		// Day holds the day-of-year of the last visit. The streak grows by one on the very next
		// day and restarts at 1 after a gap. Going from day 365 or 366 to day 1 still counts as
		// consecutive, so a visit on day 365 and then day 1 gives daysCount + 1.
		if (PlayerPrefs.HasKey ("Day")) {
			int lastDay = PlayerPrefs.GetInt ("Day");
			if (DateTime.Now.DayOfYear != lastDay) {
				daysCount++;
				if (DateTime.Now.DayOfYear > lastDay + 1) {
					daysCount = 1;
				}
				if (DateTime.Now.DayOfYear < lastDay) {
					if ((lastDay != 365 && lastDay != 366) || DateTime.Now.DayOfYear != 1) {
						daysCount = 1;
					}
				}
				if (daysCount > 1) {

					txt_Msg2.text ="Faz "+ daysCount +" dias consecutivos \n que você entrou no jogo";
			
					yield return new WaitForSeconds(1.7f);
					if (unityAdsManager.haveInternet) {
						print (unityAdsManager.haveInternet);
						congratulation.SetActive (true);
					}
				
				}
			}
		}else{
			daysCount = 1;
		}

		// Both keys are written after the optional 1.7 s wait, so today's visit is stored only
		// once that wait finishes.
		PlayerPrefs.SetInt ("Days", daysCount);
		PlayerPrefs.SetInt ("Day", DateTime.Now.DayOfYear);
	}



	void Clicked(){
		isClicked = true;
		congratulation.SetActive (false);
		unityAdsManager.CallVideo ();

	}

	public void SortRoll(){
	

		int total = 0;
		UnityScript.Lang.Array arrayNotRare = new UnityScript.Lang.Array();
		for(int  k = 0; k < rareKites.Length; k++){
			arrayNotRare.Push(k);
		}
			
		
		UnityScript.Lang.Array arrayRare = new UnityScript.Lang.Array();
		for(int  j = 0; j < rareKites.Length; j++){
			arrayRare.Push(j);
		}			
			
		int totalKeys = nRare;
		int rand = 0;
		int newKey = 0;
		// Each slot rolls 0–2 and takes a pool index from arrayRare on 1 (one chance in three),
		// otherwise from arrayNotRare. The last slot always draws from arrayRare. Drawn entries
		// are removed so neither pool yields the same index twice, and rareKey ends as the last
		// slot filled from arrayRare.
		for(int i = 0; i < totalKeys ; i ++){
			if( total < nRare ) {
			
			
				rand = UnityEngine.Random.Range(0 , 3);
				if(rand==1){
					rand = UnityEngine.Random.Range (0, arrayRare.length );
					newKey = (int) arrayRare[rand];
					keyToSave[i] = newKey;
					rareKey = i;
					int rkite  = rareKites[newKey];
					sortArray[i] = rkite;
								
					arrayRare.RemoveAt(rand);
					total ++;
				}else{
					if(i < totalKeys -1  ){
						rand = UnityEngine.Random.Range (0, arrayNotRare.length);
						newKey = (int) arrayNotRare[rand];
						keyToSave[i] = newKey;
						sortArray[i] = rareKites[newKey];
						arrayNotRare.RemoveAt(rand);
					}
					else{
						rand = UnityEngine.Random.Range (0, arrayRare.length);
						newKey = (int) arrayRare[rand];
						keyToSave[i] = newKey;
						rareKey = i;
						sortArray[i] = rareKites[newKey];
						arrayRare.RemoveAt(rand);
					}
				}
				
			}else{
				rand = UnityEngine.Random.Range (0, arrayNotRare.length);
				newKey = (int) arrayNotRare[rand];
				keyToSave[i] = newKey;
				sortArray[i] = rareKites[newKey];
				arrayNotRare.RemoveAt(rand);
			}
		}

		// Redraws until the ticket slot differs from the coin slot, so the two are distinct
		// indices in 0–4.
		coinKey = UnityEngine.Random.Range(0, totalKeys);
		int tempRd = coinKey;
		while(tempRd == coinKey){
			tempRd = UnityEngine.Random.Range(0, totalKeys);
		}
		ticketKey =tempRd;

		InvokeRepeating ("StartRoll", .2F, .2F);
		unityAdsManager.prizeScreen.SetActive(true);
		unityAdsManager.prizeButton.interactable = true;
	}

	void StartRoll_Backup(){
		print("CountLoop: " + countLoop);
		if(countLoop != coinKey){
			int kiteIndex = sortArray[countLoop];
			Kite kite = scrAtribute.kiteArray[kiteIndex] as Kite;
			Texture2D pattern = mainScr.allKitePatterns[kite.textureIndex];
			unityAdsManager.kiteTexture.texture = pattern;
			unityAdsManager.kiteObj.SetActive(true);
			unityAdsManager.coinObj.SetActive(false);
			countLoop ++;
			if(  countLoop == sortArray.Length){
				countLoop= 0;
				coinKey = tmpCoinKey;
			}
				
		}else{
			tmpCoinKey = coinKey;
			coinKey = 999;
			unityAdsManager.kiteObj.SetActive(false);
			unityAdsManager.coinObj.SetActive(true);
				
				
		}
		unityAdsManager.myAudioSource.PlayOneShot( unityAdsManager.rollSound, 1F );
		

	}
	void StartRoll(){
		print("CountLoop: " + countLoop);
		int key = countLoop;
		// A coin or ticket frame does not advance countLoop. Its key is parked on 999 so the next
		// tick shows this slot's kite instead, and both keys are restored from the tmp copies when
		// the cycle wraps to 0.
		if( key == coinKey){
			tmpCoinKey = coinKey;
			coinKey = 999;
			unityAdsManager.kiteObj.SetActive(false);
			unityAdsManager.coinObj.SetActive(true);
		}else{
			if( key == ticketKey){
				tmpTicketKey = ticketKey;
			ticketKey = 999;
				unityAdsManager.kiteObj.SetActive(false);
				unityAdsManager.ticketObj.SetActive(true);
			}else{

				int kiteIndex = sortArray[countLoop];
				Kite kite = scrAtribute.kiteArray[kiteIndex] as Kite;
				Texture2D pattern = mainScr.allKitePatterns[kite.textureIndex];
				unityAdsManager.kiteTexture.texture = pattern;
				unityAdsManager.kiteObj.SetActive(true);
				unityAdsManager.coinObj.SetActive(false);
				unityAdsManager.ticketObj.SetActive(false);
				countLoop ++;
				if(  countLoop == sortArray.Length){
					countLoop= 0;
					coinKey = tmpCoinKey;
					ticketKey = tmpTicketKey;
				}

			}
		}
			
		unityAdsManager.myAudioSource.PlayOneShot( unityAdsManager.rollSound, 1F );
		
		
	}

	public void GetKite(){
		int lastCount;
		// countLoop already points past the kite on screen, so the previous index is taken,
		// wrapping to the last slot when countLoop is 0.
		if (countLoop == 0) {
			lastCount = sortArray.Length - 1;
		} else {
			lastCount = countLoop - 1;
		}
		saveLoad.GetKite (sortArray [lastCount],false);
		saveLoad.SaveKite ();
		saveLoad.NewLoadKite ();
		isClicked = false;
				
	}

	
	public void StopRoll(){
		CancelInvoke ("StartRoll");
	}
	
	void PanelClicked(){
		scrMenu.myAudioSource.PlayOneShot (scrMenu.acButton, 1F);
		congratulation.SetActive (false);
		
	}
}
