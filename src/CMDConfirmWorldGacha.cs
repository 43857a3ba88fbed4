/*
 * Shows a confirmation dialog for a country-limited gacha pull. The country name and stone counts
 * are stored in static fields by SetAllFonts, and the text, offsets and button labels by the other
 * static setters, before Show runs. InitChild caches each labelled child by name, including a
 * title label nested under TitleFrame, and records starting positions. Show builds the title and
 * country text from the name, fills in the stone counts, sizes the dialog through addSize, and
 * shifts the text and buttons down by the extra height. Button touches store 0 or 1 for GetBtnIDX.
 */
using UnityEngine;
using System;


public class CMDConfirmWorldGacha : CommonDialog
{
    static private float _alertTextOfsX  = 0f;
    static private float _alertTextOfsY  = 0f;
    static private float _additionHeight = 0f;
    static private string _buttonStr_0;
    static private string _buttonStr_1;

    static private string _alertString   = string.Empty;

    /// <summary>
    /// Country name and stone counts stored by SetAllFonts; Show builds the title and country
    /// labels from the name.
    /// </summary>
    static private string countryName_;
    static private int needStone_;
    static private int hasStone_;

	//メインテキスト
	private exSpriteFont	AlertText   ;	//upper
	private Transform		tmAlertText ;
	private Vector3			posAlertText;
	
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
	/// Written by the button handlers and never reset here, so GetBtnIDX returns the last press
	/// even from an earlier show.
	/// </summary>
	static private int	pushedBtnIdx	;					//押されたボタンの番号
	private Vector2	showOfs = new Vector2(0, 0);
	private Vector2	hideOfs = new Vector2(4000, 0);
	private Vector3 v3Tmp = new Vector3(0, 0, 0);

	private exSpriteFont	title_Text;
	private exSpriteFont	countryName_Text;

	/// <summary>
	/// _buttonStr_0 and _buttonStr_1 get values only here, so the button labels Show writes depend
	/// on this being called first; it also resets the added height and the offsets.
	/// </summary>
	static public void SetAlertText(string s)
	{
		_alertString = s;
		_additionHeight = 0f;
        _buttonStr_0 = "まわす";
        _buttonStr_1 = string.Empty;
		_alertTextOfsX = 0f;
		_alertTextOfsY = 0f;
	}
	static public void	SetAddHeight( float add) { _additionHeight = add; }
	static public void SetTextOffset(float ofsX, float ofsY) { _alertTextOfsX = ofsX; _alertTextOfsY = ofsY; }
	
	/// <summary>
	/// Leaves the alert string unchanged, so the main text still comes only from SetAlertText.
	/// </summary>
	static public void SetAllFonts(string name, int needStone, int hasStone)
	{
	    countryName_ = name;
        needStone_ = needStone;
        hasStone_ = hasStone;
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
		// The text component itself is looked up by name here, and Show fills it with the stored
		// alert string.
		if (AlertText == null && tm.name == "COMMONDIALOG_TEXT")
		{
			AlertText = tm.GetComponent<exSpriteFont>();
			tmAlertText = tm;
			posAlertText = tm.localPosition;
		}
		else if (btnIDX0 == null && tm.name == "BTN_IDX0")
		{
			GUICollider gu = tm.GetComponent<GUICollider>();
			if (gu != null)
			{
                gu.onTouchEnded += (touch, pos, success) => { 
                    CMDConfirmWorldGacha.pushedBtnIdx = 0; 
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
                    CMDConfirmWorldGacha.pushedBtnIdx = 1; 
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
		else if (countryName_Text == null && tm.name == "TXT_COUNTRY_NAME")
		{
			countryName_Text = tm.GetComponent<exSpriteFont>();
		}
		else if (tm.name == "TitleFrame")
		{
			foreach (Transform c in tm)
			{
				if (title_Text == null && c.name == "TITLE_TXT")
			    {
					title_Text = c.GetComponent<exSpriteFont>();
			    }
            }
		    
		}
	}


	//表示
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		if (title_Text != null)
		{
			// The line break puts the country name and its suffix on the first line and the gacha
			// name on the second.
			title_Text.text = countryName_ + "限定\n\rワールドガチャ";
		}
		if (countryName_Text != null)
		{
			countryName_Text.text = countryName_ + "限定の";
		}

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
			// Holding 30 and needing 5 shows "25"; the result is negative when the player holds
			// fewer stones than needed.
			afterStone_Text.text = (hasStone_ - needStone_).ToString();
		}

		//base
		addSize.x = 0f;					//拡張横なし
		addSize.y = _additionHeight;		//addSizeは算出に使われてるのでこれで問題なし
		base.Show(f, sizeX, sizeY, aT);  

		//upper		
		if (AlertText != null)
		{
			AlertText.text = _alertString;
		}

		//テキスト縦位置		
		if (tmAlertText != null)
		{
			v3Tmp = posAlertText;
			v3Tmp.x += _alertTextOfsX;
			// Half the added height plus the Y offset: with 40 added and an offset of 10, the text
			// drops 30 from its cached position.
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

		//ボタンテキスト
		if (btnIDX0_Text != null)
		{
			// Takes the label set by SetAlertText rather than a fixed string.
			btnIDX0_Text.text = _buttonStr_0;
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
