/*
 * Dialog comparing an added cost value with the party cost maximum. InitChild caches two window
 * variants and two value labels by object name. Update refreshes all four every frame from
 * masterDataManager. Destroying the dialog clears the new-friend count.
 */
using UnityEngine;

public class FriendPartyCostDialog : CommonDialog
{
	#region private
	private GameStringsFont 	V_COSTUP;
	private GameStringsFont 	V_COSTNOW;
	private GameObject			pWindowNormal;
	private GameObject			pWindowZero;
	#endregion
	public FriendPartyCostDialog()
	{
	}

	// 生成時にプレハブからのオーバーライド向けにAwakeがある場合はbase.Awake()を呼んでください
	protected override void Awake()
	{
		base.Awake();
	}

	// プレハブ上のオブジェクトをデフォルトから変更する処理等はこちらで記述してください。
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		// Separate ifs, not else-if, so each child name is tested against all four; a later child
		// with the same name overwrites the earlier one.
		if (tran.name == "Window")
		{
			pWindowNormal = tran.gameObject;
		}
		if (tran.name == "WindowZero")
		{
			pWindowZero = tran.gameObject;
		}

		if (tran.name == "V_COSTUP")
		{
			V_COSTUP = tran.GetComponent<GameStringsFont>();
		}
		
		if (tran.name == "V_COSTNOW")
		{
			V_COSTNOW = tran.GetComponent<GameStringsFont>();
		}
		
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		//消される直前に呼ばれる
		masterDataManager.Instance.userEtcData.ClearNumNewFriend();
	}

	// ダイアログ独自の更新処理を書く場合はこちらで記述してください
	protected override void Update()
	{
		base.Update();
		int cost	= masterDataManager.Instance.userEtcData.myPageStatus.NumAddCost;
		
		// A cost of 3 shows Window, hides WindowZero and writes 3. A cost of 0 or below does the
		// reverse and still writes its value into V_COSTUP.
		if (cost>0)
		{
			if (pWindowNormal!=null)
			{
				pWindowNormal.SetActive(true);
			}
			if (pWindowZero!=null)
			{
				pWindowZero.SetActive(false);
			}
		}else{
			if (pWindowNormal!=null)
			{
				pWindowNormal.SetActive(false);
			}
			if (pWindowZero!=null)
			{
				pWindowZero.SetActive(true);
			}
		}
		if (V_COSTUP!=null)
		{
			V_COSTUP.text	= cost.ToString();
		}
		if (V_COSTNOW!=null)
		{
			V_COSTNOW.text	= masterDataManager.Instance.userDataInfo.PartyCostMax.ToString();
		}
	}
}
