/*
 * Shows the in-game help as a dialog that grows out of TargetPosition and lists topic groups read
 * from a JSON string. Awake parks the object far back at zero scale, and Start parses helpJson
 * into helpList. ShowGUI loads the shared select panel, builds one GUIHelpBaseListPart per JSON
 * group and hands them all to that panel before running the open animation. List views stay hidden
 * while the dialog is tweening and come back through FinishShow; the close tween ends in
 * FinishHide, which sends CloseSendMessage to CloseSendMessageObject. CloseDialog is a separate
 * close path that returns the selected-part objects to their saved positions and then clears them
 * through CloseHandler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GUIViewHelpList : GUICommonMultiView
{
	/// <summary>
	/// Points at the most recently awoken help view; each later Awake overwrites it.
	/// </summary>
	public static GUIViewHelpList instance;

	// 閉じるボタンが押されたときに送信するGameObject
	[HideInInspector]
	public GameObject CloseSendMessageObject = null;

	// 閉じるボタンが押されたときに送信するメッセージ
	[HideInInspector]
	public string CloseSendMessage = null;

	// 表示位置
	public Vector3 TargetPosition = new Vector3(0, 0, 0);

	// バリア
	[SerializeField]
	protected GameObject BarrierObject = null;

	private static bool bIsMonsterListInit = false;

	// ゲーム内でのOK判定用のコールバック
	private static Action<int> callBack = null;
	/// <summary>
	/// Static, so it is shared by every instance; CloseDialog stores it and CloseHandler invokes it
	/// after the close tween finishes.
	/// </summary>
	private static Action endCallBack = null;

	//Panel関係
	private Vector3 usePartPosition2;			//保存座標
	private GameObject selectPart2;				//詳細表示用
	protected GameObject uiPartSelectObj2;
	private Vector3 topPartPosition2;			//初期座標
	private GUISelectPanelParts selectPanel2;
	/// <summary>
	/// Parsed JSON array; BuildHelpList treats each entry as an IDictionary group, so the JSON must
	/// be a top-level array of objects.
	/// </summary>
	protected IList helpList = null;
	[SerializeField]
	private GameObject helpBaseListPart = null;
	/// <summary>
	/// Parts made by the last BuildHelpList call, kept so the next build can destroy them before
	/// creating new ones.
	/// </summary>
	private List<GUIHelpBaseListPart> helpBasePart = new List<GUIHelpBaseListPart>();
	/// <summary>
	/// Panel loaded by the last SetCommonUI call, kept so a repeated ShowGUI can destroy the older
	/// copy.
	/// </summary>
	private GameObject commonListPanel = null;
	[SerializeField]
	private HelpIconTable[] helpIconTable = null;

	/// <summary>
	/// Duration in seconds of every tween that CloseDialog starts.
	/// </summary>
	private static readonly float fadeTime = 0.1f;

	// ---------------------------------------------------------------
	//ヘルプicon登録
	private static string[] helpIconNames = new string[] { string.Empty, "asobikata", "dungeon_battle", "friend", "monster", "otoiawase", "kiyaku", };

	// ---------------------------------------------------------------
	// ヘルプデータ JSON
	private static string helpJson = @"[
		{
			""icon"":""asobikata"",
			""title"":""遊び方の基本"",
			""topic"":[{
				""title"":""パズルピースを消して攻撃しよう"",
				""helpid"":""1"",
			},
			{
				""title"":""パズルピースの動かし方"",
				""helpid"":""2"",
			},
			{
				""title"":""ターンと敵の攻撃"",
				""helpid"":""3"",
			},
			{
				""title"":""HPがなくなるとゲームオーバー"",
				""helpid"":""4"",
			},
			{
				""title"":""レベルアップ"",
				""helpid"":""5"",
			},
			{
				""title"":""ライフ"",
				""helpid"":""6"",
			},
			{
				""title"":""ログインボーナス"",
				""helpid"":""7"",
			}]
		},
		{
			""icon"":""dungeon_battle"",
			""title"":""クエストバトル"",
			""topic"":[{
				""title"":""パーティーを組もう"",
				""helpid"":""8"",
			},
			{
				""title"":""コスト"",
				""helpid"":""9"",
			},
			{
				""title"":""フレンドモンスター"",
				""helpid"":""10"",
			},
			{
				""title"":""ターゲットで狙い撃ち"",
				""helpid"":""11"",
			},
			{
				""title"":""属性と弱点"",
				""helpid"":""12"",
			},
			{
				""title"":""スキルでHP回復"",
				""helpid"":""13"",
			},
			{
				""title"":""敵モンスターの防御力"",
				""helpid"":""14"",
			},
			{
				""title"":""チェイン"",
				""helpid"":""15"",
			},
			{
				""title"":""スコア"",
				""helpid"":""16"",
			},
			{
				""title"":""ラインボム"",
				""helpid"":""17"",
			},
			{
				""title"":""ワイドボム"",
				""helpid"":""18"",
			},
			{
				""title"":""レインボーボム"",
				""helpid"":""19"",
			},
			{
				""title"":""ボムの組み合わせ"",
				""helpid"":""20"",
			}]
		},
		{
			""icon"":""friend"",
			""title"":""フレンド"",
			""topic"":[{
				""title"":""フレンドリスト"",
				""helpid"":""21"",
			},
			{
				""title"":""フレンド申請中"",
				""helpid"":""22"",
			},
			{
				""title"":""フレンド承認待ち"",
				""helpid"":""23"",
			},
			{
				""title"":""フレンド検索"",
				""helpid"":""24"",
			},
			{
				""title"":""シェイク検索"",
				""helpid"":""25"",
			},
			{
				""title"":""ＩＤ検索"",
				""helpid"":""26"",
			},
			{
				""title"":""オススメ検索"",
				""helpid"":""27"",
			},
			{
				""title"":""フレンドを作ろう"",
				""helpid"":""28"",
			},
			{
				""title"":""フレンド人数の上限"",
				""helpid"":""29"",
			}]
		},
		{
			""icon"":""monster"",
			""title"":""モンスター"",
			""topic"":[{
				""title"":""モンスターTOP"",
				""helpid"":""30"",
			},
			{
				""title"":""モンスター詳細"",
				""helpid"":""31"",
			},
			{
				""title"":""モンスター枠拡張"",
				""helpid"":""32"",
			},
			{
				""title"":""パーティ編成"",
				""helpid"":""33"",
			},
			{
				""title"":""強化合成TOP"",
				""helpid"":""34"",
			},
			{
				""title"":""強化モンスター選択"",
				""helpid"":""35"",
			},
			{
				""title"":""素材モンスター選択"",
				""helpid"":""36"",
			},
			{
				""title"":""進化モンスター選択"",
				""helpid"":""37"",
			},
			{
				""title"":""進化合成TOP"",
				""helpid"":""38"",
			},
			{
				""title"":""進化素材モンスター"",
				""helpid"":""39"",
			},
			{
				""title"":""究極進化"",
				""helpid"":""40"",
			},
			{
				""title"":""モンスター売却"",
				""helpid"":""41"",
			},
			{
				""title"":""モンスター一覧"",
				""helpid"":""42"",
			},
			{
				""title"":""モンスターの攻撃力"",
				""helpid"":""43"",
			},
			{
				""title"":""モンスターの魔法力"",
				""helpid"":""44"",
			},
			{
				""title"":""スキル"",
				""helpid"":""45"",
			},
			{
				""title"":""スキルレベル"",
				""helpid"":""46"",
			},
			{
				""title"":""種族"",
				""helpid"":""47"",
			},
			{
				""title"":""進化費用を節約するには"",
				""helpid"":""48"",
			}]
		},
		{
			""icon"":""otoiawase"",
			""title"":""オプション"",
			""topic"":[{
				""title"":""オプションTOP"",
				""helpid"":""49"",
			},
			{
				""title"":""お知らせ"",
				""helpid"":""50"",
			},
			{
				""title"":""プレゼントボックス"",
				""helpid"":""51"",
			},
			{
				""title"":""ヘルプ"",
				""helpid"":""52"",
			},
			{
				""title"":""お気に入りユーザー"",
				""helpid"":""53"",
			},
			{
				""title"":""購入履歴"",
				""helpid"":""54"",
			},
			{
				""title"":""各種設定"",
				""helpid"":""55"",
			}]
		},
		{
			""icon"":""kiyaku"",
			""title"":""その他"",
			""topic"":[{
				""title"":""ショップ"",
				""helpid"":""56"",
			},
			{
				""title"":""スターピース"",
				""helpid"":""57"",
			},
			{
				""title"":""ゴールド"",
				""helpid"":""58"",
			},
			{
				""title"":""ガチャ"",
				""helpid"":""59"",
			},
			{
				""title"":""ニコタマ"",
				""helpid"":""60"",
			},
			{
				""title"":""モンスターシェイク"",
				""helpid"":""61"",
			},
			{
				""title"":""プロフィール"",
				""helpid"":""62"",
			},
			{
				""title"":""プロフィールコメント"",
				""helpid"":""63"",
			},
			{
				""title"":""プレイデータ"",
				""helpid"":""64"",
			},
			{
				""title"":""リーダーモンスター"",
				""helpid"":""65"",
			}]
		},
	]";




	// ---------------------------------------------------------------
	// 起動
	protected override void Awake()
	{

		if (!bIsMonsterListInit)
		{
			bIsMonsterListInit = true;
		}

		// インスタンスにデータ設定
		instance = this;

		// リストビュー作成
		base.Awake();

		// 見えないところに配置
		transform.position = new Vector3(0.0f, 0.0f, -200.0f);
		// 最初は小さい状態にしておき、ダイアログを表示するときに拡大
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		// リスト表示範囲の調整
		listViewRect.yMax -= 60f;
	}

	// 開始
	protected override void Start()
	{
		// ヘルプデータ読み込み
		this.helpList = (IList)MiniJSON.Json.Deserialize(helpJson);

		// リストビュー初期化
		base.Start();
	}














	/// <summary>
	/// Loads the shared help select panel as a child of this view and makes it entry 0 of
	/// multilistViewObject, the list that BuildHelpList and ShowAllListView walk. A failed load
	/// only logs, leaving any previously registered panel in place.
	/// </summary>
	void SetCommonUI()
	{
		// 共通リストパーツ読み込み
		GameObject listPanelPrefab = GUIManager.LoadCommonGUI("Help/HelpSelectListPanel", this.gameObject);
		if (listPanelPrefab == null)
		{
			Debug.LogError("CommonUI Parts Load Failed!!");
		}
		else
		{
			// The panel keeps its loaded y but is pinned to x -16 and z 0, and the same position
			// is stored as the collider's original position so the two agree.
			Vector3 pos = listPanelPrefab.transform.localPosition;
			pos.x = -16;
			pos.z = 0;
			listPanelPrefab.transform.localPosition = pos;
			GUICollider col = listPanelPrefab.GetComponent<GUICollider>();
			col.SetOriginalPos(pos);

			listPanelPrefab.GetComponent<GUISelectPanelParts>().SetParentListView2(this.gameObject);
			// Each ShowGUI loads a fresh copy, so the copy from an earlier call is destroyed
			// unless the loader handed back the same object.
			if (commonListPanel != null && commonListPanel != listPanelPrefab)
			{
				Destroy(commonListPanel);
			}
			commonListPanel = listPanelPrefab;
			// リストビューにプレハブを登録
			if (multilistViewObject.Count <= 0)
			{
				// An empty list gets the panel appended; otherwise slot 0 is overwritten.
				multilistViewObject.Add(listPanelPrefab);
			}
			else
			{
				multilistViewObject[0] = listPanelPrefab;
			}
		}
	}







	/// <summary>
	/// Destroys the parts from the previous build, instantiates one helpBaseListPart copy per JSON
	/// group and lets each fill itself from its group and the icon table. Every registered view
	/// whose name ends in "Panel" and carries GUISelectPanelHelp then receives the whole part list
	/// with initLocation set. It relies on Start having filled helpList and on SetCommonUI having
	/// registered the panel, which ShowGUI calls just before.
	/// </summary>
	void BuildHelpList()
	{
		foreach (GUIHelpBaseListPart oldPart in this.helpBasePart)
		{
			// The null check covers parts whose objects were already destroyed elsewhere.
			if (oldPart != null)
			{
				Destroy(oldPart.gameObject);
			}
		}
		this.helpBasePart.Clear();

		foreach (IDictionary group in this.helpList)
		{
			GameObject helpBaseListObj = Instantiate(helpBaseListPart) as GameObject;
			GUIHelpBaseListPart helpBasePartScript = helpBaseListObj.GetComponent<GUIHelpBaseListPart>();
			if (helpBasePartScript != null)
			{
				this.helpBasePart.Add(helpBasePartScript);

			}

			helpBasePartScript.Build(helpIconTable, group);

		}

		if (multilistViewObject != null)
			foreach (GameObject multilistView in multilistViewObject)
			{
				// Matching is by name suffix, so a view whose name lacks "Panel" is left unfilled.
				if (multilistView != null && multilistView.name.EndsWith("Panel"))
				{
					GUISelectPanelHelp helpPanel = multilistView.GetComponent<GUISelectPanelHelp>();
					if (helpPanel != null)
					{
						helpPanel.initLocation = true;
						helpPanel.AllBuild(this.helpBasePart);
					}
				}
			}
	}

	#region OVERRIDE

	// 表示
	public override void ShowGUI()
	{
		// 元の大きさを取得
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// 共通のリストパーツを登録
		SetCommonUI();

		//リスト構築
		this.BuildHelpList();

		//表示指示
		base.ShowGUI();

		//拡大率を戻してアニメーションする為に再度拡大率を変更
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

		//表示
		ShowDialog();
	}

	#endregion
	// 戻るボタンを押したときの処理
	public override void PushCloseButton()
	{
		// HideDialog with no delay; FinishHide runs when its scale tween completes.
		HideDialog(0);
	}

	// ---------------------------------------------------------------
	// リストビューの表示、非表示

	void ShowAllListView(bool flag)
	{
		// Toggles each registered list view and every direct child whose name starts with
		// "ScrollBar"; deeper descendants are not searched. The show and hide animations turn them
		// off, and FinishShow turns them back on.
		if (multilistViewObject != null)
		{
			foreach (GameObject listView in multilistViewObject)
			{
				listView.SetActive(flag);
			}
		}
		foreach (Transform child in transform)
		{
			if (child.gameObject.name.StartsWith("ScrollBar"))
			{
				child.gameObject.SetActive(flag);
			}
		}
	}
	/// <summary>
	/// iTween callback named in ShowDialog's scale tween; runs once the dialog has finished
	/// growing.
	/// </summary>
	public void FinishShow()
	{
		//表示
		ShowAllListView(true);
	}
	/// <summary>
	/// iTween callback named in HideDialog's scale tween.
	/// </summary>
	public void FinishHide()
	{
		this.CloseView();
	}
	/// <summary>
	/// Animates the selected-part objects back, then an iTween oncomplete on this object runs
	/// CloseHandler after fadeTime. closeEnd replaces any callback stored earlier, even when it is
	/// null.
	/// </summary>
	protected void CloseDialog(Action closeEnd = null)
	{
		endCallBack = closeEnd;
		// アニメーションを掛けながら終了

		if (selectPart2 != null)
		{
			iTween.MoveTo(selectPart2, iTween.Hash("islocal", true, "position", usePartPosition2, "time", fadeTime, "easeType", "linear"));
		}
		if (selectPanel2 != null)
		{
			//表示
			selectPanel2.enabled = true;

			//座標差分を計算し元の場所へ戻るように設定
			Vector3 subPos = topPartPosition2 - usePartPosition2;
			// Moves the panel in world space by the negated difference between the saved start and
			// saved current positions: with top (0,100,0) and use (0,40,0), subPos is (0,60,0) and
			// the panel moves by (0,-60,0).
			iTween.MoveTo(selectPanel2.gameObject, iTween.Hash("islocal", false, "position", (selectPanel2.transform.position + new Vector3(-subPos.x, -subPos.y, 0)), "time", fadeTime, "easeType", "linear"));
		}
		if (uiPartSelectObj2 != null)
		{
			iTween.ScaleTo(uiPartSelectObj2, iTween.Hash("islocal", true, "scale", new Vector3(0.0f, 0.0f, 0.0f), "time", fadeTime, "easeType", "linear"));

		}


		// This tween passes no position; its oncomplete calls CloseHandler on this object after
		// fadeTime.
		iTween.MoveTo(this.gameObject, iTween.Hash(
						"time", fadeTime,
						"oncomplete", "CloseHandler",
						"easeType", "linear"));
	}
	/// <summary>
	/// Calls OnDestroy directly to release the barrier and the selected-part objects before
	/// invoking the stored close callback; Unity calls OnDestroy again when the object is
	/// destroyed, and the null checks there then skip objects already gone.
	/// </summary>
	protected virtual void CloseHandler()
	{
		OnDestroy();
		if (endCallBack != null)
		{
			endCallBack();
		}
	}
	void OnDestroy()
	{
		// バリアオブジェクトを解除
		if (BarrierObject != null)
		{
			BarrierObject.SetActive(false);
		}
		//操作部分オブジェクト削除
		if (uiPartSelectObj2 != null)
		{
			Destroy(uiPartSelectObj2);
		}
		if (selectPart2 != null)
		{
			Destroy(selectPart2);
		}
	}

	/// <summary>
	/// Sends CloseSendMessage by name through Unity's SendMessage; nothing is sent when no target
	/// object is set.
	/// </summary>
	protected void CloseView()
	{
		// 閉じたときに指定メッセージを送信
		if (CloseSendMessageObject != null)
		{
			CloseSendMessageObject.SendMessage(CloseSendMessage);
		}
	}
	/// <summary>
	/// Recursively switches off the Collider and GUICollider of every descendant of InTransform,
	/// children before their parents; InTransform itself is left unchanged.
	/// </summary>
	protected void DisableCollider(Transform InTransform)
	{
		foreach (Transform child in InTransform)
		{
			DisableCollider(child);

			Collider col = child.gameObject.GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = false;
			}
			GUICollider gui_col = child.GetComponent<GUICollider>();
			if (gui_col != null)
			{
				gui_col.activeCollider = false;
			}

		}
	}
	/// <summary>
	/// Removes the first iTween component on the object so a new show or hide tween does not run
	/// alongside one still in progress.
	/// </summary>
	void DeleteiTween(GameObject go)
	{
		iTween itween = go.GetComponent<iTween>();
		if (null != itween)
		{
			Destroy(itween);
		}
	}

	// 表示開始アニメーション
	public void ShowDialog()
	{
		// List views stay hidden until FinishShow so they are not visible while the dialog is
		// scaling.
		ShowAllListView(false);
		Hashtable table = new Hashtable();
		DeleteiTween(this.gameObject);

		// 見えない状態から始める
		this.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
		// Jumps to TargetPosition while keeping the current z, so the spring tween to local (0,0)
		// makes the dialog grow out of that point.
		TargetPosition.z = this.gameObject.transform.position.z;
		this.gameObject.transform.position = TargetPosition;

		// アニメーション時間
		float showTime = 0.3f;

		// 拡大
		table.Add("x", 1);
		table.Add("y", 1);
		table.Add("time", showTime);
		table.Add("delay", 0.2f);
		table.Add("easeType", "spring");
		table.Add("oncompletetarget", this.gameObject);
		// FinishShow is called on this object after the 0.2s delay plus the 0.3s scale.
		table.Add("oncomplete", "FinishShow");
		table.Add("islocal", true);

		iTween.ScaleTo(this.gameObject, table);

		// 移動
		table.Clear();
		// The same table is reused for the move tween, so it was cleared first; this tween has no
		// oncomplete.
		table.Add("x", 0);
		table.Add("y", 0);
		table.Add("time", showTime);
		table.Add("delay", 0.2f);
		table.Add("easeType", iTween.EaseType.spring);
		table.Add("islocal", true);
		iTween.MoveTo(this.gameObject, table);
	}

	// 表示終了アニメーション
	public void HideDialog(float delay = 0)
	{
		ShowAllListView(false);
		Hashtable table = new Hashtable();
		DeleteiTween(this.gameObject);

		// アニメーション時間
		float showTime = 0.2f;

		// 縮小
		table.Add("x", 0.01f);
		table.Add("y", 0.01f);
		table.Add("time", showTime);
		table.Add("delay", delay);
		table.Add("easeType", "easeInSine");
		table.Add("oncompletetarget", this.gameObject);
		// After the delay plus 0.2s the shrink completes and FinishHide sends the close message;
		// the view stays at 0.01 scale rather than being deactivated.
		table.Add("oncomplete", "FinishHide");
		table.Add("islocal", true);

		iTween.ScaleTo(this.gameObject, table);

		// 移動
		table.Clear();
		// Moves back toward TargetPosition's x and y in local space, while ShowDialog placed the
		// view there in world space.
		table.Add("x", TargetPosition.x);
		table.Add("y", TargetPosition.y);
		table.Add("time", showTime);
		table.Add("delay", delay);
		table.Add("easeType", iTween.EaseType.linear);
		table.Add("islocal", true);

		iTween.MoveTo(this.gameObject, table);
	}

	//戻る
	public static void ReturnToShopItems()
	{
		// ショップメニューに戻る
		GUIMain.ReqScreen("UIMenu", true);
	}

	//getHelpicon
	public static string[] GetHelpIconNames()
	{
		// Returns the static array itself, so changes made by a caller affect every later reader.
		return helpIconNames;
	}

	// JSON設定
	public static void SetHelpJson(string str)
	{
		// Only affects views whose Start runs after this call, since Start is where helpJson is
		// parsed.
		helpJson = str;
	}
}
