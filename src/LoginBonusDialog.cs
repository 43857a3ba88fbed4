/*
 * Shows one continuous login bonus. Awake shows the GUI, takes the next bonus record from user
 * data, finds the optional text fonts and fills them. When the window has opened, the stamp
 * animation is turned on, and a coroutine waits for it to reach frame 6 before playing the item
 * sound.
 */
using UnityEngine;
using System.Collections;

public class LoginBonusDialog : CommonDialog
{
	[SerializeField]
	GameObject TXT_DESCRIPTION = null;
	GameStringsFont TXT_DESCRIPTION_Font = null;
	
	[SerializeField]
	GameObject TXT_LIST = null;
	GameStringsFont TXT_LIST_Font = null;
	
	[SerializeField]
	GameObject TXT_LIST_BK = null;
	GameStringsFont TXT_LIST_BK_Font = null;
    
	[SerializeField]
	GameObject ClearStumpSSAnim = null;

	// 表示中のログインボーナスデータ.
	ContinuationLoginBonusData Data = null;

	//
	// MonoBehaviour.
	//
	protected override void Awake()
	{
		base.Awake();
	
		Debug.Log("LoginBonus show gui");
	
		base.ShowGUI();

		// 最初に表示データを取得しておく.
		Data = masterDataManager.Instance.userEtcData.PopContinuationLoginBonusData();

		SetCommonUI();
	}

	private void SetCommonUI()
	{
		Debug.Log("LoginBonus SetCommonUI");

		transform.position = new Vector3( 0.0f, 0.0f, -500.0f );

		if( TXT_DESCRIPTION != null ){
			// Each font is looked up only when its object is assigned, so a missing text object is
			// skipped later rather than written.
			TXT_DESCRIPTION_Font = TXT_DESCRIPTION.GetComponent<GameStringsFont>();
		}

		if( TXT_LIST != null ){
			TXT_LIST_Font = TXT_LIST.GetComponent<GameStringsFont>();
		}

		if( TXT_LIST_BK != null ){
			TXT_LIST_BK_Font = TXT_LIST_BK.GetComponent<GameStringsFont>();
		}

		UpdateText();
	}

	protected override void WindowOpened()
    {
        base.WindowOpened();
        
        // スタンプの音を鳴らす
        if (ClearStumpSSAnim != null) {
            ClearStumpSSAnim.SetActive(true);
            // The 6 is an animation frame number, not seconds.
            StartCoroutine(PlayStampSoundCoroutine(6.0f));
        }
    }
    
	IEnumerator PlayStampSoundCoroutine(float delayFrameNum)
    {
        // The loop yields once per frame until AnimFrame reaches the target, then plays the sound
        // once.
        while (ClearStumpSSAnim.GetComponent<SsSprite>().AnimFrame < delayFrameNum) {
            yield return null;
        }
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM);
    }
    
	//
	// local.
	//
	public void UpdateText()
	{
		if( TXT_DESCRIPTION_Font != null ){
            // The asset name and count are followed by "obtained. Please collect it from the
            // present box."
            TXT_DESCRIPTION_Font.text = AssetData.GetAssetNameAndNum(Data.AssetCategory, Data.AssetValue, Data.AssetNum) + "獲得しました。\nプレゼントBOXよりお受け取り下さい。";
		}
            
		if( TXT_LIST_Font != null ){
			// For example, Day 7 gives "7日継続ボーナス", a 7-day continuation bonus label.
			TXT_LIST_Font.text = Data.Day.ToString() + "日継続ボーナス";
		}

		if( TXT_LIST_BK_Font != null ){
			// Unlike the description, this label gets the name and count from separate lookups,
			// joined by a space.
			TXT_LIST_BK_Font.text = (AssetData.GetAssetName(Data.AssetCategory, Data.AssetValue) + " " + AssetData.GetAssetNum(Data.AssetCategory, Data.AssetNum));
		}

	}

	//
	// MonoBehaviour.
	//
	protected override void Update()
	{
		base.Update();
	}
}
