/*
 * Holds one timed event's state. The constructor that takes a start time works out when the event
 * ends and when the next one starts, and the query methods compare those instants with the current
 * clock. statusChanged is a flag that callers set and clear through its accessors.
 */
using System;

[System.Serializable]
public class DayEvent{
	private DateTime today;
	public DateTime eventEnd;
	public DateTime nextEvent;
	public int level;
	public int goal;
	public bool statusChanged;

	/// <summary>
	/// eventTime and eventInterval are in minutes. For a start of 10:00 with eventTime 30 and
	/// eventInterval 60, eventEnd is 10:30 and nextEvent is 11:30.
	/// </summary>
	public DayEvent(DateTime todayDate , int level , int goal , int eventInterval , int eventTime){
		today = todayDate;
		eventEnd = today.AddMinutes (eventTime);
		nextEvent = eventEnd.AddMinutes (eventInterval);
		this.level = level;
		this.goal = goal;
		statusChanged = true;
	}
	
	public DayEvent(DateTime nextEvent, DateTime eventEnd , int level , int goal ){
		this.eventEnd = eventEnd;
		this.nextEvent = nextEvent;
		this.level = level;
		this.goal = goal;
		statusChanged = true;
	}
	
	public int getLevel(){
		return level;
	}

	public bool isEventOn(){
		DateTime now = DateTime.Now;
		if ( DateTime.Compare(now , eventEnd) < 0) {		
			return true;
		} else {
			return false;
		}

	}

	public string minutesRemain(){

		DateTime now = DateTime.Now;
		TimeSpan span = eventEnd.Subtract( now );
		return ((int)span.TotalMinutes).ToString("00") + ":" + span.Seconds.ToString("00");
	}

	public string timeToNextEvent(){
		DateTime now = DateTime.Now;
		TimeSpan span = nextEvent.Subtract( now );
		
		return ((int)span.TotalMinutes).ToString("00") + ":" + span.Seconds.ToString("00");

	}


	public bool getstatusChanged(){
		return statusChanged;
	}

	public void setStatusChanged(bool status){
		this.statusChanged = status;
	}
}
