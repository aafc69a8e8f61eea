using UnityEngine;

[System.Serializable]
public class Stats : MonoBehaviour {

	//Counted by the bots (BotScr) on /Canvas/_MainScript
	public int cut;
	public int grab;
}
