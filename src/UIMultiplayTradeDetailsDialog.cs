/*
 * Shows one exchange entry: its required materials with owned versus needed counts, and a choice
 * of buttons that depends on the limit type, whether every material is owned, and how many
 * exchanges remain. Initialize must run first, because it creates one material row per required
 * item, and DrawUpdate indexes those rows by the same position. Each time the dialog is shown,
 * DrawUpdate recalculates the counts. Initialize also starts a coroutine that downloads the reward
 * image's asset bundle. Confirming a trade sends the exchange request, then reloads item info,
 * shows a success message, and finally opens the monster information dialog for the reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMultiplayTradeDetailsDialog : UIDialog
{
	[SerializeField]
	private GameObject	m_TradeMaterialObj;

	[SerializeField]
	private GameObject	m_ButtonOkObj;

	[SerializeField]
	private GameObject	m_ButtonNgObj;

	[SerializeField]
	private GameObject	m_ButtonUnlimitOkObj;

	[SerializeField]
	private GameObject	m_ButtonUnlimitNgObj;

	[SerializeField]
	private UITexture	m_TradeMonsterDetail;

	private MultiExchangeInfo		m_Info;
	private int						m_ExchangeId;

	private List<GameObject>		m_TradeMaterialObjList	= new List<GameObject>();

	private void Start()
	{
	}

	protected override void OnShown()
	{
		base.OnShown();

		// The counts are redrawn on every show, so they reflect the current owned items after a
		// trade or after returning from another dialog.
		DrawUpdate();
	}

	protected override void OnHidden()
	{
		base.OnHidden();

		StopCoroutine(DownLoadAssetBundle());
	}

	public void		Initialize(int ExchangeId)
	{
		m_ExchangeId = ExchangeId;
		// The rows are built only if the exchange exists; otherwise the list stays empty.
		m_Info = masterDataManager.Instance.GetExchangeInfo(m_ExchangeId);

		if (m_Info != null)
		{
			AssetData[] FromItems = m_Info.GetFromItems();

			bool HaveItem = true;

			for (int i = 0; i < FromItems.Length; i++)
			{
				AssetData asset = FromItems[i];

				GameObject obj = m_TradeMaterialObj;
				GameObject parent = Instantiate(obj) as GameObject;
				int num = GetItemNum(asset.AssetValue);

				parent.transform.parent = obj.transform.parent;
				parent.transform.localPosition = obj.transform.localPosition;
				parent.transform.localScale = obj.transform.localScale;
				// Rows go two to a line, 290 apart, and each line sits 40 lower; i=3 lands at
				// (290,-80).
				parent.transform.localPosition += new Vector3((i % 2) * 290.0f, (i / 2) * -40.0f, 0.0f);
				// {0:0000} pads to four digits, so AssetValue 7 loads MonsterMaterial_0007.
				string	MaterialIconFileName = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", asset.AssetValue);
				parent.transform.FindChild("MaterialIcon").gameObject.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture(MaterialIconFileName, 1, 1, TextureFormat.ARGB4444, false, false);
				parent.transform.FindChild("NameText").gameObject.GetComponent<GameStringsFont>().text = asset.AssetName;

				m_TradeMaterialObjList.Add(parent);
			}
		}

		// 更新
		DrawUpdate();

		StartCoroutine(DownLoadAssetBundle());
	}

	// 描画更新.
	private void		DrawUpdate()
	{
		// The info is fetched again so that exchangeCount is current after a trade.
		m_Info = masterDataManager.Instance.GetExchangeInfo(m_ExchangeId);
		if (m_Info != null)
		{
			// 交換アイテムの数を調べる
			AssetData[] FromItems = m_Info.GetFromItems();
			bool HaveItem = true;
			for (int i = 0; i < FromItems.Length; i++)
			{
				AssetData asset = FromItems[i];

				GameObject obj = m_TradeMaterialObjList[i];
				int num = GetItemNum(asset.AssetValue);

				// アイテムの数が足りない時は色をつける
				string NumText;
				string NameText;
				// If any single material is short, both of its texts turn grey and HaveItem
				// becomes false; for example 2 owned out of 5 needed shows "2/5" in grey.
				if (num < asset.AssetNum)
				{
					NumText		=	"[AFAFAF]" + num + "/" + asset.AssetNum;
					NameText	=	"[AFAFAF]" + asset.AssetName;
					HaveItem	=	false;
				}
				else
				{
					NumText		=	"[FFFF00]" + num + "/[FFFFFF]" + asset.AssetNum;
					NameText	=	asset.AssetName;
				}

				obj.transform.FindChild("NumText").gameObject.GetComponent<GameStringsFont>().text = NumText;
				obj.transform.FindChild("NameText").gameObject.GetComponent<UILabel>().text = NameText;
			}

			// For unlimited exchanges only the unlimited pair is used, and exactly one of that
			// pair is shown.
			if (m_Info.limitType == MultiExchangeInfo.LIMIT_TYPE.UNLIMIT)
			{
				m_ButtonOkObj.SetActive(false);
				m_ButtonNgObj.SetActive(false);

				if (HaveItem)
				{
					m_ButtonUnlimitOkObj.SetActive(true);
					m_ButtonUnlimitNgObj.SetActive(false);
				}
				else
				{
					m_ButtonUnlimitOkObj.SetActive(false);
					m_ButtonUnlimitNgObj.SetActive(true);
				}
			}
			else
			{
				// possible is the number of exchanges left; limitCount 3 with exchangeCount 1
				// shows 2. Both labels get the text so whichever button is visible shows it.
				int possible = m_Info.limitCount - m_Info.exchangeCount;
				string number = "あと" + possible + "回交換可能";
				m_ButtonOkObj.transform.FindChild("TradeLabel").gameObject.GetComponent<GameStringsFont>().text = number;
				m_ButtonNgObj.transform.FindChild("TradeLabel").gameObject.GetComponent<GameStringsFont>().text = number;

				m_ButtonUnlimitOkObj.SetActive(false);
				m_ButtonUnlimitNgObj.SetActive(false);

				// OK requires every material and at least one exchange left; otherwise the NG
				// button is shown.
				if (HaveItem && possible > 0)
				{
					m_ButtonOkObj.SetActive(true);
					m_ButtonNgObj.SetActive(false);
				}
				else
				{
					m_ButtonOkObj.SetActive(false);
					m_ButtonNgObj.SetActive(true);
				}
			}
		}

		// 素材のページを非表示.
		m_TradeMaterialObj.SetActive(false);
	}

	// アセットバンドルを事前にダウンロード.
	private IEnumerator DownLoadAssetBundle()
	{
		// 念のためひとつ待つ
		yield return null;

		if (m_Info == null)
		{
			yield break;
		}

		AssetData Asset = m_Info.GetToItem();
		if (Asset == null)
		{
			yield break;
		}

		List<string> AssetBundleFileName = new List<string>();
		AssetBundleFileName.Add(string.Format("Images/TradeMonsterDetails/TradeMonsterDetail_{0:0000}", Asset.AssetValue) + ".unity3d");

		// The callback is found by method name on this gameObject, so FinishDownload must keep its
		// name.
		masterDataManager.Instance.AssetBundleDownloadForSeparete(AssetBundleFileName, gameObject, "FinishDownload");
	}

	private void		FinishDownload()
	{
		// m_Info is checked again because it may have changed between the download starting and
		// finishing.
		if (m_Info == null)
		{
			return;
		}
		
		AssetData Asset = m_Info.GetToItem();
		if (Asset == null)
		{
			return;
		}
		
		// The texture is loaded from the same path as the bundle, without the .unity3d extension.
		m_TradeMonsterDetail.mainTexture = AssetManager.LoadTexture(string.Format("Images/TradeMonsterDetails/TradeMonsterDetail_{0:0000}", Asset.AssetValue), 1, 1, TextureFormat.RGBA4444, false, false);
	}

	// アセットするモンスター or 素材 or アイテムの数を調べる
	private int			GetItemNum(int AssetValue)
	{
		int Num = 0;

		// 交換できる素材・アイテムの所持数を調べる
		foreach (AssetData asset in masterDataManager.Instance.worldQuestData.multiInfo.itemDatas)
		{
			// Uses the first owned entry with a matching value; an item that is not owned gives 0.
			if (asset.AssetValue == AssetValue)
			{
				Num = asset.AssetNum;
				break;
			}
		}

		return Num;
	}

	// OKボタンを押したら
	private void		ButtonOk()
	{
		UIMessageDialog dialog = RsGUIManager.ReqDialog<UIMessageDialog>("UIMessageDialog");
		
		// Only the OK choice runs TradeMonsterOk; cancel does nothing here.
		dialog.Initialize(UIMessageDialog.TYPE.DOUBLE, "アイテムを消費して\nキャラクターと交換します\n\nよろしいですか？\n\n[FFFF00]獲得したキャラクターは\nプレゼントボックスに贈られます", "OK!", TradeMonsterOk, "キャンセル");
	}
	
	// NGボタンを押したら
	private void		ButtonNg()
	{
		UIMessageDialog dialog = RsGUIManager.ReqDialog<UIMessageDialog>("UIMessageDialog");
		
		dialog.Initialize(UIMessageDialog.TYPE.SINGLE_CLOSE, "交換に必要なアイテムが\n足りません", null, null);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void		ButtonItem()
	{
		RsGUIManager.ReqDialog("UIMultiplayTradeItemListDialog");
	}

	private void		TradeMonsterOk()
	{
		APIAccessParameter param = new APIAccessParameter();
		// The id comes from the fetched info rather than from m_ExchangeId.
		param.m_nMultiExchangeId = m_Info.exchangeId;
		APIAgent.Instance.Access(APIAccessId.MULTI_EXCHANGE_ITEM, this, "resultItemTradeSuccess", "resultItemTradeError", param);
	}

	private void		resultItemTradeSuccess()
	{
		// Item info is requested again before the success message, so owned counts are refreshed.
		APIAgent.Instance.Access(APIAccessId.MULTI_GET_ITEM_INFO, this, "resultGetItemInfoSuccess", "resultGetItemInfoError");
	}

	private void		resultItemTradeError()
	{
		// Retries the same trade request, exchange id included.
		TradeMonsterOk();
	}

	private void		resultGetItemInfoSuccess()
	{
		UIMessageDialog dialog = RsGUIManager.ReqDialog<UIMessageDialog>("UIMessageDialog");

		AssetData asset = m_Info.GetToItem();
		dialog.Initialize(UIMessageDialog.TYPE.SINGLE_CLOSE, "アイテムを\n\n[FFFF00]" + asset.AssetName + "\n\n[FFFFFF]に交換しました\n[FFFF00]プレゼントボックスから\nお受け取りください", "OK!", OpenMonsterInformationDLG);
	}

	private void		resultGetItemInfoError()
	{
		// Each error reissues the same request with the same callbacks.
		APIAgent.Instance.Access(APIAccessId.MULTI_GET_ITEM_INFO, this, "resultGetItemInfoSuccess", "resultGetItemInfoError");
	}



	private void		OpenMonsterInformationDLG()
	{
		// ゲットしたキャラクターのMonsterData.
		AssetData asset = m_Info.GetToItem();
		MonsterData monster = MonsterManager.CreateDammyMonsterData(asset.AssetValue, 1);
		
		// The monster information dialog takes its monster from this static field, so it must be
		// set before the dialog is requested.
		GUIScreenMonsterInfoDLG.monsterView = monster;
		
		UIWrapperShowCommonDialog retDlg = RsGUIManager.ReqDialog<UIWrapperShowCommonDialog>("UIWrapperShowCommonDialog");
		retDlg.ShowCommonDialog((x) => {
			// When the shown dialog reports back, the monster's prefab is destroyed.
			Destroy(monster.MonsterPrefab);
		}, "UIMonsterInformationDLG");
	}
}
