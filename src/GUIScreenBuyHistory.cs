/*
 * Shows the player's paid and free star-piece counts. Awake finds the two text labels under Panel1
 * and Panel2 once, and each ShowGUI writes the current counts from masterDataManager into them.
 */
using UnityEngine;

public class GUIScreenBuyHistory : GUIScreen
{
	public static GUIScreenBuyHistory instance;

	private	GameStringsFont				V_BUY;			///< 課金ＳＰ数
	private	GameStringsFont				V_FREE;			///< ログインボーナスＳＰ数

	//------------------------------
	//		初期化処理（一度しか呼ばれない）
	//------------------------------
	protected override void Awake() {
		instance = this;
		base.Awake();

		// Only direct children of the screen are searched, and each label must sit directly under
		// its panel as V_BUY or V_FREE.
		foreach(Transform child in this.transform ) {
			if( child.name == "Panel1" ) {
				V_BUY	= child.FindChild( "V_BUY" ).GetComponent<GameStringsFont>();
			}
			if( child.name == "Panel2" ) {
				V_FREE	= child.FindChild( "V_FREE" ).GetComponent<GameStringsFont>();
			}
		}
	}

    //--------------------------------
    //		GUi画面が表示状態になった
    //--------------------------------
    public override void ShowGUI() {
        base.ShowGUI();

		//	実態の入手データを保持しているデータテーブルから、
		//	ユーザーごとのＳＰアイテム保持数データを取得
		StarPieceInfo	starPieceInfo	= masterDataManager.Instance.userEtcData.starPieceInfo;
		// If a panel was not found, the null checks leave that label untouched instead of failing.
		if( V_BUY != null )		V_BUY.text	= starPieceInfo.PaymentNum.ToString();
		if( V_FREE != null )	V_FREE.text	= starPieceInfo.FreeNum.ToString();

    }

    //-------------------------------
    //	非表示時の処理
    //------------------------------- 
    public override void HideGUI() {
        base.HideGUI();
    }

    //------------------------------
    //		更新処理
    //------------------------------
    protected override void Update() {
        base.Update();
    }

}
