/*
 * Shows a countdown on two sprite fonts, either for a stage from stageData or, when stageData is
 * null, from worldQuestData minutes. InitTime chooses the prefix, layout and starting seconds;
 * Update then formats mSs and lowers it by frame time. Once the count reaches zero, OnTimerZero
 * fires once after a further five seconds.
 */
using UnityEngine;
using System;

public class RemainingTimer : MonoBehaviour
{
	public Action OnTimerZero;

	private float mSs = 0;
	private exSpriteFont exsfont,exsfont2;
	private exSpriteBorder hukudashi;
	private bool timerZeroCalled;
	private bool isString = false;
	private string prefix = string.Empty;

	private float waitToCall = 5f;
	
	void Start ()
	{
		timerZeroCalled = false;
		exsfont = transform.Find("TimerNumber").GetComponent<exSpriteFont>();
		exsfont2 = transform.Find("TimerText").GetComponent<exSpriteFont>();
		hukudashi = transform.Find("Hukidashi").GetComponent<exSpriteBorder>();
	}

	public void InitTime(UserStageData stageData)
	{
		if(exsfont2 == null)
		{
			exsfont = transform.Find("TimerNumber").GetComponent<exSpriteFont>();
			exsfont2 = transform.Find("TimerText").GetComponent<exSpriteFont>();
			hukudashi = transform.Find("Hukidashi").GetComponent<exSpriteBorder>();
		}

		Debug.Log("remainingTime "+masterDataManager.Instance.worldQuestData.remainingTime);

		if (stageData != null)
		{
			prefix = "解放まであと";
			mSs = stageData.remainingTime;

			// Over a day (86,400 seconds), the preformatted remainingTimeForOpen string is shown
			// and Update stops refreshing the text.
			if (mSs > 60 * 60 * 24)
			{
				isString = true;
				exsfont2.text = prefix;
				exsfont.text = stageData.remainingTimeForOpen;
				Util.SetLocalX(exsfont2.transform, 44.72151f);
				Util.SetLocalX(exsfont.transform, 52.37334f);

				if (hukudashi != null)
				{
					hukudashi.width = 240f;
				}
			}
			else
			{
				Util.SetLocalX(exsfont2.transform, 11.08966f);
				Util.SetLocalX(exsfont.transform, 22.55046f);

				if (hukudashi != null)
				{
					hukudashi.width = 320f;
				}
			}
		}
		else
		{
			mSs = masterDataManager.Instance.worldQuestData.remainingTime * 60;
			prefix = "終了まであと";
		}

		// Rearms the one-shot zero callback and its five-second delay for a new countdown.
		timerZeroCalled = false;
		waitToCall = 5f;
	}

	void Update ()
	{
		if(isString) return;

		int s,m,h;
		// The result is hours:minutes:seconds held in s, h and m; for example, mSs 3725 gives h 62
		// and m 5, then s 1 and h 2, shown as 01:02:05.
		h = (int)mSs / 60;
		m = (int)mSs % 60; 

		s = h / 60; h %= 60;

		if (s <= 0 && h <= 0 && m <= 0)
		{
			s = h= m = 0;

			if (!timerZeroCalled && OnTimerZero != null)
			{
				if (waitToCall <= 0f)
				{
					OnTimerZero();
					timerZeroCalled = true;
				}

				waitToCall -= Time.deltaTime;
			}
		}

		string str =   String.Format("{0:00}",s) + ":" 
			+ String.Format("{0:00}",h) + ":" 
				+ String.Format("{0:00}",m);

		exsfont2.text = prefix;
		exsfont.text = str;
	
		mSs -= Time.deltaTime;
	}
}
