/*
 * Drives a short weekly evolve tutorial as a state machine that Update advances every frame. It
 * darkens the screen and requests colosseum info, and the API callbacks choose between showing a
 * popup and going straight to fade-out. The popup's completion also leads to fade-out, after which
 * the mask is cleared and the component destroys itself.
 */
using UnityEngine;



public class GUITutorialWeeklyEvolve : MonoBehaviour
{
	private enum WEEKLYEVO_TUT_SEQ
	{
		INIT = 0,
		START,
		DROPEGG,
		POPUP,
		FADEOUT,
		FINISH,
		NULL
	};

	SsSprite dropEggSpr;

	WEEKLYEVO_TUT_SEQ seq;
	int seqwrk;
	float elapsed;

	GUITutorialImagePlayer gotoWeekWin;

	void Start () 
	{
		seq = WEEKLYEVO_TUT_SEQ.INIT;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float delta = Time.deltaTime;
		elapsed += delta;
		this.ProcTutorial();
	}

	void Init()
	{
	}

	public void GoToWeek()
	{
	}
	

	void ProcTutorial()
	{
		switch (seq)
		{
		case WEEKLYEVO_TUT_SEQ.INIT:
			Init();
			GUIScreenStageCommon.commonInst.MaskTo(0.8f);
			seq = WEEKLYEVO_TUT_SEQ.START;
			elapsed = 0;
			break;
		case WEEKLYEVO_TUT_SEQ.START:
			elapsed = 0;
			seqwrk = 0;
			ConnectColosseumStatus();
			// NULL has no case, so the machine idles here until cbSuccess or cbError sets the next
			// state.
			seq = WEEKLYEVO_TUT_SEQ.NULL;
			break;
		case WEEKLYEVO_TUT_SEQ.POPUP:
			// seqwrk guards the popup, so it is instantiated only once while the state waits for
			// onComplete.
			if (seqwrk == 0)
			{
				GameObject gotoWeek = GameObject.Instantiate(Resources.Load("CommonUI/Stage/Tutorial/TutorialGotoWeek")) as GameObject;
				gotoWeekWin = gotoWeek.GetComponent<GUITutorialImagePlayer>();
				gotoWeekWin.onComplete += (int x) =>
				{
					seq = WEEKLYEVO_TUT_SEQ.FADEOUT;
					seqwrk = 0;
					elapsed = 0;
				}; 
				seqwrk ++;
			}
			break;
		case WEEKLYEVO_TUT_SEQ.FADEOUT:
			if (seqwrk == 0)
			{
				seq = WEEKLYEVO_TUT_SEQ.FINISH;
			}
			break;
		case WEEKLYEVO_TUT_SEQ.FINISH:
			GUIScreenStageCommon.commonInst.MaskTo(0.0f);
			Destroy(this);
			seq = WEEKLYEVO_TUT_SEQ.NULL;
			break;
		}
	}

	void ConnectColosseumStatus ()
	{
		// The callbacks are named by string, so renaming cbSuccess or cbError breaks them.
		APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_GET_INFO,this,"cbSuccess","cbError");
	}

	void cbSuccess ()
	{
		if (masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus != ColosseumLeagueHeader.OPEN_STATUS.NONE)
		{
			seq = WEEKLYEVO_TUT_SEQ.POPUP;
		}else
		{
			seq = WEEKLYEVO_TUT_SEQ.FADEOUT;
		}
		seqwrk = 0;
		elapsed = 0;
	}

	/// <summary>
	/// On error the tutorial ends without the popup, clearing the mask.
	/// </summary>
	void cbError ()
	{
		seq = WEEKLYEVO_TUT_SEQ.FADEOUT;
		seqwrk = 0;
		elapsed = 0;
	}
}
