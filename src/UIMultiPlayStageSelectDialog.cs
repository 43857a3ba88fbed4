/*
 * Runs the multiplayer stage-select dialog. A carousel of stage pages (GridStage) picks a
 * difficulty label, and a separate grid (GridDungeon) shows only the dungeon parts whose
 * master-data Level equals that label. When shown, it builds one part per dungeon from master
 * data, centers the carousel on m_Index, and fills the grid. Later carousel moves reach OnCenter,
 * which updates m_Index and refilters the grid. LockObjects hide as the player's dungeon level
 * rises.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMultiPlayStageSelectDialog : UIDialog
{
	[SerializeField]
	private UIGrid GridDungeon;

	[SerializeField]
	private UIGrid GridStage;

	[SerializeField]
	private UIPageIndicator Page;

	[SerializeField]
	private RsUICenterOnChild Center;

	[SerializeField]
	private GameObject[] LockObjects;

	private Action m_OkCallback;

	private Action m_CancelCallback;

	/// <summary>
	/// Holds every created dungeon part, whether it is shown or not. CreateDungeons destroys and
	/// refills it.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	private bool m_Init;

	/// <summary>
	/// -1 means no page has been chosen yet. The first SetCommonUI replaces it with the player's
	/// level minus one and keeps it after that.
	/// </summary>
	private int m_Index = -1;

	private void Start()
	{
		APISocketMatching.Instance.Close();
	}

	public override void Show(bool _anim = false)
	{
		base.Show(_anim);
	}

	public override bool OnForcus(bool _isFocusIn)
	{
		if (_isFocusIn)
		{
			APISocket.Instance.DisConnect();
		}
		return base.OnForcus(_isFocusIn);
	}

	protected override void OnShown()
	{
		base.OnShown();
		// m_Init is set only after SetCommonUI, so OnCenter calls that arrive before this point
		// return early.
		RsGUIManager.ReqBarrierHide();
		SetCommonUI();
		m_Init = true;
		int dungeonLevel = masterDataManager.Instance.worldQuestData.multiInfo.dungeonLevel;
		bool active = true;
		// A lock is hidden once dungeonLevel exceeds its position plus one. For example,
		// dungeonLevel 3 hides LockObjects[0] and [1] and keeps [2] onward visible.
		for (int i = 0; i < LockObjects.Length; i++)
		{
			active = true;
			if (dungeonLevel > i + 1)
			{
				active = false;
			}
			LockObjects[i].SetActive(active);
		}
	}

	private void SetCommonUI()
	{
		// Nothing is built unless multiStatus equals 1.
		if (masterDataManager.Instance.userEtcData.multiStatus == 1)
		{
			CreateDungeons();
			if (m_Index == -1)
			{
				m_Index = masterDataManager.Instance.worldQuestData.multiInfo.dungeonLevel - 1;
			}
			Debug.Log(" INDES " + m_Index);
			Page.SetParts(GridStage.GetChildList().Count, m_Index);
			Center.CenterOn(GridStage.GetChild(m_Index));
			string level = "初級";
			// Indices 0 to 4 map to the labels that OnCenter also uses. Any other index keeps the
			// first label.
			switch (m_Index)
			{
			case 0:
				level = "初級";
				break;
			case 1:
				level = "中級";
				break;
			case 2:
				level = "上級";
				break;
			case 3:
				level = "超上級";
				break;
			case 4:
				level = "究極級";
				break;
			}
			AllBuild(level);
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
		UIMultiPlayScreen.instance.ShowTop();
		if (m_CancelCallback != null)
		{
			m_CancelCallback();
		}
		RsGUIManager.ReqDialog("UIMultiPlayTopDialog");
	}

	private void ButtonItem()
	{
		RsGUIManager.ReqDialog("UIMultiplayTradeItemListDialog");
	}

	private void ButtonReward()
	{
		UIDialogWebView.ShowDialog("報酬一覧", APIAgent.Instance.GetUrlForMultiQuestReward(), delegate(int x)
		{
			Debug.Log(x);
		});
	}

	public void SetButtonAction(Action OkCallback, Action CancelCallback)
	{
		m_OkCallback = OkCallback;
		m_CancelCallback = CancelCallback;
	}

	private void CreateDungeons()
	{
		// Earlier parts are destroyed before the rebuild, so repeated shows do not pile up
		// duplicates. If dungeons is null, the list stays empty.
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			UnityEngine.Object.Destroy(m_ObjList[i]);
		}
		m_ObjList.Clear();
		MultiDungeonInfo[] dungeons = masterDataManager.Instance.worldQuestData.multiInfo.dungeons;
		if (dungeons == null)
		{
			return;
		}
		for (int j = 0; j < dungeons.Length; j++)
		{
			GameObject partObject = RsGUIManager.CreateUI("UIMultiPlayStageSelectParts", null);
			partObject.name = "dungeon_" + j;
			UIMultiPlayStageSelectParts stageParts = partObject.GetComponent<UIMultiPlayStageSelectParts>();
			if (stageParts != null)
			{
				stageParts.SetQuestData(dungeons[j]);
			}
			m_ObjList.Add(partObject);
		}
		ResetView();
	}

	private void ResetView()
	{
		// Every part is moved out of the grid and hidden. AllBuild then re-adds only the matching
		// ones, so the grid lays out just those.
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			m_ObjList[i].transform.parent = GridDungeon.transform.parent;
			m_ObjList[i].SetActive(false);
		}
	}

	public void AllBuild(string level = "初級")
	{
		ResetView();
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			UIMultiPlayStageSelectParts stageParts = m_ObjList[i].GetComponent<UIMultiPlayStageSelectParts>();
			// Matching is an exact string comparison between the master data Level and the label
			// passed in.
			WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(stageParts.m_DungeonData.WorldDungeonID);
			if (worldDungeonMasterData.Level == level)
			{
				m_ObjList[i].transform.parent = GridDungeon.transform;
				m_ObjList[i].transform.localScale = Vector3.one;
				m_ObjList[i].SetActive(true);
			}
		}
		// Asks the grid to lay out its new children again.
		GridDungeon.repositionNow = true;
	}

	private void OnCenter(GameObject centerObj)
	{
		if (null == centerObj || !m_Init)
		{
			return;
		}
		Debug.Log(" NAME " + centerObj.name);
		string level = string.Empty;
		// Carousel children are expected to be named "1" to "5". Any other name leaves level
		// empty, so there is no rebuild and no sound, and the page indicator refreshes with the
		// unchanged m_Index.
		switch (centerObj.name)
		{
		case "1":
			level = "初級";
			m_Index = 0;
			break;
		case "2":
			level = "中級";
			m_Index = 1;
			break;
		case "3":
			level = "上級";
			m_Index = 2;
			break;
		case "4":
			level = "超上級";
			m_Index = 3;
			break;
		case "5":
			level = "究極級";
			m_Index = 4;
			break;
		}
		if (string.Empty != level)
		{
			AllBuild(level);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL, false, false, 3);
		}
		Page.Refresh(m_Index);
	}

	private void OnArrowLeft()
	{
		// Steps to the neighboring page. If no child is returned, nothing happens.
		Transform child = GridStage.GetChild(m_Index - 1);
		if (null != child)
		{
			Center.CenterOn(child);
		}
	}

	private void OnArrowRight()
	{
		Transform child = GridStage.GetChild(m_Index + 1);
		if (null != child)
		{
			Center.CenterOn(child);
		}
	}
}
