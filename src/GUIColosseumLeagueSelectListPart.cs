/*
 * Fills one row of a league opponent list. SetListInfo copies a ColosseumLeagueUserHeader's leader
 * monster, defense win and loss counts, points, rank and name into fields. It wraps the profile
 * comment into profFont and then calls ShowGUI. ShowGUI pushes the stored fields to the labels,
 * the point and rank widgets and the monster icon, and closes the comment popup. The profile
 * button then toggles that popup on each tap.
 */
using UnityEngine;


public class GUIColosseumLeagueSelectListPart : GUIListPart
{
	//参照
	[SerializeField]private GameStringsFont userNameText;
	[SerializeField]private GameStringsFont gsfWinNum;				//勝ち数
	[SerializeField]private GameStringsFont gsfLoseNum;				//負け数
	[SerializeField]private GameObject 		goMonsterIcon;
	[SerializeField]private GUICollider 	btnBattle;
	[SerializeField]private GUIColosseumPt uiColosseumPt_Lose;
	[SerializeField]private GUIColosseumPt uiColosseumPt_Win;
	[SerializeField]private GUIColosseumRank	uiColosseumRank;
	[SerializeField]private GUICollider profButton;
	[SerializeField]private GameStringsFont profFont;
	//メンバ変数	-------------------//
	private int monsterId;			//モンスターID
	private int win;				//勝ち数
	private int winPoint;			//獲得ポイント
	private int lose;				//負け数
	private int losePoint;			//失ったポイント
	private int rank;				//順位
	private string userName;		//ユーザー名


	//=================================================================================
	//PRIVATE FUNC
	//=================================================================================
	protected  override void Update() {
		base.Update ();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}


	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	private void SetCommonUI(){
		if (userNameText != null) {
			userNameText.text = userName;
		}
		if (gsfWinNum != null) {
			gsfWinNum.text = win.ToString ();
		}
		if (gsfLoseNum != null) {
			gsfLoseNum.text = lose.ToString ();
		}
		
		// Unlike the text labels, the point and rank widgets are not null-checked, so they must be
		// assigned in the inspector.
		uiColosseumPt_Lose.SetNum (losePoint);
		uiColosseumPt_Win.SetNum (winPoint);
		uiColosseumRank.SetNum (rank);

		if (goMonsterIcon != null) {
			MonsterManager.SetMonsterIconTexture(goMonsterIcon.renderer.material, monsterId);
		}
		// ボタンを押した時（プロフィール見るボタン）
		if (profFont != null) {
			// The comment label's parent acts as the popup, so every refresh starts with the
			// comment closed.
			profFont.gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		if (profButton != null) {
			// Removing before adding keeps a single handler even though ShowGUI runs on every
			// SetListInfo call and may also be called from outside.
			profButton.onTouchEnded -= OnProfTouchEnded;
			profButton.onTouchEnded += OnProfTouchEnded;
		}
	}

	private void OnProfTouchEnded(Touch touch, Vector2 pos, bool f) {
		if(profFont != null) {
			// Flips the popup's current active state, so taps alternate between show and hide.
			profFont.gameObject.transform.parent.gameObject.SetActive(!profFont.gameObject.transform.parent.gameObject.activeSelf);
		}
	}

	//=================================================================================
	//PUBLIC FUNC
	//=================================================================================
	//リストにデータセットしたい時に利用
	public void SetListInfo(ColosseumLeagueUserHeader _cluh){
		monsterId 	= _cluh.LeaderMonsterId;
		win 		= _cluh.DefenseWinCount;
		winPoint 	= _cluh.WinPoint;
		lose	 	= _cluh.DefenseLoseCount;
		losePoint 	= _cluh.LosePoint;
		userName 	= _cluh.UserName;
		rank 		= _cluh.Rank;

		if (profFont != null) {
		
			string	sTextParam = _cluh.Comment;
			string	sOutParam  = string.Empty;
		
			//	20で改行
			AutoLineFeed(sTextParam, out sOutParam, 20);
			
			profFont.text = sOutParam; 
		}


		// Redraws right away, so every field above must be set before this call.
		ShowGUI ();
	}
	
	
	//================================================================

	//────────────────────────────────
	/*! 
	@brief	自動改行
	@param  自動改行したい文字列
	@note	バイト数2以上の文字は横幅2、それ以外は横幅1.5としてカウント
	* */
	public void AutoLineFeed(string pIn, out string pOut, int sCHECKLINE)
	{
		// fCheckSpace holds the width used so far on the current line. It resets on an input
		// newline and after each inserted break.
		float		fCheckSpace   = 0.0f;
		string		cMessageData  = string.Empty;
		
		for (int i = 0; i < pIn.Length; i ++)
		{
			//	一応最大語数50語
			if (i >= 50)
			{
				// Only the first 50 input characters are processed, and the rest are dropped from
				// pOut.
				Debug.Log ("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}
			
			//	'\n'(改行文字)を見つけたら
			if (pIn[i] == '\n')
			{
				//	フラグ初期化
				fCheckSpace = 0;
			}
			else
			{
				//	１行あたりの文字数が指定文字数を超えたら
				if (fCheckSpace >= ((float)sCHECKLINE * 2))
				{
					//	フラグ初期化
					fCheckSpace = 0;
					
					// The break goes before the character that would start past the budget. With
					// limit 20, twenty 2-width characters reach exactly 40, so the 21st starts a
					// new line. ASCII characters at 1.5 each reach 40.5 after 27, so the 28th
					// wraps.
					cMessageData += "\n";
				}
				
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
				
				string check = string.Empty + pIn [i];
				
				// A UTF-8 byte count of 2 or more marks a wide character. ASCII is 1 byte and
				// counts 1.5, while Japanese characters are 3 bytes and count 2.
				if (enc.GetByteCount(check) >= 2) fCheckSpace += 2;
				else							  fCheckSpace +=1.5f;
				
				cMessageData += pIn[i];
			}
		}
		
		// An empty input gives an empty pOut.
		pOut = cMessageData;
	}

}
