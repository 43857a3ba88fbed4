/*
 * Builds and animates a stage-select dungeon list, picking prefabs by the static
 * GUIScreenStageCommon.isNormalSS type (event, week or any other). ShowGUI loads the parts and
 * list panel through SetCommonUI, then finds the GUISelectPanelStageDungeon2; ShowDungeon and the
 * hide methods depend on that panel and on panelbg, so ShowGUI has to run first. ShowDungeon
 * counts playable dungeons, sizes the optional line effect, builds the entries and starts
 * staggered iTween value tweens whose StartShow and FinishShow callbacks reveal each entry.
 * HideDungeon runs the reverse order through FinishHide, and both paths report completion to
 * GUIScreenStageCommon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GUIViewEventDungeon : GUICommonMultiView
{
    public UserStageData userStageData;

    /// <summary>
    /// Set to this component in Awake and cleared in OnDestroy.
    /// </summary>
    public GUIViewEventDungeon instance;

    private GUISelectPanelStageDungeon2 stageDungeonPanel;

    private bool showDungeon = false;

    /// <summary>
    /// Local X of the list panel as loaded, captured in SetCommonUI.
    /// </summary>
    private float panelOffsetX;

    private GameObject panelbg;

    private GuiEffectDungeonLine dLine;

    public bool isBack = false;

    public bool isShinden = false;

    public bool isWeek = false;

    public bool isEvent = false;

    public int shindenDungeonType = -1;

    protected override void Awake()
    {
        instance = this;
        base.Awake();
    }

    private void SetCommonUI()
    {
        // Both flags come from the static selection type, so they reflect whatever
        // GUIScreenStageCommon holds when ShowGUI runs.
        isWeek = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK;
        isEvent = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT;
        Debug.Log("SetCommonUI");
        GameObject parts;
        GameObject listView;
        if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
        {
            parts = GUIManager.LoadCommonGUI("Stage/Dungeon/EventParts", base.gameObject);
            listView = GUIManager.LoadCommonGUI("Stage/Dungeon/UIEventDungeonListPanel", base.gameObject);
        }
        else if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
        {
            parts = GUIManager.LoadCommonGUI("Stage/Dungeon/WeekParts", base.gameObject);
            listView = GUIManager.LoadCommonGUI("Stage/Dungeon/SlantedListPanel", base.gameObject);
        }
        else
        {
            parts = GUIManager.LoadCommonGUI("Stage/Dungeon/Parts", base.gameObject);
            listView = GUIManager.LoadCommonGUI("Stage/Dungeon/SlantedListPanel", base.gameObject);
        }
        // The line effect exists only for the non-event, non-week type, so dLine stays null
        // otherwise and later code checks for that.
        if (!isEvent && !isWeek)
        {
            GameObject lineObject = UnityEngine.Object.Instantiate(Resources.Load("CommonUI/Stage/Dungeon/DungeonLine")) as GameObject;
            lineObject.transform.parent = listView.transform;
            lineObject.transform.localPosition = new Vector3(-980f, -230f, -25f);
            lineObject.transform.localScale = new Vector3(1f, 1f, 1f);
            dLine = lineObject.GetComponent<GuiEffectDungeonLine>();
        }
        panelOffsetX = listView.transform.localPosition.x;
        showDungeon = false;
        panelbg = base.transform.Find("panelbg").gameObject;
        // If several children are named DungeonParts, the last one found wins.
        foreach (Transform child in parts.transform)
        {
            if (child.gameObject.name == "DungeonParts")
            {
                listView.GetComponent<GUISelectPanelStageDungeon2>().selectParts = child.gameObject;
            }
        }
        // Replaces the first list slot so that the scan in ShowGUI can find the loaded panel.
        multilistViewObject[0] = listView;
        // The background stays hidden until ShowDungeon, and the parts root is kept inactive; the
        // panel receives only its DungeonParts child.
        panelbg.SetActive(false);
        parts.SetActive(false);
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
        SetCommonUI();
        if (multilistViewObject != null)
        {
            // The panel is taken from any list object whose name ends in Panel; if several match,
            // the last one is used.
            foreach (GameObject viewObject in multilistViewObject.ToArray())
            {
                if (viewObject.name.EndsWith("Panel"))
                {
                    stageDungeonPanel = viewObject.GetComponent<GUISelectPanelStageDungeon2>();
                }
            }
        }
    }

    public void HideDungeon()
    {
        if (dLine != null)
        {
            dLine.HideLines();
        }
        List<GUIListPartsStageDungeon2> stageParts = stageDungeonPanel.stageParts;
        for (int i = 0; i < stageParts.Count; i++)
        {
            // Marked as transitioning until FinishHide clears the flag.
            stageParts[i].isTransition = true;
            Hashtable hashtable = new Hashtable();
            hashtable.Add("oncompletetarget", base.gameObject);
            hashtable.Add("oncomplete", "FinishHide");
            hashtable.Add("oncompleteparams", i);
            hashtable.Add("easetype", "easeOutSine");
            hashtable.Add("time", 0.2f);
            // Delays run in reverse, so index 0 starts and finishes last: with 3 entries the
            // delays are 0.3, 0.2 and 0.1 for i = 0, 1 and 2, and with 0.2s tweens they finish at
            // 0.5, 0.4 and 0.3.
            hashtable.Add("delay", 0.1f + (stageParts.Count - 1 - i) * 0.1f);
            hashtable.Add("from", 0f);
            hashtable.Add("to", 1f);
            hashtable.Add("onupdate", "UpdateHide");
            hashtable.Add("onupdatetarget", stageParts[i].gameObject);
            iTween.ValueTo(base.gameObject, hashtable);
        }
        panelbg.SetActive(false);
        stageDungeonPanel.DialogPanel.SetActive(false);
        ToggleNewStarEffect(false);
    }

    public void HideDungeonWithScaling()
    {
        if (dLine != null)
        {
            dLine.HideLines();
        }
        // Shrinks the dialog to zero, and the callback then deactivates it.
        iTween.ScaleTo(stageDungeonPanel.DialogPanel, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "CB_OnFinishHideDungeonWithScaling", "oncompletetarget", base.gameObject));
        panelbg.SetActive(false);
        ToggleNewStarEffect(false);
    }

    private void CB_OnFinishHideDungeonWithScaling()
    {
        // The Unity object test is false for a destroyed object, so the callback does nothing if
        // the dialog is already gone.
        if (stageDungeonPanel.DialogPanel)
        {
            stageDungeonPanel.DialogPanel.SetActive(false);
        }
    }

    public void ToggleNewStarEffect(bool show)
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so only active
        // notifiers are toggled.
        foreach (GUIEffectMacBounceNotify notify in stageDungeonPanel.gameObject.GetComponentsInChildren<GUIEffectMacBounceNotify>())
        {
            notify.Toggle(show);
        }
    }

    public void UnlockStage(int stageID)
    {
        stageDungeonPanel.UnlockStage(stageID);
    }

    public void ShowDungeon()
    {
        Debug.Log("View EventDungeon : ShowDungeon" + stageDungeonPanel);
        if (stageDungeonPanel != null)
        {
            panelbg.SetActive(true);
            stageDungeonPanel.initLocation = true;
            stageDungeonPanel.isShinden = isShinden;
            stageDungeonPanel.shindenType = shindenDungeonType;
            showDungeon = true;
            int playableCount = 0;
            foreach (UserDungeonData dungeonData in userStageData.DungeonDataList)
            {
                // A dungeon counts when it is neither locked nor blocked; in shinden mode every
                // dungeon counts, and in event mode a locked dungeon still counts if it is not
                // blocked.
                if ((!dungeonData.IsLocked && !dungeonData.IsBlocked) || isShinden || (isEvent && !dungeonData.IsBlocked))
                {
                    playableCount++;
                }
            }
            float lineStartTime = (isBack ? 0.2f : 0f);
            if (dLine != null)
            {
                // The line count is clamped to 0..5: 8 playable dungeons give 5, 3 give 2, and 0
                // gives -1, which becomes 0.
                dLine.LineNumber = playableCount - 1;
                if (dLine.LineNumber > 5)
                {
                    dLine.LineNumber = 5;
                }
                if (dLine.LineNumber < 0)
                {
                    dLine.LineNumber = 0;
                }
                stageDungeonPanel.listShowCount = dLine.LineNumber;
                // At the maximum of 5 lines the effect moves down 90 units from its default Y of
                // -230.
                if (dLine.LineNumber >= 5)
                {
                    dLine.transform.localPosition = new Vector3(-980f, -320f, -25f);
                }
                else
                {
                    dLine.transform.localPosition = new Vector3(-980f, -230f, -25f);
                }
                // With isBack false and 4 playable dungeons, the segments run bottom 0–0.1s, side
                // 0.1–0.4s and top 0.4–0.45s; isBack shifts them all by 0.2s.
                dLine.bot_t_start = lineStartTime;
                dLine.bot_t_end = lineStartTime + 0.1f;
                dLine.side_t_start = lineStartTime + 0.1f;
                dLine.side_t_end = lineStartTime + 0.1f * playableCount;
                dLine.top_t_start = dLine.side_t_end;
                dLine.top_t_end = dLine.top_t_start + 0.05f;
                // The line sound plays only when startOpenRanking is 0.
                dLine.playSound = GUIScreenStageCommon.startOpenRanking == 0;
                dLine.Init();
            }
            else
            {
                // Same 0..5 clamp as above, used when there is no line effect.
                int showCount = playableCount - 1;
                if (showCount > 5)
                {
                    showCount = 5;
                }
                if (showCount < 0)
                {
                    showCount = 0;
                }
                stageDungeonPanel.listShowCount = showCount;
            }
            Debug.Log("View EventDungeon : ShowDungeon Allbuild " + userStageData.DungeonDataList.Count);
            stageDungeonPanel.AllBuild(userStageData.DungeonDataList);
            Debug.Log("GUIScreenStageCommon.isNormalSS = " + GUIScreenStageCommon.isNormalSS);
            // Event entries appear at once without tweens, so StartShow and FinishShow do not run
            // on this path.
            if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
            {
                for (int i = 0; i < stageDungeonPanel.stageParts.Count; i++)
                {
                    stageDungeonPanel.stageParts[i].gameObject.SetActive(true);
                }
            }
            else
            {
                for (int j = 0; j < stageDungeonPanel.stageParts.Count; j++)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable.Add("onstart", "StartShow");
                    hashtable.Add("onstartparams", j);
                    hashtable.Add("easetype", "easeOutSine");
                    hashtable.Add("oncompletetarget", base.gameObject);
                    hashtable.Add("oncomplete", "FinishShow");
                    hashtable.Add("oncompleteparams", j);
                    if (isBack)
                    {
                        hashtable.Add("time", 0.5f);
                        // Coming back uses longer, later tweens: for j = 2 the delay is 0.4s
                        // instead of 0.2s.
                        hashtable.Add("delay", 0.3f + j * 0.05f);
                    }
                    else
                    {
                        hashtable.Add("time", 0.3f);
                        hashtable.Add("delay", 0.1f + j * 0.05f);
                    }
                    if (stageDungeonPanel.isDialog)
                    {
                        // For a dialog the value starts at its end value of 1, so the tween mainly
                        // spaces out the StartShow and FinishShow callbacks.
                        hashtable.Add("from", 1f);
                    }
                    else
                    {
                        hashtable.Add("from", 0f);
                    }
                    hashtable.Add("to", 1f);
                    hashtable.Add("onupdate", "UpdateShow");
                    hashtable.Add("onupdatetarget", stageDungeonPanel.stageParts[j].gameObject);
                    iTween.ValueTo(base.gameObject, hashtable);
                }
            }
        }
        // Runs even when the panel is null; the new-star effect shows unless a dialog is open.
        ToggleNewStarEffect(!GUIScreenStageCommon.isDialogOpen);
    }

    public void StartShow(int i)
    {
        // The list sound plays once, for the first entry, and only in event mode when
        // startOpenRanking is 0.
        if (isEvent && i == 0 && GUIScreenStageCommon.startOpenRanking == 0)
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_LIST, false, false, 3);
        }
        stageDungeonPanel.stageParts[i].gameObject.SetActive(true);
        stageDungeonPanel.stageParts[i].isTransition = true;
    }

    public override void HideGUI()
    {
        base.HideGUI();
        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", 0f);
        hashtable.Add("y", 0f);
        hashtable.Add("time", 0.2f);
        hashtable.Add("easeType", "linear");
        hashtable.Add("islocal", true);
        hashtable.Add("oncomplete", "FinishHide");
        hashtable.Add("onCompleteTarget", base.gameObject);
        // Scales the whole view to zero over 0.2s in local space.
        iTween.ScaleTo(base.gameObject, hashtable);
    }

    public void FinishShow(int i)
    {
        Debug.Log("ViewEventDungeon: FinishShow");
        // Delays grow with the index and every tween has the same length, so the last index
        // finishes last and signals that the whole list is shown.
        if (i == stageDungeonPanel.stageParts.Count - 1)
        {
            GUIScreenStageCommon.commonInst.ShowDungeonComplete();
        }
        List<GUIListPartsStageDungeon2> stageParts = stageDungeonPanel.stageParts;
        stageParts[i].isTransition = false;
        stageParts[i].OnFinish();
    }

    public void FinishHide(int i)
    {
        // Index 0 has the longest hide delay, so it is the last to finish and triggers the move
        // back.
        if (i == 0)
        {
            GUIScreenStageCommon.MoveBackAfterSelection();
        }
        List<GUIListPartsStageDungeon2> stageParts = stageDungeonPanel.stageParts;
        stageParts[i].isTransition = false;
        stageParts[i].gameObject.SetActive(false);
        // Called once for every entry that finishes hiding, not just the last one.
        GUIScreenStageCommon.HideDungeonComplete();
    }

    private void OnDestroy()
    {
        ((GUICommon)this).OnDestroy();
        // Cleared after the base cleanup.
        instance = null;
    }
}
