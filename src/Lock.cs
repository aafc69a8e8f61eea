using UnityEngine;
using System;

[System.Serializable]
public class Lock : MonoBehaviour
{
	public GameObject lockPanel;

	private string locked;
	private DateTime today;
	private DateTime installedDate;

	public void Start ()
	{
		//Check if app is locked
		if (PlayerPrefs.HasKey ("AppLocked")) {
			locked = PlayerPrefs.GetString ("AppLocked");

			if (locked == "True")
				lockPanel.SetActive (true); //Active panel to block right clicks
		} else {
			locked = "False";
			PlayerPrefs.SetString ("AppLocked", locked);
		}

		//Today
		today = DateTime.Now;

		//instaleld date
		if (PlayerPrefs.HasKey ("installedDate")) {
			string sInstallDate = PlayerPrefs.GetString ("installedDate");
			DateTime.TryParse (sInstallDate, out installedDate);
			
		} else {
			PlayerPrefs.SetString ("installedDate", today.ToString ()); //Save install date
			installedDate = today;
		}

		//Check days that have passed
		int daysPassed = (today - installedDate).Days;
		if (daysPassed  > 20 || daysPassed < 0) {
			locked = "True";
			PlayerPrefs.SetString ("AppLocked", locked);
			lockPanel.SetActive (true); //Active panel to block right clicks
		}
	}
}
