/*
 * Stores one level's progress: an unlock flag, a price, the best score and the best time as a
 * TimeSpan string. The setters keep only improvements, and a zero time counts as unset.
 */
using System;

using UnityEngine;

[System.Serializable]
public class LevelData  {
	public bool unlocked;
	public string bestTime;
	public int bestScore;
	public int price;


	public virtual void setBestTime (String stringTime) {

		TimeSpan newTime = TimeSpan.Parse (stringTime);
		TimeSpan oldTime = TimeSpan.Parse (this.bestTime);

        if (newTime.CompareTo(oldTime) < 0 || oldTime.Equals(TimeSpan.Zero)) {
          	this.bestTime = stringTime;
		}
	}

	public virtual String getBestTime() {

		TimeSpan validTime = TimeSpan.Parse(this.bestTime);
		// "00:01:05" becomes "01'05''"; the hours are dropped.
		return validTime.Minutes.ToString("00")+"'"+ validTime.Seconds.ToString("00")+"''";
	}

	public virtual void setBestScore(int newScore) {
        if (newScore > this.bestScore) {
			this.bestScore = newScore;
		}
	}

	public virtual String getBestScore() {
		 return this.bestScore.ToString();
	}



	public virtual String getScoreToRanking() {
		TimeSpan validTime = TimeSpan.Parse(this.bestTime);
		// 1:05.250 with score 300 becomes "0105250,300".
		return validTime.Minutes.ToString("00")+validTime.Seconds.ToString("00")+validTime.Milliseconds.ToString("000")+","+this.bestScore;
	}

}
