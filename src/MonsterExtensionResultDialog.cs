/*
 * Result panel after the limit change. It treats the current UnitLimitMax as the new limit, shows
 * it as "next", and shows it minus 5 as "now", both within 0 to 500.
 */
using UnityEngine;

public class MonsterExtensionResultDialog : CommonDialog {

	private GameStringsFont EXTENT_FRAME_NUM_NOW = null;
	private GameStringsFont EXTENT_FRAME_NUM_NEXT = null;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		if( tran.name == "EXTENT_FRAME_NUM_NOW" )
		{
			EXTENT_FRAME_NUM_NOW = tran.GetComponent<GameStringsFont>();
		}
		else if( tran.name == "EXTENT_FRAME_NUM_NEXT" )
		{
			EXTENT_FRAME_NUM_NEXT = tran.GetComponent<GameStringsFont>();
		}
	}
	
	private void UpdateText()
	{
		userData uData = masterDataManager.Instance.userDataInfo;
		
		if ( null != EXTENT_FRAME_NUM_NOW ) {
			// For a limit of 45 this shows 40 now and 45 next; a limit of 3 shows 0 rather than
			// -2.
			int unitMax = uData.UnitLimitMax - 5;
			unitMax = Mathf.Clamp( unitMax , 0 , 500 );
			EXTENT_FRAME_NUM_NOW.text = unitMax.ToString();
		}
		
		if( null != EXTENT_FRAME_NUM_NEXT ) {
			int unitMax = uData.UnitLimitMax;
			unitMax = Mathf.Clamp( unitMax , 0 , 500 );
			EXTENT_FRAME_NUM_NEXT.text = unitMax.ToString();
		}
	}
	
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		UpdateText();
	}
}
