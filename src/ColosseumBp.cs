/*
 * Holds colosseum BP and counts its recovery down on the client. Once Bp, BpMax and RecoveryBpSec
 * are set, FixTimeForBpRecovery turns RecoveryBpSec (seconds until full) into a deadline measured
 * on Time.realtimeSinceStartup. UpdateOnClient, called repeatedly, then recomputes the seconds
 * left. It uses CalcUser.CalcLostBp to get the current BP and CalcUser.CalcBpRestTime to get the
 * time to the next point. The text properties only format the fields as they currently stand.
 */
using UnityEngine;

/**
  * コロシアムのBP情報
  */
public class ColosseumBp
{
	private int bp;
	private int bpMax;
	private int recoveryBpSec;
	private int recoveryTime;
	private int timeForBpRecoveryFull;
	private int restTimeForBpRecovery;
	private int timeForBpRecovery;

	public ColosseumBp()
	{
		bp = 0;
		bpMax = 0;
		recoveryBpSec = 0;
		recoveryTime = 0;
		timeForBpRecoveryFull = 0;
		restTimeForBpRecovery = 0;
		timeForBpRecovery = 0;
	}

	public int Bp {
		get { return bp; }
		set { bp = value; }
	}

	public int BpMax {
		get { return bpMax; }
		set { bpMax = value; }
	}

	public int RecoveryBpSec {
		get { return recoveryBpSec; }
		set { recoveryBpSec = value; }
	}

	public int RecoveryTime {
		get { return recoveryTime; }
		set { recoveryTime = value; }
	}

	public int TimeForBpRecovery {
		get { return timeForBpRecovery; }
		set { timeForBpRecovery = value; }
	}

	// 次のBP回復までの時間 (mm:ss)
	public string BpRecovery {
		get {
			// When BP is at or above the maximum, there is no countdown, so the text is empty.
			if (bp >= bpMax) {
				return string.Empty;
			}
			// For example, 125 seconds left gives "02:05".
			int minutes = restTimeForBpRecovery / 60;
			int seconds = restTimeForBpRecovery % 60;
			string text = minutes.ToString("00") + ":" + seconds.ToString("00");
			return text;
		}
	}

	// BP全回復までの時間 (hh:mm:ss)
	public string TimeForBpRecoveryRestText {
		get {
			int rest = timeForBpRecovery;
			string hourText, minuteText, secondText;

			// For example, 3725 seconds gives "01:02:05". For a negative value such as -30,
			// integer division gives 0 hours and 0 minutes, and the seconds are clamped, so the
			// text is "00:00:00". Hours above 99 print with three digits.
			int hours = rest / 3600;
			if (hours < 0) {
				hours = 0;
			}
			rest -= hours * 3600;

			int minutes = rest / 60;
			if (minutes < 0) {
				minutes = 0;
			}
			rest -= minutes * 60;

			int seconds = rest;
			if (seconds < 0) {
				seconds = 0;
			}

			hourText = hours.ToString("00");
			minuteText = minutes.ToString("00");
			secondText = seconds.ToString("00");
			string text = hourText + ":" + minuteText + ":" + secondText;
			return text;
		}
	}

	public string TimeForBpRecoveryRestMessage {
		get {
			string message = "BP全回復まであと" + TimeForBpRecoveryRestText;
			return message;
		}
	}

	public void FixTimeForBpRecovery()
	{
		// A value of zero or less clears the deadline, so UpdateOnClient leaves the state alone.
		if (recoveryBpSec <= 0) {
			timeForBpRecoveryFull = 0;
			restTimeForBpRecovery = 0;
			timeForBpRecovery = 0;
		} else {
			// The cast drops fractional seconds from the start time, so the deadline is in whole
			// seconds.
			timeForBpRecoveryFull = (int)Time.realtimeSinceStartup + recoveryBpSec;
			restTimeForBpRecovery = CalcUser.CalcBpRestTime(recoveryBpSec);
			timeForBpRecovery = recoveryBpSec;
		}
	}

	public void UpdateOnClient(float deltaTime)
	{
		// Only runs while a deadline is set; elapsed time comes from the real-time clock, not from
		// accumulated frame times.
		if (timeForBpRecoveryFull > 0) {
			timeForBpRecovery = timeForBpRecoveryFull - (int)Time.realtimeSinceStartup;
			int lostBp = CalcUser.CalcLostBp(timeForBpRecovery);
			// Once no BP is missing, BP is set to the maximum and all timers are cleared, so later
			// calls do nothing until FixTimeForBpRecovery runs again.
			if (lostBp <= 0) {
				bp = bpMax;
				timeForBpRecovery = 0;
				timeForBpRecoveryFull = 0;
				restTimeForBpRecovery = 0;
			} else {
				// BP is derived from the maximum minus the points still missing, not counted up.
				bp = bpMax - lostBp;
				restTimeForBpRecovery = CalcUser.CalcBpRestTime(timeForBpRecovery);
			}
		}
	}

	public void DumpLog()
	{
	}
}
