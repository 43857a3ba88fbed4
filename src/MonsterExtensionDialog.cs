/*
 * Confirmation panel for raising the owned-monster limit. It shows the current and resulting
 * limit, and the current and resulting Magicstone count, all read from userDataInfo. InitChild
 * caches the four labels by name, and each Show recomputes them.
 */
using UnityEngine;

public class MonsterExtensionDialog : CommonDialog {

	private GameStringsFont EXTENT_FRAME_NUM_NOW = null;
	private GameStringsFont EXTENT_FRAME_NUM_NEXT = null;
	private GameStringsFont STARPIECE_NUM_NOW = null;
	private GameStringsFont STARPIECE_NUM_NEXT = null;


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
		else if( tran.name == "STARPIECE_NUM_NOW" )
		{
			STARPIECE_NUM_NOW = tran.GetComponent<GameStringsFont>();
		}
		else if( tran.name == "STARPIECE_NUM_NEXT" )
		{
			STARPIECE_NUM_NEXT = tran.GetComponent<GameStringsFont>();
		}
	}

	//------------------------
	//テキストの更新
	//------------------------
	private void UpdateText()
	{
		userData uData = masterDataManager.Instance.userDataInfo;
		
		if ( null != EXTENT_FRAME_NUM_NOW ) {
			//所持モンスター最大数
			EXTENT_FRAME_NUM_NOW.text = uData.UnitLimitMax.ToString();
		}
		
		if( null != EXTENT_FRAME_NUM_NEXT ) {
			// The next limit is the current one plus 5, kept within 0 to 500; for example, 498
			// shows 500 rather than 503.
			int unitMax = uData.UnitLimitMax + 5;
			unitMax = Mathf.Clamp( unitMax , 0 , 500 );
			EXTENT_FRAME_NUM_NEXT.text = unitMax.ToString();
		}
		
		//スターピース
		if ( null != STARPIECE_NUM_NOW ) {
			STARPIECE_NUM_NOW.text = uData.Magicstone.ToString();
		}
		
		//スターピース
		if ( null != STARPIECE_NUM_NEXT ) {
			// The next count is one less than the current count and never below zero, so 0 stays
			// 0.
			int magicstone = uData.Magicstone - 1;
			magicstone = System.Math.Max( magicstone, 0 );
			STARPIECE_NUM_NEXT.text = magicstone.ToString();
		}
	}
	
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		UpdateText();
	}
}
