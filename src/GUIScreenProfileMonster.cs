/*
 * Lists all of the player's monsters so that touching one sets it as the profile's leader monster
 * through an API call. Awake stores the static instance and finds the "NoComment" child. ShowGUI
 * resets every monster state flag, attaches the shared sort/search panel, builds the list for
 * MonsterSelectBehaviour.All and then installs the icon-touch handler. A successful API call comes
 * back to SetFaveMonster_OK, which returns to the previous screen. Update shows the empty-list
 * placeholder whenever the player has no monsters.
 */
using UnityEngine;

/// <summary>
/// 3カラムのモンスターリスト.
/// </summary>
public class GUIScreenProfileMonster : GUIScreenMultiView
{
	/// <summary>
	/// モンスターリスト作成フラグ.
	/// </summary>
	private static bool bIsMonsterListInit = false;
	/// <summary>
	/// The API callbacks in ShowGUI target this reference, so it always points at the most recently
	/// awakened screen.
	/// </summary>
	public static GUIScreenProfileMonster instance = null;

	private static System.Action<MonsterData> monsterIconTouchEvent;
	private GameObject m_pNoComment;
	protected override void Awake()
	{
		if (!bIsMonsterListInit)
		{
			bIsMonsterListInit = true;
		}

		instance = this;

		base.Awake();

		// Only direct children are searched; if none is named "NoComment", m_pNoComment stays
		// null.
		foreach (Transform obj in transform)
		{
            if(obj.name == "NoComment")
                m_pNoComment = obj.gameObject;
        
		}
	}

    [SerializeField]
	public void Update()
	{
		
		// The placeholder is hidden and then re-enabled only when the All list has zero entries,
		// so it tracks the monster count every frame.
		m_pNoComment.SetActive(false);
		if(MonsterManager.GetMonsterList(MonsterSelectBehaviour.All).Count <= 0)
		{
			m_pNoComment.SetActive(true);
        }
		
	}

	/// <summary>
	/// 共通UI部品(ソート/検索)をセットアップします.
	/// </summary>
	private void SetCommonUI()
	{
			// SetCommonUI を呼ぶとこの処理だけで呼ばれるので、そっちに入れないこと
			if (GUIManager.IsLoadedGUI("UIProfileMonster"))
			{
				// The panel is only loaded when the "UIProfileMonster" GUI is loaded; otherwise
				// multilistViewObject is left unchanged.
				GameObject parts = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", gameObject);

                if (parts == null)
                {
                    Debug.LogError("CommonUI Parts Load Failed!!");
                    return;
                }

                // リストの位置を左にするため、原点を移動
                Vector3 pos = parts.transform.localPosition;
                // Setting x to -16 shifts the panel left; the same position is then given to the
                // collider so its original position matches the moved panel.
                pos.x = -16f;
                parts.transform.localPosition = pos;

                GUICollider panelCol = parts.GetComponent<GUICollider>();
                panelCol.SetOriginalPos(pos);
                
				parts.GetComponent<GUISelectPanelParts>().SetParentListView(gameObject);
				// Slot 0 holds the panel, and a repeated ShowGUI overwrites it instead of
				// appending a second copy.
				if (multilistViewObject.Count <= 0)
				{
					multilistViewObject.Add(parts);
				}
				else
				{
					multilistViewObject[0] = parts;
				}
			}
	}

	/// <summary>
	/// モンスター状態判定フラグをセットアップします.
	/// </summary>
	private void InitMonsterDataState()
	{
		// Flags are cleared first so that state set by other screens does not carry into this
		// list.
		MonsterManager.ClearMonsterDataStateFlag();
		// パーティフラグ初期化
		MonsterManager.SetAllMonsterDataStateFlagParty();		// クエスト用パーティ編成
		MonsterManager.SetAllMonsterDataStateFlagPartyEndless();// エンドレスエイト用パーティ編成
		MonsterManager.SetAllMonsterDataStateFlagPartyAtack__Coloss();
		MonsterManager.SetAllMonsterDataStateFlagPartyDefence__Coloss();

		// 売却不可フラグ初期化
		MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
		// 進化素材確認フラグ初期化
		MonsterManager.SetAllMonsterDataStateFlagInConfirmationAndInEvolutionMaterial();
		// 売却フラグ初期化
		MonsterManager.SetAllMonsterDataStateFlagInSell();
		// 進化可能判定初期化
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve();

		// スキル強化素材選択不可初期化
		MonsterManager.SetAllMonsterDataStateFlagInSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagInSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagEvolveMax();   // 進化最大
		MonsterManager.SetAllMonsterDataStateFlagEnhanceMax();  // 強化最大

		// お気に入り判定
		MonsterManager.SetAllMonsterDataStateFlagFavorite();
		// ぱわふるコレクション合体素材に選択不可フラグをセット
		MonsterManager.SetAllMonsterDataStateFlagInMAT_PLUS();
	}

	/// <summary>
	/// 初回起動処理.
	/// </summary>
	public override void ShowGUI()
	{
		// HPをアイコンに表示する設定とする
		MonsterManager.iCONInformation = MonsterICONInformation.HP;

		// モンスターステータス判定フラグ再セットアップ
		InitMonsterDataState();

		// フィルター(ソート/検索)設定ボタンをはめ込む
		SetCommonUI();

		// モンスターリスト作成.
		GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
		// (待機中表示は無効表示)
		BuildMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, false);
		GUIListPartMonster.SetIconFlashType_ALL();
		// パーティボタンは不要のためパーティボタンは非表示に
		GUIFaceIndicator.ShowReturnButton();

		base.ShowGUI();

		// The handler is installed after base.ShowGUI, and touches on dimmed monsters are ignored.
		MonsterManager.monsterIconTouchEnded = (MonsterData monster) =>
		{
			if (monster.dimmedMonster)
			{
				return;	// リストから外れているモンスターだったから帰る
			}

			MonsterManager.monsterDataSelection = monster;
			APIAccessParameter param = new APIAccessParameter();
			param.m_nProfileTargetMonsterId = monster.uniqueID;
			// The callback methods are passed as strings, so they must keep matching the names of
			// SetFaveMonster_OK and ConnectError below.
			APIAgent.Instance.Access(APIAccessId.PROFILE_SET_LEADER_MONSTER,instance,"SetFaveMonster_OK",
				"ConnectError",param);		
		};
	}

	/// <summary>
	/// メニュー画面へ戻る.
	/// </summary>
	public static void ReturnToShopItems()
	{
		GUIMain.ReqScreen("UIMenu", true);
	}
	//お気に入りモンスターの設定に成功したらここにくる
	public void SetFaveMonster_OK()
	{
        Debug.Log("Set monster fave OK!!!");
		GUIMain.BackScreen();		//プロフィール画面を開く
	}
	public void ConnectError()
	{
    }
}
