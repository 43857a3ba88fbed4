/*
 * Shows a confirmation dialog for a rare gacha pull. Static setters store the title, stone counts,
 * extra height and text offset before the dialog opens. InitChild, called by the base class for
 * each child transform, caches the text, button and stone-count components by child name and
 * records their starting positions. Show fills in the stone counts, passes the extra height to the
 * base through addSize, and shifts the text and buttons down to match. Button touches store 0 or 1
 * in a static field that callers read through GetBtnIDX.
 */
using UnityEngine;
using System;


public class CMDConfirmRareGacha : CommonDialog
{
    /// <summary>
    /// Layout state written by the static setters and read by Show; because it is static, every
    /// instance of this dialog shares it and it persists between shows.
    /// </summary>
    static private float _alertTextOfsX  = 0f;
    static private float _alertTextOfsY  = 0f;
    static private float _additionHeight = 0f;
    static private string _buttonStr_0;
    static private string _buttonStr_1;

    static private string _alertString   = string.Empty;
    static private string _alertTitleString = string.Empty;

    /// <summary>
    /// Stone counts stored by SetAllFonts and turned into label text by Show.
    /// </summary>
    static private int needStone_;
    static private int hasStone_;

	//メインテキスト
	[SerializeField] private GameStringsFont	AlertText   ;	//upper
	[SerializeField] private GameStringsFont	AlertTitleText   ;	//タイトル
	private Transform	tmAlertText ;
	private Vector3		posAlertText;

	//ボタン
	private exSpriteBorder	btnIDX0		;					//左ボタン
	private Transform		tmBtnIDX0	;
	private Vector3			posBtnIDX0	;
	private exSpriteBorder	btnIDX1		;					//右ボタン
	private Transform		tmBtnIDX1	;
	private Vector3			posBtnIDX1	;
	private exSpriteFont	btnIDX0_Text;
	private exSpriteFont	btnIDX1_Text;

	private exSpriteFont	needStone_Text;
	private exSpriteFont	hasStone_Text;
	private exSpriteFont	afterStone_Text;
	
	/// <summary>
	/// Set to 0 or 1 by the touch handlers added in InitChild and read through GetBtnIDX; nothing
	/// here resets it, so it keeps the last press across shows.
	/// </summary>
	static private int	pushedBtnIdx	;					//押されたボタンの番号
	private Vector2	showOfs = new Vector2(0, 0);
	private Vector2	hideOfs = new Vector2(4000, 0);
	private Vector3 v3Tmp = new Vector3(0, 0, 0);

	/// <summary>
	/// Also resets the added height and the text offsets, so SetAddHeight and SetTextOffset only
	/// take effect if they are called after this.
	/// </summary>
	static public void SetAlertText(string s)
	{
		_alertString = s;
		_additionHeight = 0f;
        _buttonStr_0 = "はい";
        _buttonStr_1 = string.Empty;
		_alertTextOfsX = 0f;
		_alertTextOfsY = 0f;
	}
	static public void	SetAddHeight( float add) { _additionHeight = add; }
	static public void SetTextOffset(float ofsX, float ofsY) { _alertTextOfsX = ofsX; _alertTextOfsY = ofsY; }
	
	/// <summary>
	/// Replaces the alert string with the title followed by a fixed question, so whichever of this
	/// and SetAlertText runs last decides the stored text.
	/// </summary>
	static public void SetAllFonts(int needStone, int hasStone, string gachaTitle="レアガチャ")
	{
        needStone_ = needStone;
        hasStone_ = hasStone;
        _alertTitleString = gachaTitle;
        _alertString  = gachaTitle + "を回しますか？";
	}

	static public int GetBtnIDX() { return pushedBtnIdx; }	//押されたボタン取得

	protected override void Awake()
	{
		base.Awake();
	}
	
	//初期化
	protected override void InitChild(Transform tm)
	{
		base.InitChild(tm);
        // The text transform is cached only while the serialized AlertText is unassigned; its
        // starting localPosition is saved so Show can offset from it on every call without the
        // offsets adding up.
        if (AlertText == null && tm.name == "COMMONDIALOG_TEXT")
		{
			tmAlertText = tm;
			posAlertText = tm.localPosition;
		}
		else if (btnIDX0 == null && tm.name == "BTN_IDX0")
		{
			GUICollider gu = tm.GetComponent<GUICollider>();
			if (gu != null)
			{
                // Records index 0 whatever the third argument says.
                gu.onTouchEnded += (touch, pos, success) => { 
                    CMDConfirmRareGacha.pushedBtnIdx = 0; 
                };
			}
			btnIDX0 = tm.GetComponent<exSpriteBorder>();
			tmBtnIDX0 = tm;
			posBtnIDX0 = tm.localPosition;
			foreach (Transform c in tm)
			{
				if (btnIDX0_Text == null && c.name == "BTN_IDX0_TEXT")
				{
					btnIDX0_Text = c.GetComponent<exSpriteFont>();
				}
			}
		}
		else if (btnIDX1 == null && tm.name == "BTN_IDX1")
		{
			GUICollider gu = tm.GetComponent<GUICollider>();
			if (gu != null)
			{
                gu.onTouchEnded += (touch, pos, success) => { 
                    CMDConfirmRareGacha.pushedBtnIdx = 1; 
                };
			}
			btnIDX1 = tm.GetComponent<exSpriteBorder>();
			tmBtnIDX1 = tm;
			posBtnIDX1 = tm.localPosition;
			foreach (Transform c in tm)
			{
				if (btnIDX1_Text == null && c.name == "BTN_IDX1_TEXT")
				{
					btnIDX1_Text = c.GetComponent<exSpriteFont>();
				}
			}
		}
		else if (needStone_Text == null && tm.name == "TXT_NEED_STONE_NUM")
		{
			needStone_Text = tm.GetComponent<exSpriteFont>();
		}
		else if (hasStone_Text == null && tm.name == "TXT_STONE_NUM")
		{
			hasStone_Text = tm.GetComponent<exSpriteFont>();
		}
		else if (afterStone_Text == null && tm.name == "TXT_AFTER_STONE_NUM")
		{
			afterStone_Text = tm.GetComponent<exSpriteFont>();
		}
	}


	//表示
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		if (needStone_Text != null)
		{
			needStone_Text.text = needStone_.ToString() + "個";
		}
		if (hasStone_Text != null)
		{
			hasStone_Text.text = hasStone_.ToString();
		}
		if (afterStone_Text != null)
		{
			// Shows the stones left after the pull: holding 30 and needing 5 gives "25", and
			// holding fewer than needed gives a negative number.
			afterStone_Text.text = (hasStone_ - needStone_).ToString();
		}

		//base
		addSize.x = 0f;					//拡張横なし
		addSize.y = _additionHeight;		//addSizeは算出に使われてるのでこれで問題なし
		base.Show(f, sizeX, sizeY, aT);  

		//upper		
		if (AlertText != null)
		{
		}

	
		if (AlertTitleText != null)
		{
			AlertTitleText.text = _alertTitleString;
		}


		//テキスト縦位置		
		if (tmAlertText != null)
		{
			v3Tmp = posAlertText;
			v3Tmp.x += _alertTextOfsX;
			// The text moves down by half the added height plus the Y offset; with 40 added and an
			// offset of 10, it drops 30 below its cached position.
			v3Tmp.y -= _additionHeight / 2f + _alertTextOfsY;
			tmAlertText.localPosition = v3Tmp;
		}

		//ボタンY位置
		if (tmBtnIDX0 != null)
		{
			v3Tmp = posBtnIDX0;
			v3Tmp.y -= (_additionHeight / 2f);
			tmBtnIDX0.localPosition = v3Tmp;
		}
		if (tmBtnIDX1 != null)
		{
			v3Tmp = posBtnIDX1;
			v3Tmp.y -= (_additionHeight / 2f);
			tmBtnIDX1.localPosition = v3Tmp;
		}

		//左ボタン
		if (btnIDX0_Text != null)
		{
			// The left label depends on the name of the dialog GUIManager reports as current; if
			// there is no current dialog, the label keeps its previous text.
			CommonDialog dialog = GUIManager.CurrentDialog;
			if(dialog != null){
				if(dialog.gameObject.name == "CMDShopGoRareGacha2"){
					btnIDX0_Text.text = "ショップへ";
				}else{
					btnIDX0_Text.text = "まわす";
				}
			}

		}
		  
		if (btnIDX1_Text != null)
		{
			btnIDX1_Text.text = _buttonStr_1;
		}
	}
    
	
	//更新
	protected override void Update()
	{
		base.Update();

	}

	//閉じる
	public override void ClosePanel(bool animation = true)
	{
		base.ClosePanel(animation);
	}
};
