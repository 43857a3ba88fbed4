/*
 * Builds and animates the dungeon list on the stage select screen, in event, week or normal form
 * as chosen by GUIScreenStageCommon.isNormalSS. ShowGUI calls SetCommonUI to load that mode's
 * prefabs, puts the list panel in multilistViewObject[0] and caches its
 * GUISelectPanelStageDungeon2. ShowDungeon counts the playable dungeons, sets up the optional
 * dungeon line effect and builds the list, plus at most one guerrilla entry. It then starts one
 * iTween value tween per item, which calls back into StartShow and FinishShow. HideDungeon runs
 * reverse-staggered tweens that end in FinishHide. ShowGUI must run first, because most other
 * methods use the cached panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GUIViewStageDungeon2 : GUICommonMultiView
{
	public UserStageData userStageData;
	public int shindenDungeonType = -1;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened view.
	/// </summary>
	public static GUIViewStageDungeon2 instance;
	GUISelectPanelStageDungeon2 stageDungeonPanel;
	bool showDungeon;
	float panelOffsetX;
	GameObject panelbg;

	public bool isLifeBar = true;
	/// <summary>
	/// Created only in normal mode and null for event and week, so ShowDungeon checks it before
	/// use.
	/// </summary>
	GuiEffectDungeonLine dLine;

	/// <summary>
	/// When true, ShowDungeon delays the line timings by 0.2s and gives normal-mode items later,
	/// longer tweens.
	/// </summary>
	public bool isBack = false;
	public bool isShinden = false;
	public bool isWeek = false;
	public bool isEvent = false;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	/// <summary>
	/// Loads this mode's parts and list panel as children of this view. Only normal mode also gets
	/// guerrilla parts and the dungeon line.
	/// </summary>
	void SetCommonUI()
	{
		isWeek = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK;
		isEvent = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT;
		Debug.Log("SetCommonUI");

		GameObject panel;
		GameObject parts;
		GameObject gpars = null;

		if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
		{
			parts = GUIManager.LoadCommonGUI("Stage/Dungeon/EventParts", gameObject);
			panel = GUIManager.LoadCommonGUI("Stage/Dungeon/UIEventDungeonListPanel", gameObject);
		}
		else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
		{
			parts = GUIManager.LoadCommonGUI("Stage/Dungeon/WeekParts", gameObject);
			panel = GUIManager.LoadCommonGUI("Stage/Dungeon/SlantedListPanel", gameObject);
		}
		else
		{
			parts = GUIManager.LoadCommonGUI("Stage/Dungeon/Parts", gameObject);
			gpars = GUIManager.LoadCommonGUI("Stage/Dungeon/GuerrillaParts", gameObject);
			panel = GUIManager.LoadCommonGUI("Stage/Dungeon/SlantedListPanel", gameObject);
		}

		if (!isEvent && !isWeek)
		{
			// Parented to the panel so it moves with it. The y of -230 is the default, which
			// ShowDungeon moves to -320 when five or more lines show.
			GameObject obj = GameObject.Instantiate(Resources.Load("CommonUI/Stage/Dungeon/DungeonLine")) as GameObject;
			obj.transform.parent = panel.transform;
			obj.transform.localPosition = new Vector3(-980f, -230f, -25f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			dLine = obj.GetComponent<GuiEffectDungeonLine>();
		}

		panelOffsetX = panel.transform.localPosition.x;
		showDungeon = false;

		panelbg = transform.Find("panelbg").gameObject;

		// If more than one child is named DungeonParts, the last one found is assigned.
		foreach (Transform child in parts.transform)
		{
			if (child.gameObject.name == "DungeonParts")
			{
				panel.GetComponent<GUISelectPanelStageDungeon2>().selectParts = child.gameObject;
			}
		}

		if (gpars != null)
		{
			foreach (Transform child in gpars.transform)
			{
				if (child.gameObject.name == "DungeonParts")
				{
					panel.GetComponent<GUISelectPanelStageDungeon2>().selectGuerillaParts = child.gameObject;
				}
			}
		}

		// Slot 0 is where ShowGUI later looks for the object whose name ends in Panel.
		multilistViewObject [0] = panel;


		// The parts containers only supply the selectParts and selectGuerillaParts objects, so
		// they stay hidden along with the background.
		panelbg.SetActive(false);
		parts.SetActive(false);
		if (gpars != null)
			gpars.SetActive(false);
	}

    public override void ShowGUI()
    {
		base.ShowGUI();
		// Commonパートの生成
		SetCommonUI();

        //アタッチされているクラスのポインタを変数に格納しておく（キャッシュと呼ぶ）
        if (multilistViewObject != null)
        {
            //全部のGUIに対してポインタを作ってしまうと、（一つのViewは）複数のGUI PlateObjectを持つことが特に多いので
            //名前が Panelで終わっているものだけにキャッシュを作る
            foreach (GameObject gui in multilistViewObject)
            {
                // If several entries end in Panel, the last one's component is cached.
                if (gui.name.EndsWith("Panel"))
                {
                    stageDungeonPanel = gui.GetComponent<GUISelectPanelStageDungeon2>();
                }
            }
        }
    }

	public void HideDialogPanel()
	{
		GameObject DialogPanel = stageDungeonPanel.DialogPanel;

		if (DialogPanel != null)
		{
			Hashtable arg1 = new Hashtable();
			arg1.Add("x" , -680f);
			arg1.Add("time" , 0.2f);
			arg1.Add("delay" , 0.1f);

			iTween.MoveTo(DialogPanel, arg1);
		}
	}
    public void HideDungeon()
    {
		if (dLine != null)
		{
			dLine.HideLines();
		}

		// Each item tween counts 0 to 1 over 0.2s, and the delay is reversed by index. With 4
		// items, item 3 starts at 0.1s and item 0 at 0.4s, so item 0 ends last and its FinishHide
		// starts the move back.
		List<GUIListPartsStageDungeon2> list = stageDungeonPanel.stageParts;
        for (int i = 0; i < list.Count; i++)
        {
			list[i].isTransition = true;
			// Guerrilla entries are hidden at once through their GUIHideObject, not faded with the
			// tween value.
			if(stageDungeonPanel.stageParts[i].isGuerrilla)
			{
				GUIHideObject hObj = stageDungeonPanel.stageParts[i].gameObject.GetComponent<GUIHideObject>();
				hObj.Hide(true);
			}

            Hashtable arg1 = new Hashtable();
            arg1.Add("oncompletetarget" , gameObject);
            arg1.Add("oncomplete" , "FinishHide");
            arg1.Add("oncompleteparams" , i);
            arg1.Add("easetype" , "easeOutSine" );
            arg1.Add("time" , 0.2f);
            arg1.Add("delay" , 0.1f + (list.Count - 1 - i) * 0.1f);
            arg1.Add("from" , 0f);
            arg1.Add("to" , 1f);
            // UpdateHide is sent to the item's own object each frame, not to this view.
            arg1.Add("onupdate" , "UpdateHide");
            arg1.Add("onupdatetarget" , list[i].gameObject);
            iTween.ValueTo(gameObject, arg1);
		}

		panelbg.SetActive(false);
		if (stageDungeonPanel.DialogPanel != null)
		{
			stageDungeonPanel.DialogPanel.SetActive(false);
		}

		ToggleNewStarEffect(false);
    }

	public void HideDungeonWithScaling()
	{
		if (dLine != null)
		{
			dLine.HideLines();
		}

		// Shrinks the dialog to zero scale. CB_OnFinishHideDungeonWithScaling deactivates it only
		// after the scaling ends.
		iTween.ScaleTo(stageDungeonPanel.DialogPanel, iTween.Hash("x",0,"y",0,
		                                                          "time",0.2f,"easetype",iTween.EaseType.easeOutSine,
		                                                          "oncomplete", "CB_OnFinishHideDungeonWithScaling",
		                                                          "oncompletetarget", gameObject)
		);

		panelbg.SetActive(false);
		ToggleNewStarEffect(false);
	}

	void CB_OnFinishHideDungeonWithScaling()
	{
		if(stageDungeonPanel.DialogPanel)
			stageDungeonPanel.DialogPanel.SetActive(false);
	}

	/// <summary>
	/// Returns false when there is no DialogPanel, so true means an existing dialog is inactive.
	/// </summary>
	public bool IsDungeonHide()
	{
		if(stageDungeonPanel.DialogPanel)
		{
			return !stageDungeonPanel.DialogPanel.activeSelf;
		}

		return false;
	}


	public void ToggleNewStarEffect(bool flg)
	{
		GUIEffectMacBounceNotify[] comps = stageDungeonPanel.gameObject.GetComponentsInChildren<GUIEffectMacBounceNotify>();
		foreach (GUIEffectMacBounceNotify comp in comps)
		{
			comp.Toggle(flg);
		}
	}

    public void UnlockStage(int stageID)
    {
        Debug.Log("UnlockStage : stageID=" + stageID);

		stageDungeonPanel.UnlockStage(stageID);


    }

	public void ShowDungeon()
	{
		if (stageDungeonPanel != null)
		{
			panelbg.SetActive(true);

			stageDungeonPanel.initLocation = true;
			stageDungeonPanel.isShinden = isShinden;
			stageDungeonPanel.shindenType = shindenDungeonType;
			showDungeon = true;

			int count = 0;
			foreach(UserDungeonData udd in userStageData.DungeonDataList)
			{
				// && binds tighter than ||. Every dungeon counts in shinden mode; in event mode
				// unblocked dungeons count even if locked; otherwise a dungeon must be neither
				// locked nor blocked.
				if (udd.IsLocked == false && udd.IsBlocked == false || 
				    (isShinden == true || (isEvent == true && udd.IsBlocked == false)) )
					count ++;
			}

			float offsetTime = isBack?0.2f:0;

			if(dLine != null)
			{
				// Shows one line fewer than the count, clamped to 0..5. A count of 8 gives 7,
				// clamped to 5, and moves the line down to y -320. A count of 0 gives -1, clamped
				// to 0.
				dLine.LineNumber = count - 1;
				if(dLine.LineNumber > 5) dLine.LineNumber = 5;
				if(dLine.LineNumber < 0) dLine.LineNumber = 0;
				stageDungeonPanel.listShowCount = dLine.LineNumber;
				if(dLine.LineNumber >= 5)
				{
					dLine.transform.localPosition = new Vector3(-980f, -320f, -25f);
				}
				else
				{
					dLine.transform.localPosition = new Vector3(-980f, -230f, -25f);
				}

				// With isBack false and count 3: bottom 0 to 0.1, sides 0.1 to 0.3, top 0.3 to
				// 0.35. With isBack true the sides end at 0.5 and the top at 0.55.
				dLine.bot_t_start = offsetTime;
				dLine.bot_t_end = offsetTime+0.1f;
				dLine.side_t_start = offsetTime+0.1f;
				dLine.side_t_end = offsetTime+0.1f*count;
				dLine.top_t_start = dLine.side_t_end;
				dLine.top_t_end = dLine.top_t_start + 0.05f;
				dLine.playSound = GUIScreenStageCommon.startOpenRanking == 0;

				dLine.Init();
			}
			else
			{
				// Same clamping as the line branch, so listShowCount is set the same way with or
				// without the line.
				int trueCount = count - 1;
				if (trueCount > 5)
					trueCount = 5;
				if (trueCount < 0)
					trueCount = 0;
				stageDungeonPanel.listShowCount = trueCount;
			}



			stageDungeonPanel.AllBuild(userStageData.DungeonDataList);

			// Guerrilla dungeons are never added during the tutorial.
			if (!masterDataManager.Instance.tutorialData.IsTutorial)
			{
				int openTime = 0, closeTime = 0;
				if(masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo != null && masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo.Length>0)
				{
					foreach(GuerrillaDungeonInfo gdi in masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo)
					{
						// LimitCount 0 means unlimited clears. Otherwise the entry qualifies only
						// while ClearCount is below LimitCount.
						if(gdi != null && gdi != null && gdi.WorldStageId == userStageData.StageId && gdi.HasArrive !=0)
						{
							int maxCount = gdi.LimitCount;
							int nowCount = gdi.ClearCount;

							if(maxCount == 0 || maxCount > 0 && nowCount<maxCount)
							{
								// Remaining times are counted down by whole seconds passed since
								// GetTime. With OpenRemainingTime 10, GetTime 100 and Time.time
								// 112.7: 10 - 12 = -2, so it is open. With CloseRemainingTime 60
								// the close time is 48, so it is built.
								openTime =  ( gdi.OpenRemainingTime- (int)(Time.time - gdi.GetTime));
								closeTime =  ( gdi.CloseRemainingTime- (int)(Time.time - gdi.GetTime));

								if(openTime <= 0 && closeTime >0)
								{
									UserDungeonData udd = new UserDungeonData(masterDataManager.Instance.getWorldDungeonMasterData(gdi.WorldDungeonId), 0);
									stageDungeonPanel.GuerillaBuild(udd, gdi, isLifeBar);
									// Only the first open entry is built.
									break;
								}
								else if (openTime >0)
								{
									continue;
								}
								else if (openTime <= 0 && closeTime <=0)
								{
									//何かのバグ
								}
							}
						}
					}
				}
			}
			//出てこないパターンもあり
			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
			{
				// Event mode only activates every item and starts no tweens here.
				for (int i = 0; i < stageDungeonPanel.stageParts.Count; i++)
				{
					stageDungeonPanel.stageParts[i].gameObject.SetActive(true);
				}
			}
			else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
			{
				for (int i = 0; i < stageDungeonPanel.stageParts.Count; i++)
				{
					Hashtable arg1 = new Hashtable();
					
					if(stageDungeonPanel.stageParts[i].isGuerrilla)
					{
						GUIHideObject hObj = stageDungeonPanel.stageParts[i].gameObject.GetComponent<GUIHideObject>();
						hObj.Show(true);
					}
					
					arg1.Add("onstart" , "StartShow");
					arg1.Add("onstartparams" , i);
					arg1.Add("easetype" , "easeOutSine" );
					arg1.Add("oncompletetarget" , gameObject);
					arg1.Add("oncomplete" , "FinishShow");
					arg1.Add("oncompleteparams" , i);
					arg1.Add("time" , 0.1f);
					arg1.Add("delay" , 0.1f);
					
					// In dialog mode the tween runs 1 to 1, so items appear fully shown at once,
					// but StartShow and FinishShow still fire.
					if (stageDungeonPanel.isDialog)
						arg1.Add("from" , 1f);
					else
						arg1.Add("from" , 0f);
					
					arg1.Add("to" , 1f);
					arg1.Add("onupdate" , "UpdateShow");
					arg1.Add("onupdatetarget" , stageDungeonPanel.stageParts[i].gameObject);
					iTween.ValueTo(gameObject, arg1);
				}
			}
			else
			{
				for (int i = 0; i < stageDungeonPanel.stageParts.Count; i++)
				{
					Hashtable arg1 = new Hashtable();
				
					if(stageDungeonPanel.stageParts[i].isGuerrilla)
					{
						GUIHideObject hObj = stageDungeonPanel.stageParts[i].gameObject.GetComponent<GUIHideObject>();
						hObj.Show(true);
					}

					arg1.Add("onstart" , "StartShow");
					arg1.Add("onstartparams" , i);
					arg1.Add("easetype" , "easeOutSine" );
					arg1.Add("oncompletetarget" , gameObject);
					arg1.Add("oncomplete" , "FinishShow");
					arg1.Add("oncompleteparams" , i);
					if(isBack)
					{
						// Item 2 starts at 0.4s with isBack true (0.5s long) or at 0.2s without it
						// (0.3s long).
						arg1.Add("time" , 0.5f);
						arg1.Add("delay" , 0.3f + i * 0.05f);
					}
					else
					{
						arg1.Add("time" , 0.3f);
						arg1.Add("delay" , 0.1f + i * 0.05f);
					}

					if (stageDungeonPanel.isDialog)
						arg1.Add("from" , 1f);
					else
						arg1.Add("from" , 0f);

					arg1.Add("to" , 1f);
					arg1.Add("onupdate" , "UpdateShow");
					arg1.Add("onupdatetarget" , stageDungeonPanel.stageParts[i].gameObject);
					iTween.ValueTo(gameObject, arg1);
				}
			}
			// Star effects stay off while a dialog is open.
			ToggleNewStarEffect(!GUIScreenStageCommon.isDialogOpen);
		}
	}


    /// <summary>
    /// Items can be inactive before their tween starts, so each one is activated here when its
    /// delay ends. The list sound plays only for item 0 in event mode, and only when
    /// startOpenRanking is 0.
    /// </summary>
    public void StartShow(int i)
    {
		if(isEvent && i==0 && GUIScreenStageCommon.startOpenRanking == 0)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_LIST, false, false, 3);
		}
		stageDungeonPanel.stageParts[i].gameObject.SetActive(true);
		stageDungeonPanel.stageParts[i].isTransition = true;
	}

	/// <summary>
	/// Shrinks the whole view to zero local scale over 0.2s.
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();

		Hashtable ht = new Hashtable();

		ht.Add("x", 0f);
		ht.Add("y", 0f);
		ht.Add("time", 0.2f);
		ht.Add("easeType", "linear");
		ht.Add("islocal", true);
		ht.Add("oncomplete", "FinishHide");
		ht.Add("onCompleteTarget", gameObject );

		iTween.ScaleTo(gameObject, ht);
	}

    /// <summary>
    /// Only the last index reports ShowDungeonComplete. Its delay is the largest, or equal to the
    /// others in week mode, so it finishes last.
    /// </summary>
    public void FinishShow(int i)
    {
        Debug.Log("### View Stage Dungeon : FinishShow");
        if (i == stageDungeonPanel.stageParts.Count - 1)
        {
            GUIScreenStageCommon.commonInst.ShowDungeonComplete();
        }

		List<GUIListPartsStageDungeon2> list = stageDungeonPanel.stageParts;
		list[i].isTransition = false;
		list[i].OnFinish();
    }

    /// <summary>
    /// Index 0 has the longest delay in HideDungeon, so MoveBackAfterSelection runs once the last
    /// item finishes. HideDungeonComplete is called for every item.
    /// </summary>
    public void FinishHide(int i)
    {
		if (i == 0)
		{
			GUIScreenStageCommon.MoveBackAfterSelection();
		}

		List<GUIListPartsStageDungeon2> list = stageDungeonPanel.stageParts;
		list[i].isTransition = false;
		list[i].gameObject.SetActive(false);
		GUIScreenStageCommon.HideDungeonComplete();

    }


	void OnDestroy() {
		base.OnDestroy ();
		instance = null;
	}

	/// <summary>
	/// Acts only in normal mode. Moves each guerrilla entry's stored position to y 314 with the
	/// life bar or 350 without it, plus GUIMain.VerticalSpaceSize, then shows it there without
	/// animation.
	/// </summary>
	public void UpdateGuerrillaListPos()
	{
		if(stageDungeonPanel == null)
			return;

		if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
		{ 
			for (int i = 0; i < stageDungeonPanel.stageParts.Count; i++)
			{
				if(stageDungeonPanel.stageParts[i].isGuerrilla)
				{
					GUIHideObject hObj = stageDungeonPanel.stageParts[i].gameObject.GetComponent<GUIHideObject>();
					if(isLifeBar)
						hObj.OriginalPos = new Vector3(-640f, 314f+GUIMain.VerticalSpaceSize, -25f);
					else
						hObj.OriginalPos = new Vector3(-640f, 350f+GUIMain.VerticalSpaceSize, -25f);
					
					stageDungeonPanel.stageParts[i].UpdateShadowPos(isLifeBar);

					hObj.Show(false);
				}
			}
		}
	}
}
