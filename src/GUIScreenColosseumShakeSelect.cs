/*
 * Hosts the opponent list from a shake search. Each ShowGUI destroys the previous list view, loads
 * a fresh UIColosseumShakeSelectView and adds the shared colosseum header. UIReturn simply goes
 * back to the previous screen.
 */
using UnityEngine;

public class GUIScreenColosseumShakeSelect : GUIScreenStageCommon
{
	private GUIViewColosseumShakeSelect cView;

	public static GUIScreenColosseumShakeSelect instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
		// The indicator is off while this screen exists, and OnDestroy switches it back on.
		APIAgent.Instance.SetIndicatorOff(true);
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		APIAgent.Instance.SetIndicatorOff(false);
	}

	private void SetCommonUI()
	{
		GUIFaceIndicator.instance.HideLocator();
		GUIFace.HideLocator();
		if (GUIManager.IsLoadedGUI("UIColosseumShakeSelect"))
		{
			// Destroying the old view first stops repeated ShowGUI calls from stacking views.
			if (cView != null)
			{
				Object.Destroy(cView.gameObject);
			}
			GameObject viewObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumShakeSelectView", base.gameObject);
			cView = viewObject.GetComponent<GUIViewColosseumShakeSelect>();
			GameObject headerObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", base.gameObject);
			GUIColosseumHeader header = headerObject.GetComponent<GUIColosseumHeader>();
			header.SetTitle("シェイクで対戦");
			header.SetActiveResult(flg: true);
			header.SetActiveBG(flg: true);
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	protected override void Update()
	{
		base.Update();
	}

	public void UIReturn()
	{
		GUIMain.BackScreen();
	}

	/// <summary>
	/// The mask and star-effect handling here matches the other shake screens.
	/// </summary>
	public override void OnLifeRecoverPopup(bool isOpening)
	{
		if (isOpening)
		{
			PMaskEnable(true, -140f);
			isDialogOpen = true;
			if (commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				dungeon.ToggleNewStarEffect(flg: false);
			}
		}
		else
		{
			PMaskEnable(false, -200f);
			isDialogOpen = false;
			if (commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				dungeon.ToggleNewStarEffect(flg: true);
			}
		}
	}
}
