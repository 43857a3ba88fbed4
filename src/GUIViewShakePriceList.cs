/*
 * Shows the list of shake rewards in a dialog. The view starts at zero scale; ShowGUI restores
 * full scale, loads the dialog parts and the selection list panel as children, and links the panel
 * to the parts' "Body" child. It then fills the panel from masterDataManager's shake reward items
 * and opens the dialog. Closing hides the panel first, then the dialog, and FinishHide closes the
 * view.
 */
using UnityEngine;

public class GUIViewShakePriceList : GUICommonMultiViewAppend
{
	public static GUIViewShakePriceList instance;

	[SerializeField]
	private GUISelectPanelPriceDialog priceSelectPanel;

	void Awake()
	{
		instance = this;
		base.Awake();

		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}

	void SetCommonUI()
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		GameObject partsObj = GUIManager.LoadCommonGUI("PriceList/PriceDialogParts", this.gameObject);

		// 選択リストパネル
		GameObject priceSelectPanelObj = GUIManager.LoadCommonGUI("PriceList/PriceDialogSelectListPanel", this.gameObject);
		priceSelectPanel = priceSelectPanelObj.GetComponent<GUISelectPanelPriceDialog>();
		priceSelectPanel.SetParentListView2(this.gameObject);
		// If several children are named "Body", the last one found becomes selectParts.
		foreach( Transform child in partsObj.transform )
		{
			if( child.gameObject.name == "Body" )
			{
				priceSelectPanelObj.GetComponent<GUISelectPanelPriceDialog>().selectParts = child.gameObject;
			}
		}
		cbSuccess();
	}

	private void cbSuccess()
	{
		// The list is built only when a panel was found, but the dialog is shown in either case.
		if(priceSelectPanel != null) {
			priceSelectPanel.initLocation = true;
			priceSelectPanel.AllBuild(masterDataManager.Instance.shakeData.shakeMonsterRewardListItems);
		}

		ShowDialog();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		SetCommonUI();
	}

	public void PushCloseButton()
	{
		if(priceSelectPanel != null)
		{
			// The panel is deactivated at once, before the dialog's hide begins.
			priceSelectPanel.gameObject.SetActive(false);
		}

		HideDialog(0.0f);
	}
	public void FinishHide()
	{
		CloseView();
	}


	void OnDestroy()
	{
		base.OnDestroy();

		instance = null;
	}
}
