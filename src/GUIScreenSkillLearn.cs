/*
 * Shows the monster list for skill learning. On show it clears the monster selection state unless
 * the screen is being returned to. It then places the shared monster list panel as the first
 * multi-view entry and builds the full list. Touching a monster icon stores that monster and opens
 * the skill learn confirmation screen.
 */
using UnityEngine;

public class GUIScreenSkillLearn : GUIScreenMultiView
{
    public static GUIScreenSkillLearn instance = null;
    static bool bIsMonsterListInit = false;

    protected override void Awake()
    {
        // The static flag is set on the first Awake of any instance and stays set; nothing else
        // runs on that branch.
        if (bIsMonsterListInit == false)
        {
            // 初回のみ
            bIsMonsterListInit = true;
        }

        instance = this;
        base.Awake();
    }

    void SetCommonUI()
    {
        // CommonUIの読み込み
        GameObject CommonUI = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", this.gameObject);
        // If the panel fails to load, it is logged and SetCommonUI stops before the list view
        // changes.
        if (CommonUI == null)
        {
            Debug.LogError("CommonUI Parts Load Failed!!");
            return;
        }
        // CommonUIの位置をリセット
        Vector3 CommonUIPosition = CommonUI.transform.localPosition;
        CommonUIPosition.x = 0f;//モンスター編集のUIのみ長さが違う
        CommonUI.transform.localPosition = CommonUIPosition;
        GUICollider CommonUICollider = CommonUI.GetComponent<GUICollider>();
        // The collider gets the moved position as its original spot, so it matches the new x.
        CommonUICollider.SetOriginalPos(CommonUIPosition);
        //CommonUIを背景として登録
        CommonUI.GetComponent<GUISelectPanelParts>().SetParentListView(this.gameObject);
        // The panel always takes slot 0, so a repeat show replaces the earlier panel instead of
        // adding another.
        if (multilistViewObject.Count <= 0) multilistViewObject.Add(CommonUI);
        else multilistViewObject[0] = CommonUI;
    }

    public void InitMonsterDataState()
    {
        MonsterManager.ClearMonsterDataStateFlag();
    }

    public override void ShowGUI()
    {
        // Selection state is kept when coming back through back mode.
        if (GUIMain.backMode == false) InitMonsterDataState();
        SetCommonUI();
        GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
        BuildMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, false);
        GUIFaceIndicator.ShowReturnButton();
        base.ShowGUI();
        // Set after base.ShowGUI, so the touch handler is ready by the time the screen has been
        // shown.
        MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster) {
            MonsterManager.monsterDataSelection = monster;
            GUIMain.ReqScreen("UISkillLearnConfirmation", true);
        };
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    public static void ReturnToBack()
    {
        GUIMain.ReqScreen("UIMonsterTop", true);
    }
}
