/*
 * Drives one row of a score table in the UI. It keeps a score counter, writes that score and a
 * display name into the row's "points" and "name" child texts, and moves the row vertically.
 * Callers store a target height with setNextPosition and call animation every frame so the row
 * eases toward it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class  EventScoreSlot {

	private int score;
	private Image gui;
	private string[] name;
	private int nextPosition;
	public bool isPlayer;

	public EventScoreSlot(Image gui , bool isPlayer){
		score = 0;
		this.gui = gui;
		this.isPlayer = isPlayer;
		// The player's slot gets a one-item name pool: the text before the first separator in the
		// saved options string, or a fixed default when nothing is saved. Other slots draw from
		// the built-in list.
		if (isPlayer) {
			string temp = null;
			if (PlayerPrefs.HasKey("optionsValues")){
				
				string  optionsValues = PlayerPrefs.GetString("optionsValues");
				string[] Options = optionsValues.Split('£');
				temp = Options[0];
					
				}else{
					
					temp = "Player";
					
				}
		
			name = (string[])(new UnityScript.Lang.Array(new object[]{temp})).ToBuiltin(typeof(string));
		}else{
		
		name =  (string[])(new UnityScript.Lang.Array(new object[]{"aLaN","Alex_123","ALIC3","aNa","ArthuR","Arya","BAR3ARA","Bia","Bruno","C4IO","Camilinha","ChuckN","Claudivan","CorujaSonambuala","DanielFox","Danilo","David","DeXter","Di&go","Esmeralda","Erika","Gabii","George28","GIAN","Gus74vo","H4rry","%Henrique%","Igor","Isalinda","Jake","Jonas33","JorgeTuke","Josh","Juannito","Kelvinson","KiteKiller","Kora","Thiago","Leonardo","LehRockBacon","Larissal","Laurinha","Marceline","Megg","miguel","Nikole","Pablito","Paty","Powl","ReiDasPipas","Renan","Nazitos","Samuca","SaRaHh","Sofia","Tadeu","thommy","Tony55","VIC70R"})).ToBuiltin(typeof(string));
		}
	}


	public void increaseScore() {
		score++;
		Text t = gui.transform.Find("points").GetComponent<Text>();
		t.text = "" + score;
	}
	
	public int getScore() {
		return score;
	}
	
	public void setPosition(int posY) {
		Vector2 pos = gui.rectTransform.anchoredPosition;
		pos.y = posY;
		gui.rectTransform.anchoredPosition = pos;
		
	}
	
	public int getYPosition() {
		return (int)gui.rectTransform.anchoredPosition.y;
	}
	
	public void setNextPosition(int pos) {
		this.nextPosition = pos;
	}
	
	public int getNextPosition() {
		return nextPosition;
	}
	
	public void animation() {
		float x = gui.rectTransform.anchoredPosition.y;
		// Each frame covers a share of 15 × deltaTime of the remaining distance. At y 0, target
		// 100 and deltaTime 0.02, the row lands at 30.
		x = Mathf.Lerp(x , nextPosition , 15 * Time.deltaTime);
		Vector2 pos = gui.rectTransform.anchoredPosition;
		pos.y = x;
		gui.rectTransform.anchoredPosition = pos;
		
	}


	
	public void setName() {

		Text t = gui.transform.Find("name").GetComponent<Text>();
		int rand = UnityEngine.Random.Range(0,name.Length);
		t.text = name[rand];
		
		Text t2 = gui.transform.Find("points").GetComponent<Text>();
		t2.text = "0";
	}		
}
