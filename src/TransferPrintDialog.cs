/*
 * Shows the player's user code, transfer code and its expiry. A button requests a transfer code.
 */
using UnityEngine;
using System;

public class TransferPrintDialog : CommonDialog
{
//////////////////////////////
// definition variable
//////////////////////////////

//////////////////////////////
// definition inspector member
//////////////////////////////

//////////////////////////////
// definition member
//////////////////////////////
	GameStringsFont V_ID;
	GameStringsFont V_CODE;
	GameStringsFont V_AVAILABLE;
//////////////////////////////
// definition enum
//////////////////////////////

//////////////////////////////
// definition class
//////////////////////////////

//////////////////////////////
// definition message
//////////////////////////////

//////////////////////////////
// definition dependence live cycle
//////////////////////////////
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	public void Start ()
	{
		// Start finds the three text components by child name. Each refresh in Update is skipped
		// while its component is still null.
		V_ID = transform.FindChild ("V_ID").GetComponent<GameStringsFont>();
		V_CODE = transform.FindChild ("V_CODE").GetComponent<GameStringsFont>();
		V_AVAILABLE = transform.FindChild ("V_AVAILABLE").GetComponent<GameStringsFont>();
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	// ダイアログを表示するとき
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}
	
	protected override void Update()
	{
		base.Update();

		// These values are read again on every frame, so the labels follow the stored transfer
		// data as soon as it changes, without reopening the dialog.
		UserEtcData etcData = masterDataManager.Instance.userEtcData;

		if(V_ID != null)
		{
			V_ID.text = masterDataManager.Instance.userDataInfo.UserCode;
		}

		if(V_CODE != null)
		{
			Color recColor =  new Color(1.0f,0.46f,0.00f);
			// An empty transfer code is shown as the not-issued label in the highlight colour. Any
			// other value is shown as-is in black.
			if(etcData.transferData.TransferCode == string.Empty)
			{
				V_CODE.text = "未発行";
				V_CODE.GetComponent<TextMesh>().color = recColor;
			}
			else
			{
				V_CODE.text = etcData.transferData.TransferCode;
				V_CODE.GetComponent<TextMesh>().color = Color.black;
			}
		}
		
		if(V_AVAILABLE != null)
		{
			// An empty expiry shows the placeholder " - " instead of a blank label.
			if(etcData.transferData.ExpireTime == string.Empty)
			{
				V_AVAILABLE.text = " - ";
			}
			else
			{
				V_AVAILABLE.text = etcData.transferData.ExpireTime;
			}
		}
	}

//////////////////////////////
// definition event
//////////////////////////////
	public void But_PrintCode()
	{
		// Nothing is written to the labels here. The labels only change through Update's per-frame
		// read of the master data.
		GUITransfer.GetTransferCode();
	}
}
