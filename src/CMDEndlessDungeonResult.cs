/*
 * Plays the endless dungeon result animation as a dialog, driven one step per frame by the SEQ
 * state machine in Update. ShowGUI resets the widgets and starts the sequence. A rolling counter
 * then lands on the final score, and a score above the previous best also updates the max text and
 * shows a pulsing New badge. The sequence then notifies gb2Script and idles until ChangeEnd
 * reveals either the Next or Close button.
 */
using UnityEngine;

public class CMDEndlessDungeonResult : CommonDialog {

	/// <summary>
	/// NONE is the state before ShowGUI runs. SEND_WAIT and END do nothing, so the sequence only
	/// leaves SEND_WAIT when ChangeEnd is called.
	/// </summary>
	private enum SEQ{
		NONE,
		INIT,
		WAIT,
		ROLL,
		STOP,
		CHANGE,
		NEW,
		SEND,
		SEND_WAIT,
		END
	};

	[SerializeField] GameStringsFont	TEXT_MAX;
	[SerializeField] GameStringsFont	TEXT_NOW;
	[SerializeField] GameObject			ScoreEfcMAX;
	[SerializeField] GameObject			ScoreEfcNOW;
	[SerializeField] GameObject			BtnClose;
	[SerializeField] GameObject			BtnNext;
	[SerializeField] GameObject			New;
	
	/// <summary>
	/// next decides which button ChangeEnd reveals.
	/// </summary>
	public int			score;
	public int			oldMaxScore;
	public bool			next;
	public GameBattle2	gb2Script;

	private SEQ			mSeq;
	private float		fTimer;
	private int			numRoll;
	
	public static CMDEndlessDungeonResult instance;
	
	/// <summary>
	/// Awake publishes the live dialog through the static instance, and OnDestroy clears it again.
	/// </summary>
	protected override void Awake(){
		instance = this;
		base.Awake();
	}

 	public void OnDestroy(){
 		base.OnDestroy();
		instance  = null;
		gb2Script = null;
		Util.ex2dGoClear(this.gameObject);
		Util.ex2dGoClear(TEXT_MAX.gameObject);
		Util.ex2dGoClear(TEXT_NOW.gameObject);
		Util.ex2dGoClear(ScoreEfcMAX);
		Util.ex2dGoClear(ScoreEfcNOW);
		Util.ex2dGoClear(BtnClose);
		Util.ex2dGoClear(BtnNext); 
		Util.ex2dGoClear(New);
 	}
	
	void SetCommonUI(){
		ScoreEfcMAX.SetActive( false );
		ScoreEfcNOW.SetActive( false );
		BtnClose.SetActive(	false );
		BtnNext.SetActive(	false );
		New.SetActive( false );
		// A negative old max is shown as 0, so any positive score then counts as a new record.
		oldMaxScore  = oldMaxScore < 0 ? 0 : oldMaxScore;
		TEXT_MAX.text = oldMaxScore.ToString();
		mSeq = SEQ.INIT;
	}
	
	protected override void Update (){
		base.Update();
		switch( mSeq )
		{
			default : break;
			case SEQ.INIT:
				fTimer = 1f;
				mSeq   = SEQ.WAIT;
				break;
				
			case SEQ.WAIT:
				fTimer -= Time.deltaTime;
				if( fTimer <= 0f )
				{
					// Each frame subtracts 111, giving 888, 777 and so on down to 111. The next
					// step reaches 0 and resets to 999, so the counter cycles until the 0.8 s run
					// out.
					numRoll = 999;
					fTimer = 0.8f;
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP,true, false, 3 );
					mSeq = SEQ.ROLL;
				}
				break;
				
			case SEQ.ROLL :
				fTimer -= Time.deltaTime;
				if( fTimer > 0 )
				{
					numRoll -= 111;
					if( numRoll <= 0 )
					{
						numRoll = 999;
					}
					TEXT_NOW.text = numRoll.ToString();
				}
				else
				{
					mSeq = SEQ.STOP;
				}
				break;
				
			case SEQ.STOP :
				TEXT_NOW.text = score.ToString();
				ScoreEfcNOW.SetActive( true );
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_SCORE_SKIP, false, false, 3 );
				// Stops the looping count-up sound started when WAIT ended.
				GameSoundManager.Instance.stopLoopSe();
				// The test is strictly greater, so a tie skips CHANGE and NEW and goes straight to
				// SEND after 1 s.
				if( score > oldMaxScore )
				{
					fTimer = 0.8f;
					mSeq = SEQ.CHANGE;
				}
				else
				{
					fTimer = 1f;
					mSeq = SEQ.SEND;
				}
				break;
			
			case SEQ.CHANGE :
				fTimer -= Time.deltaTime;
				if( fTimer <= 0 )
				{
					TEXT_MAX.text = score.ToString();
					ScoreEfcMAX.SetActive( true );
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_SCORE_SKIP, false, false, 3 );
					fTimer = 0.5f;
					mSeq = SEQ.NEW;
				}
				break;
			
			case SEQ.NEW :
				fTimer -= Time.deltaTime;
				if( fTimer <= 0 )
				{
					New.SetActive( true );
					// When this scale finishes, iTween calls ScaleUp by name on this object, which
					// starts the badge pulse.
					iTween.ScaleTo( New, iTween.Hash("x",1f,"y",1f,"time",0.3f,"oncomplete","ScaleUp","oncompletetarget",this.gameObject) );
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_WORLD_RANK_IN, false, false, 3 );
					fTimer = 1f;
					mSeq = SEQ.SEND;
				}
				break;
			
			case SEQ.SEND :
				fTimer -= Time.deltaTime;
				if( fTimer <= 0 )
				{
					// Hands control back to GameBattle2, and the sequence then waits in SEND_WAIT.
					gb2Script.pushAnimEndEndlessDungeonResult();
					mSeq = SEQ.SEND_WAIT;
				}
				break;
			
			case SEQ.SEND_WAIT :
				break;
			
			case SEQ.END:
				break;
		}
	}
	
	public override void ShowGUI (){
		SetCommonUI();
		base.ShowGUI();
	}
	
	/// <summary>
	/// Pops the chosen button in from scale 0.1 with a spring ease.
	/// </summary>
	public void ChangeEnd(){
		GameObject go;
		if( next ){
			go = BtnNext;
		}else{
			go = BtnClose;
		}
		go.SetActive(true);
		go.transform.localScale = Vector3.one * 0.1f;
		iTween.ScaleTo( go, iTween.Hash("x",1f,"y",1f,"time",0.3,"easeType","spring"));
		mSeq = SEQ.END;
	}
	
	private void Close(){
		ClosePanel(true);
	}
	
	/// <summary>
	/// ScaleUp and ScaleDown trigger each other through oncomplete, pulsing New between scale 1.0
	/// and 1.2 over 1 s per half for as long as the object exists.
	/// </summary>
	private void ScaleUp(){		
		iTween.ScaleTo( New, iTween.Hash("x",1.2f,"y",1.2f,"time",1f,"oncomplete","ScaleDown","easetype",iTween.EaseType.easeOutSine,"oncompletetarget",this.gameObject) );
	}
	private void ScaleDown(){
		iTween.ScaleTo( New, iTween.Hash("x",1f,"y",1f,"time",1f,"oncomplete","ScaleUp","easetype",iTween.EaseType.easeOutSine,"oncompletetarget",this.gameObject) );
	}
}
