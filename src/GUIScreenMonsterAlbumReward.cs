/*
 * Drives a Unity screen that lists album present rewards and lets the user claim one. When shown,
 * it loads a shared list panel and a parts template, stores the panel as the first multi-list view
 * and builds it from the user's album present items. A static entry point plays a confirm sound
 * and hands the chosen item to the live instance. The instance remembers the reward id and calls
 * the receive API with callbacks named by string. On success it reloads monster data, shows an
 * alert listing that reward's assets and rebuilds the list.
 */
using System;
using UnityEngine;

public class GUIScreenMonsterAlbumReward : GUIScreenMultiView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. PartsCall_S depends on it, so it only works while a
	/// screen instance exists.
	/// </summary>
	private static GUIScreenMonsterAlbumReward Instance;
	private GUISelectPanelAlbumReward selectPanel;
	/// <summary>
	/// Holds the claimed reward id between the API request and SuccessGetPresent, which matches
	/// list items against it.
	/// </summary>
	private int reward_id_bk;

	// Use this for initialization
	protected override void Awake()
	{
		Instance = this;
		base.Awake();
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		Instance = null;
	}

	private void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI("UIMonsterAlbumReward"))
		{
			GameObject listPanel = GUIManager.LoadCommonGUI("Album3D/AlbumRewardSelectListPanel", base.gameObject);
			Vector3 localPosition = listPanel.transform.localPosition;
			// Only x is reset. The collider's original position is set to this adjusted value, so
			// later position resets use x = 0.
			localPosition.x = 0f;
			listPanel.transform.localPosition = localPosition;
			GUICollider panelCollider = listPanel.GetComponent<GUICollider>();
			panelCollider.SetOriginalPos(localPosition);

			GameObject parts = GUIManager.LoadCommonGUI("Album3D/Parts", base.gameObject);
			listPanel.GetComponent<GUISelectPanelAlbumReward>().selectParts = parts;
			// If a child named "ListPartsAlbumReward" exists, it replaces the whole parts object
			// as the template, and the panel also gets its parent list view.
			foreach (Transform child in parts.transform)
			{
				if (child.gameObject.name == "ListPartsAlbumReward")
				{
					listPanel.GetComponent<GUISelectPanelAlbumReward>().selectParts = child.gameObject;
					listPanel.GetComponent<GUISelectPanelAlbumReward>().SetParentListView(base.gameObject);
				}
			}
			listPanel.GetComponent<GUISelectPanelParts>().SetParentListView(base.gameObject);

			// Reuses slot 0 on later shows instead of appending another panel each time.
			if (this.multilistViewObject.Count <= 0)
			{
				this.multilistViewObject.Add(listPanel);
			}
			else
			{
				this.multilistViewObject[0] = listPanel;
			}
		}
	}

	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		SetCommonUI();
		if (this.multilistViewObject != null)
		{
			foreach (GameObject current in this.multilistViewObject)
			{
				// Only views whose name ends in "Panel" count as the select panel; if several
				// match, the last one is kept.
				if ((UnityEngine.Object)current != (UnityEngine.Object)null && current.name.EndsWith("Panel"))
				{
					this.selectPanel = current.GetComponent<GUISelectPanelAlbumReward>();
					if ((UnityEngine.Object)this.selectPanel != (UnityEngine.Object)null)
					{
						this.selectPanel.initLocation = true;
						AlbumPresentListItem[] aliAll = masterDataManager.Instance.userPresent.albumPresentListItems;
						this.selectPanel.AllBuild(aliAll);
					}
				}
			}
		}
		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	public static void PartsCall_S(AlbumPresentListItem APData)
	{
		// 決定音
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
		Instance.PartsCall(APData);
	}

	private void PartsCall(AlbumPresentListItem APData)
	{
		APIAccessParameter p = new APIAccessParameter();
		p.m_nAlbumPresentRewardId = (int)APData.RewardId;

		reward_id_bk = APData.RewardId;

		// The success and error handlers are passed as method-name strings, so renaming either
		// method breaks its callback.
		APIAgent.Instance.Access(APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT, this, "SuccessGetPresent", "ErrorGetPresent", p, false, false);
	}

	private void SuccessGetPresent()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();

		string alertText = string.Empty;
		AlbumPresentListItem[] aliAll = masterDataManager.Instance.userPresent.albumPresentListItems;
		string assetName = string.Empty;

		for(int i=0; i<aliAll.Length; i++)
		{
			AlbumPresentListItem aliData = aliAll[i];
			if (reward_id_bk == aliAll[i].RewardId)
			{
				for (int j = 0; j < aliData.AssetList.Length; j++)
				{
					int assetCategory = (int)aliData.AssetList[j].AssetCategoryId;
					int assetValue = (int)aliData.AssetList[j].AssetValue;
					int assetNum = (int)aliData.AssetList[j].AssetNum;

					assetName = AssetData.GetAssetName(assetCategory, assetValue);
					// Counts above one get a thousands-separated suffix in the current culture,
					// e.g. 1500 gives "name×1,500". Entries are joined with CRLF, with no trailing
					// break.
					if (assetNum > 1)
					{
						assetName = assetName + "×" + assetNum.ToString("n0");
					}

					alertText = alertText + assetName;
					if (j + 1 < aliData.AssetList.Length)
					{
						alertText = alertText + "\r\n";
					}
				}
			}
		}

		// アラート設定
		CMDWindowAlert.SetAlertText(alertText);
		CMDWindowAlert.SetTextOffset(0f, -0f);
		CMDWindowAlert.SetAddHeight(0f);
		CMDWindowAlert.SetButtonFonts("OK!", string.Empty, "CANCEL", string.Empty);
		GUIMain.ShowCommonDialog(null, "CMDAlbumReward1", true);

		// Reads the list again after the dialog call and rebuilds the panel only if ShowGUI found
		// one.
		AlbumPresentListItem[] aliRefreshed = masterDataManager.Instance.userPresent.albumPresentListItems;
		if ((UnityEngine.Object)this.selectPanel != (UnityEngine.Object)null)
		{
			this.selectPanel.AllBuild(aliRefreshed);
		}
	}
	private void ErrorGetPresent()
	{
	}
}
