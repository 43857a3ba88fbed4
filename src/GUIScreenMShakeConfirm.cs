/*
 * Runs the confirm step of a shake with a user chosen from a shared list. The player confirms, a
 * select request goes to the server, and the screen then polls for the partner's decision every
 * three seconds under a 30-second countdown; on timeout it sends a cancel. m_seq is the state
 * machine. Update, the button handlers and the API callbacks, which are named by string, all read
 * and set it. The chosen user is the index ShakeMonsterSelectUser into masterDataManager's shake
 * user list.
 */
using UnityEngine;

public class GUIScreenMShakeConfirm : GUIScreen
{
	/// <summary>
	/// Declaration order matters: UIReturn treats every state from SELECT_CONNECT onward as having
	/// a request in flight.
	/// </summary>
	public enum _SEQ_MSHAKE_CONFIRM
	{
		_SEQ_MSHAKE_CONFIRM_SELECT_INIT = 0,
		_SEQ_MSHAKE_CONFIRM_SELECT,
		_SEQ_MSHAKE_CONFIRM_SELECT_CONNECT,
		_SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_INIT,
		_SEQ_MSHAKE_CONFIRM_MATCHING_POLLING,
		_SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_CONNECT,
		_SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT,
	};
	private const float _POLLING_INTERVAL_TIME	= 3.0f;

	[SerializeField] GameObject		confBtnYes	= null;
	[SerializeField] GameObject		confBtnNo	= null;
	[SerializeField] GameStringsFont confText	= null;
	[SerializeField] GameObject		UserInfoItem= null;
	[SerializeField] GameStringsFont TIMER		= null;

	public static GUIScreenMShakeConfirm instance = null;

	/// <summary>
	/// Only Update, the API callbacks and the back button move m_seq forward; the buttons check it so a second tap
	/// while a request is in flight does nothing.
	/// </summary>
	_SEQ_MSHAKE_CONFIRM     m_seq;
	/// <summary>
	/// Seconds since the last poll. POLLING_INIT seeds it with 3.0, so the first poll goes out on
	/// the next frame.
	/// </summary>
	private 	float		pollingInterval;
	/// <summary>
	/// Set when the back button starts a cancel. It blocks repeat taps and tells shakeCancelSuccess
	/// to leave the screen.
	/// </summary>
	bool                    bBtn;
    /// <summary>
    /// Countdown in seconds, reset to 30 each time polling starts.
    /// </summary>
    float                   timer   = 30.0f;

	protected override void Awake()
	{
		base.Awake();
		m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_INIT;
		instance = this;
    }

    protected void OnDestroy()
    {
		instance = null;
	}

    private void SetCommonUI()
	{
 		if(GUIManager.IsLoadedGUI("UIMShakeConfirm") == true){

            // The user card is display-only, so its colliders are disabled and it takes no taps.
            GameObject userInfo = Instantiate(Resources.Load("Screen/UIMShakeUserInfoBase"), UserInfoItem.transform.position, UserInfoItem.transform.rotation) as GameObject;
            userInfo.transform.parent = UserInfoItem.transform;
            userInfo.GetComponent<GUICollider>().enabled = false;
            userInfo.GetComponent<BoxCollider>().enabled = false;

            // An index of -1 or one past the list end sends the player back instead of filling the
            // card.
            if( masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length <= masterDataManager.Instance.shakeData.ShakeMonsterSelectUser
                || 0 > masterDataManager.Instance.shakeData.ShakeMonsterSelectUser )
            {
                GUIMain.BackScreen();
            }
            else
            {
                userInfo.GetComponent<GUIScreenMShakeUserInfo>().SetListInfo(masterDataManager.Instance.shakeData.shakeMonsterUserListItems[masterDataManager.Instance.shakeData.ShakeMonsterSelectUser]);
            }

            confText.text = "シェイクしますか？";
        }
        // The countdown stays hidden until waiting for the partner begins.
        if(null != TIMER)
        {
            TIMER.gameObject.SetActive(false);
        }
    }

	public override void ShowGUI()
    {
        SetCommonUI();
		base.ShowGUI();
	}

	public override void HideGUI()
    {
		base.HideGUI();
	}

	protected override void Update()
    {
		base.Update();

		switch(m_seq)
        {
		case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_INIT:
            {
                // The first Update goes straight to SELECT. From there only btnOk or the back
                // button move on.
                m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT;
            }
			break;

        case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT:
            break;

        case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_CONNECT:
            break;

		case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_INIT:
			{
                // The buttons are hidden while waiting, so btnOk and btnCancel can't be reached
                // again. Only UIReturn can leave.
                confText.text = "相手の選択を待っています\nしばらくお待ちください";
                confBtnYes.SetActive(false);
                confBtnNo.SetActive(false);
                if(null != TIMER)
                {
                    TIMER.gameObject.SetActive(true);
                }
                timer   = 30.0f;
                pollingInterval	= 3.0f;
				m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING;
            }
			break;

		case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING:
			{
				pollingInterval	+= Time.deltaTime;
				if(pollingInterval >= _POLLING_INTERVAL_TIME){
					// Moving to POLLING_CONNECT holds further polls until matchingSuccess or
					// matchingError answers.
					APIAgent.Instance.Access(
						APIAccessId.SHAKE_MONSTER_WAIT_RESULT,
						this, "matchingSuccess", "matchingError", null, false ,false);

					m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_CONNECT;
				}
			}
			break;

		case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_CONNECT:
        case _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT:
			break;
		}


		// The countdown runs while TIMER is visible, through all polling states, and stops once
		// TIME_OUT is set. The dialog and cancel therefore fire only once. Example: at 60 fps, 30
		// seconds is about 1800 frames. The display truncates, so 29.7 shows as "29".
		if((null != TIMER) && (TIMER.gameObject.activeSelf == true) && (m_seq != _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT))
        {
            timer -= Time.deltaTime;
            if(timer <= 0.0f)
            {
                timer = 0.0f;
                GUIMain.ShowCommonDialog( null, "ShakeConfirmTimeOutDialog");

                APIAgent.Instance.Access(
                    APIAccessId.SHAKE_MONSTER_CANCEL,
                    this, "shakeCancelSuccess", "shakeCancelError", null, false ,false);

                m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT;
            }
            TIMER.text = ((int)timer).ToString();
        }
	}

	// screen button control

	private void btnOk()
	{
        // Accepts only a first tap in SELECT with a real selection.
        if( (_SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT == m_seq) 
            && (masterDataManager.Instance.shakeData.ShakeMonsterSelectUser != -1) )
        {
			APIAccessParameter param = new APIAccessParameter();

			param.m_nShakeMonsterTargetUserId	= masterDataManager.Instance.shakeData.shakeMonsterUserListItems[ masterDataManager.Instance.shakeData.ShakeMonsterSelectUser ].UserId;

			APIAgent.Instance.Access(
				APIAccessId.SHAKE_MONSTER_SELECT_USER,
				this, "userSelectSuccess", "userSelectError", param, false ,false);

			// SELECT_CONNECT makes further taps on btnOk do nothing until userSelectSuccess or
			// userSelectError resolves it.
			m_seq	= _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_CONNECT;
		}
	}

	private void btnCancel()
	{
		if(_SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT == m_seq){
			GUIMain.BackScreen();
		}
	}

	// Base UI Control

	public void UIReturn()
    {
        if(bBtn)
        {
            return;
        }
        // TIME_OUT is set before the cancel goes out. Late poll responses are then ignored and the
        // countdown stops. Leaving the screen waits for shakeCancelSuccess.
        if(m_seq >= _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_CONNECT)
        {
            bBtn = true;
            m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT;

		    APIAgent.Instance.Access(
                APIAccessId.SHAKE_MONSTER_CANCEL,
                this, "shakeCancelSuccess", "shakeCancelError", null, false ,false);
        }
        else
        {
		    // Before any request, going back needs no server call.
		    GUIMain.BackScreen();
        }
	}


	// API response

    void shakeCancelSuccess()
    {
		// Runs after both back-button and timeout cancels, but it leaves the screen only for the
		// back button. After a timeout the dialog stays on this screen.
		MonsterManager.Instance.setMonsterManagerData();

        if(bBtn)
        {
            bBtn = false;
		    GUIMain.BackScreen();
        }
    }

    void shakeCancelError()
    {
        // Clears the guard so the back button can send the cancel again. m_seq is still TIME_OUT,
        // so UIReturn takes the cancel branch once more.
        bBtn = false;
    }

	private void UIHelp(){
		if(GUITitle.instance.checkTitleHelp()){
			GUITitle.instance.ButtonHelp();
		}
	}

	void userSelectSuccess()
    {
		// The state check drops a response that arrives after the player has already left
		// SELECT_CONNECT.
		if(m_seq == _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_CONNECT){
			m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_INIT;
		}
	}

	void userSelectError()
    {
		if(m_seq == _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT_CONNECT){
			// Returns to SELECT with the buttons still shown, so the player can retry or cancel.
			m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_SELECT;
		}
	}

    void matchingSuccess()
    {
		// Acts only while a poll is outstanding. Responses that arrive after a timeout or
		// back-button cancel are dropped.
		if( (m_seq == _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_CONNECT)
            && (m_seq != _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT) ){

            switch(masterDataManager.Instance.shakeData.ShakeMonsterStatus)
            {
                // シェイク成功
                case ShakeData.SHAKE_STATUS.SUCCESS:
                    MonsterManager.Instance.setMonsterManagerData();

                    // Only the first result detail is used for the animation.
                    masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData = masterDataManager.Instance.shakeData.shakeMonsterResultDetails[0];

                    GUIScreenAnimation.shakeTest = true;

                    int nMonsterId = masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData.ShakeMonsterId;
                    int nRarity = MonsterManager.GetMonsterParamByMID (nMonsterId).rarity;

                    // Fresh single-entry lists, so the animation screen shows exactly this one
                    // monster.
                    GUIScreenAnimation.monsterIDs = new System.Collections.Generic.List<int>();
                    GUIScreenAnimation.monsterRares = new System.Collections.Generic.List<int>();

                    GUIScreenAnimation.monsterIDs.Add(nMonsterId);
                    GUIScreenAnimation.monsterRares.Add(nRarity);

                    GUIScreenMonsterShakeSSAnimation.shakenMonster1ID = masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData.PlayerLeaderMonsterId;
                    GUIScreenMonsterShakeSSAnimation.shakenMonster2ID = masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData.PartnerLeaderMonsterId;
                    GUIScreenMonsterShakeSSAnimation.changeMonsterID = masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData.ShakeMonsterId;

                    GUIMain.GoScreen("UIMonsterShakeSSAnimation");
                    break;
                // シェイク失敗
                case ShakeData.SHAKE_STATUS.INVALID:
                    GUIMain.GoScreen("UIMShakeMatchError");
                    break;
                // まだ決まっていない
                default:
                    // Undecided: reset to 0 so the next poll waits a full three seconds. The
                    // countdown keeps running meanwhile.
                    pollingInterval = 0.0f;
                    m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING;
                    break;
                    
            }
		}
	}

    void matchingError()
    {
		if( (m_seq == _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_CONNECT)
            && (m_seq != _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING_TIME_OUT) ){

            // A failed poll retries three seconds later. The timeout still bounds the total wait.
            pollingInterval = 0.0f;
            m_seq = _SEQ_MSHAKE_CONFIRM._SEQ_MSHAKE_CONFIRM_MATCHING_POLLING;
		}
	}

}
