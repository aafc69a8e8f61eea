/*
 * Plays a coin burst each time the object is enabled. Every 0.05 s it sounds a clip and activates
 * the next child. Once all children are shown it waits one second, hides them all and disables
 * itself, so the next enable replays the burst from the first child.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class coinFX : MonoBehaviour{

	private GameObject[] coins; 
	private int totalCoins = 0;
	private int count = 0;

	public AudioClip soundCoin;
	public AudioSource myAudioSource;

	void Start(){
		totalCoins = transform.childCount;
		coins = new GameObject[totalCoins];
		GetObjs ();
	}

	void OnEnable(){

		InvokeRepeating ("Animate", 0, .05F);

	}

	void Animate(){
		myAudioSource.PlayOneShot( soundCoin, 1F);
		coins [count].SetActive (true);
		count++;
		if (count == totalCoins) {
			CancelInvoke ("Animate");
			count = 0;
			StartCoroutine(DisableAll());
		}

	}

	void GetObjs(){
		for (int i = 0;i<transform.childCount;i++){
			coins[i] = transform.GetChild(i).gameObject;
		}
	}

	IEnumerator DisableAll(){

		yield return new WaitForSeconds(1);
		for(int i = 0; i < totalCoins;i++){
			coins[i].SetActive(false);
		}
		this.gameObject.SetActive (false);

	}


}
