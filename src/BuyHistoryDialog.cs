/*
 * Shows the user's Magicstone total and the paid and free counts from starPieceInfo. Awake finds
 * the three labels under direct children named Num, Buy and Free, and Show writes the numbers each
 * time it runs.
 */
using UnityEngine;
using System;

public class BuyHistoryDialog : CommonDialog {
	
	private GameStringsFont V_NUM;
	private GameStringsFont V_BUY;
	private GameStringsFont V_FREE;
	
	protected override void Awake() {
		base.Awake();
		
		// Only direct children are scanned; FindChild then looks up the named label below each
		// one.
		foreach (Transform childTransform in transform) {
			if (childTransform.name=="Num") {
				V_NUM = childTransform.FindChild("V_NUM").GetComponent<GameStringsFont>();
			}
			if (childTransform.name=="Buy") {
				V_BUY = childTransform.FindChild("V_BUY").GetComponent<GameStringsFont>();
			}
			if (childTransform.name=="Free") {
				V_FREE = childTransform.FindChild("V_FREE").GetComponent<GameStringsFont>();
			}
		}
	}
	
	/// <summary>
	/// Calls NpTwitterController.destroy whenever this dialog object is destroyed.
	/// </summary>
	public void OnDestroy() {
		NpTwitterController.destroy();	
	}
	
	protected override void InitChild(Transform tran) {
		base.InitChild(tran);
	}
		
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT) {
		base.Show(f,sizeX,sizeY,aT);
		// The total comes from userDataInfo, while the paid and free counts come from this
		// starPieceInfo.
		StarPieceInfo starPieceInfo = masterDataManager.Instance.userEtcData.starPieceInfo;
		
		if(V_NUM!=null) {
			V_NUM.text = masterDataManager.Instance.userDataInfo.Magicstone.ToString();
		}
		
		if(V_BUY!=null) {
			V_BUY.text = starPieceInfo.PaymentNum.ToString();
		}
		
		if(V_FREE!=null) {
			V_FREE.text = starPieceInfo.FreeNum.ToString();
		}
	}
	
	protected override void Update() {
		base.Update();
	}
}
