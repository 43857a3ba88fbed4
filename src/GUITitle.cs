/*
 * Controls the title bar: its text, return button, menu icon and help button. Awake registers the
 * first instance in the static instance, records its local position and moves it off-screen. The
 * ShowLocator variants return it to that position, raised by GUIMain.VerticalSpaceSize, and can
 * slide it in from the left with iTween. The Hide variants deactivate it or slide it back out.
 * setHelpUrl picks a help title and URL parameter from the current GUI's name and shows the active
 * or grey help button. ButtonHelp opens a web window with that parameter.
 */
using UnityEngine;

public class GUITitle : GameBehaviour {
    /// <summary>
    /// Only the first instance to wake sets this; a later one returns from Awake without recording
    /// its position or moving.
    /// </summary>
    public static GUITitle instance;        // シングルトンオブジェクト

    /// <summary>
    /// Added to the resting x both as the start of the slide-in and as the target of the slide-out,
    /// i.e. 600 units to the left.
    /// </summary>
    public const int START_POS = -600;        // 初期位置
    /// <summary>
    /// Extra height that ShowLocatorTitle adds on top of the usual resting position.
    /// </summary>
    public const int TITLE_ONLY_DEFF_T = 80;        // タイトルのみ位置

    /// <summary>
    /// Captured once in Awake; every show and slide-out position is computed from it.
    /// </summary>
    Vector3 originalPos;

    [SerializeField] private UnityEngine.GameObject returnButton;	// 戻るボタン
    [SerializeField] private UnityEngine.GameObject menuIcon;	// メニューアイコン
    [SerializeField] private UnityEngine.GameObject helpButtonOn;	// ヘルプボタン
    [SerializeField] private UnityEngine.GameObject helpButtonOff;	// ヘルプボタングレー
    [SerializeField] private GameStringsFont gsfTitleText;	// タイトルテキスト

    private string helpTitle;							// ヘルプタイトル
    /// <summary>
    /// Empty means the current screen has no help. setHelpUrl resets it on each call, and
    /// ButtonHelp and checkTitleHelp read its Length, so setHelpUrl runs before them.
    /// </summary>
    private string helpUrlParam;						// ヘルプリンクパラメタ
    private int helpTextType;							// ヘルプ表示引数

    /// <summary>
    /// タイトル文字
    /// </summary>
    public string TitleText
    {
        set
        {
            this.gsfTitleText.text = value;
            // Titles longer than 10 characters are squeezed to 0.9 on x, and others get 1; y and z
            // scale are kept. E.g. an 11-character title gets x scale 0.9.
            if (10 < value.Length)
            {
                this.gsfTitleText.gameObject.transform.localScale = new Vector3(0.9f, this.gsfTitleText.gameObject.transform.localScale.y, this.gsfTitleText.gameObject.transform.localScale.z);
            }
            else
            {
                this.gsfTitleText.gameObject.transform.localScale = new Vector3(1f, this.gsfTitleText.gameObject.transform.localScale.y, this.gsfTitleText.gameObject.transform.localScale.z);
            }

        }
    }

    public int HelpTextType
    {
        set
        {
            this.helpTextType = value;
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        if (null != instance)
        {
            return;
        }
        instance = this;
        // Taken before OutsideLocator changes the position, so it holds the position set in the
        // scene.
        originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        // The bar starts off-screen until one of the ShowLocator methods is called.
        OutsideLocator();
    }

    /// <summary>
    /// 戻るボタンを表示
    /// </summary>
    public void ShowReturnButton()
    {
        if (null != returnButton)
        {
            // 表示
            returnButton.GetComponent<GUIUtilButton>().ShowGUI();
            // The menu icon is hidden whenever the return button is shown.
            HideMenuIcon();
        }
    }

    /// <summary>
    /// 戻るボタンを非表示
    /// </summary>
    public void HideReturnButton()
    {
        if (null != returnButton)
        {
            returnButton.GetComponent<GUIUtilButton>().HideGUI();
        }
    }

    /// <summary>
    /// メニューアイコンの表示
    /// </summary>
    public void ShowMenuIcon(string fname)
    {
        menuIcon.gameObject.SetActive(true);
        exSprite img = menuIcon.GetComponent<exSprite>();
        // The object is activated first, then its sprite is swapped to the named image.
        Ex2DUtil.ChangeSpriteExSprite(img, fname);
    }

    /// <summary>
    /// メニューアイコンの非表示
    /// </summary>
    public void HideMenuIcon()
    {
        menuIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// ロケーター表示
    /// </summary>
    /// <param name="anime">アニメーションを行うか</param>
    public void ShowLocator( bool anime = false)
    {
		gameObject.SetActive(true);
		// Any running tween is stopped and removed first, so an earlier slide cannot keep moving
		// the bar after it is placed.
		iTween old = gameObject.GetComponent<iTween>();
		if(null != old)
		{
			iTween.Stop(gameObject);
			DestroyObject(old);
		}
		// Without animation the bar snaps to the resting x. With animation it starts 600 units to
		// the left and moves linearly to the resting x in 0.5 s.
		if (!anime)
        {
			gameObject.transform.localPosition = new Vector3(originalPos.x, originalPos.y + GUIMain.VerticalSpaceSize, originalPos.z);
        }
        else
        {
			gameObject.transform.localPosition = new Vector3(originalPos.x + START_POS, originalPos.y + GUIMain.VerticalSpaceSize, originalPos.z);
			iTween.MoveTo(gameObject, iTween.Hash("x", originalPos.x, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
    }

    /// <summary>
    /// ロケーター表示
    /// </summary>
    /// <param name="anime">アニメーションを行うか</param>
    public void ShowLocatorTitle(bool anime = false)
    {
		gameObject.SetActive(true);
		iTween old = gameObject.GetComponent<iTween>();
		if(null != old)
		{
			iTween.Stop(gameObject);
			DestroyObject(old);
		}
		if (!anime)
        {
			// Same as ShowLocator but 80 units higher; e.g. a resting y of 0 with a space size of
			// 20 gives 100.
			gameObject.transform.localPosition = new Vector3(originalPos.x, originalPos.y + TITLE_ONLY_DEFF_T + GUIMain.VerticalSpaceSize, originalPos.z);
        }
        else
        {
			gameObject.transform.localPosition = new Vector3(originalPos.x + START_POS, originalPos.y + GUIMain.VerticalSpaceSize + TITLE_ONLY_DEFF_T, originalPos.z);
			iTween.MoveTo(gameObject, iTween.Hash("x", originalPos.x, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
    }

    /// <summary>
    /// ロケーターを表示外の位置に移動する
    /// </summary>
    public void OutsideLocator()
    {
        iTween old = this.gameObject.GetComponent<iTween>();
        if(null != old)
        {
            iTween.Stop(this.gameObject);
            DestroyObject(old);
        }
        // x goes to -10000, while y adds VerticalSpaceSize to the current y rather than to
        // originalPos.
        this.transform.localPosition = new Vector3(-10000, this.transform.localPosition.y + GUIMain.VerticalSpaceSize, this.transform.localPosition.z);
    }

    
    /// <summary>
    /// ロケーター非表示
    /// </summary>
    /// <param name="anime">アニメーションを行うか</param>
    public void HideLocator(bool anime = false)
    {
        iTween old = this.gameObject.GetComponent<iTween>();
        if(null != old)
        {
            iTween.Stop(this.gameObject);
            DestroyObject(old);
        }
        // Without animation the object is deactivated. With animation it stays active and only
        // slides 600 units left of the resting x over 0.5 s.
        if(!anime)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", this.originalPos.x + START_POS, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }
	/// <summary>
	/// Same as HideLocator, but the slide takes 0.1666 s instead of 0.5 s.
	/// </summary>
	public void HideLocatorFast(bool anime = false)
    {
        iTween old = this.gameObject.GetComponent<iTween>();
        if(null != old)
        {
            iTween.Stop(this.gameObject);
            DestroyObject(old);
        }
        if(!anime)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", this.originalPos.x + START_POS, "time", 0.1666f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// ヘルプボタン押された時に遷移する
    /// </summary>
	public void ButtonHelp()
    {
        // Only screens that setHelpUrl mapped open help. The URL comes from APIAgent, and both
        // values are set on CMDWebWindow's static fields before its dialog is shown.
        if (helpUrlParam.Length != 0)
        {
            string url = APIAgent.Instance.GetUrlForHelpHatena(helpUrlParam);
            CMDWebWindow.url = url;
            CMDWebWindow.title = helpTitle;
            GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);

        }
    }

    /// <summary>
    /// ヘルプボタンタップ時の遷移先設定
    /// helpButtonOnがredにない場合はボタン操作不能
    /// </summary>
    public void setHelpUrl()
    {
		// With no current GUI, the previous help settings and button states are left as they were.
		if( GUIManager.GetCurrentGUI() == null )
			return;

        // Defaults to no help, with the grey button shown; the switch may then fill in a
        // parameter.
        helpUrlParam = string.Empty;
        helpButtonOn.SetActive(false);
        helpButtonOff.SetActive(true);
        // Several screens share a parameter; e.g. both the party list and the colosseum deck list
        // map to monsterDeck. A name not listed leaves the parameter empty.
        switch (GUIManager.GetCurrentGUI().name)
        {
            // モンスター
            case "UIMonsterTop":
                helpTitle = "モンスター";
                helpUrlParam = "monsterTop";
                break;
            case "UIMonsterInformation":
                helpTitle = "モンスター詳細";
                helpUrlParam = "monsterDetail";
                break;
            case "UIMonsterPartyMonsterList":
                // パーティー編成
                helpTitle = "パーティー編成";
                helpUrlParam = "monsterDeck";
                break;
            case "UIMonsterPartyMonsterList_Colosseum":
                // コロシアムデッキ編成
                helpTitle = "デッキ編成";
                helpUrlParam = "monsterDeck";
                break;
            case "UIMonsterCompositionConfirmation":
                // 強化合成
                helpTitle = "強化合成";
                helpUrlParam = "fusionSelect";
                break;
            case "UIMonsterComposition":
                // 強化モンスター選択
                helpTitle = "強化モンスター選択";
                helpUrlParam = "fusionSelect";
                break;
            case "UIMonsterCompositionSelectList":
                // 素材モンスター選択
                helpTitle = "素材モンスター選択";
                helpUrlParam = "monsterMaterial";
                break;
            case "UIMonsterEvolution":
            case "UIMonsterEvolutionSelectList":
                // 進化モンスター選択
                helpTitle = "進化モンスター選択";
                helpUrlParam = "evolutionSelect";
                break;
            case "UIMonsterEvolutionConfirmation":
                // 進化合成
                helpTitle = "進化合成";
                helpUrlParam = "evolutionJust";
                break;
            case "UIMonsterSell":
                // モンスター売却
                helpTitle = "モンスター売却";
                helpUrlParam = "monsterSale";
                break;
            case "UIMonsterList":
                helpTitle = "モンスター一覧";
                helpUrlParam = "monsterList";
                break;
            // ショップ
            case "UIShop":
                helpTitle = "ショップ";
                helpUrlParam = "shopTop";
                break;
            // ガチャ
            case "UIGachaWeb_New":
            case "UIGachaMain":
            case "UIGachaResult":
                helpTitle = "ガチャ";
                helpUrlParam = "gachaTop";
                break;
            case "UIShakeMonsterHistoryList":
            case "UIShakeMonsterInformation":
            case "UIShakeMonsterUserHistoryList":
                helpTitle = "モンスターシェイク";
                helpUrlParam = "shakeTop";
                break;
            // その他
            case "UIOptionTop":
                helpTitle = "その他";
                helpUrlParam = "optionTop";
                break;
            // お知らせ
            case "UIGMNews":
                helpTitle = "お知らせ";
                helpUrlParam = "information";
                break;
            // プレゼントボックス
            case "UIPresentBoxList":
                helpTitle = "プレゼントボックス";
                helpUrlParam = "prizeTop";
                break;
            // お気に入りユーザー
            case "UIUserFave":
                helpTitle = "お気に入りユーザー";
                helpUrlParam = "favoriteTop";
                break;
            // リーダー設定
            case "UIProfileMonster":
                helpTitle = "リーダー設定";
                helpUrlParam = "favoriteSelect";
                break;
            // フレンド
            case "UIFriendList":
                helpTitle = "フレンド";
                helpUrlParam = "friendList";
                break;
            case "UIFriendSearch":
                helpTitle = "フレンド検索";
                helpUrlParam = "friendSeach";
                break;
            case "UIFriendSearchShake":
            case "UIFriendShake":
                helpTitle = "フレンド検索";
                helpUrlParam = "friendSeachShake";
                break;
            case "UIFriendSearchId":
                helpTitle = "フレンド検索";
                helpUrlParam = "friendSeach";
                break;
            case "UIFriendSearchResult":
                helpTitle = "フレンド検索";
                helpUrlParam = "friendSeach";
                break;
            // サポート
            case "UISupport":
                helpTitle = "サポート";
                helpUrlParam = "top";
                break;
            // 課金履歴
            case "UIBuyHistory":
                helpTitle = "課金履歴";
                helpUrlParam = "purchaseList";
                break;
            // モンスターシェイク
            case "UIMShakeTop":
                helpTitle = "モンスターシェイク";
                helpUrlParam = "shakeConfirm";
                break;
        }

        // Any non-empty parameter swaps the grey button for the active one.
        if (helpUrlParam.Length !=0)
        {
            helpButtonOn.SetActive(true);
            helpButtonOff.SetActive(false);
        }
    }

    /// <summary>
    /// 現在画面がヘルプボタン付きタイトルのチェック
    /// </summary>
    /// <returns>bool</returns>
    public bool checkTitleHelp()
    {
        // True exactly when the last setHelpUrl call found a help parameter for the screen.
        if(helpUrlParam.Length > 0)
        {
            return true;
        }
        return false;
    }
}
