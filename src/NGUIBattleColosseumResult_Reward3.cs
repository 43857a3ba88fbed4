/*
 * Shows the rewards reached at a cumulative point total. SetData or SetDummyData clears earlier
 * items, stores the asset list and writes the title. StartAnim then enters INIT, whose enter step
 * clones the hidden template item once per asset under the grid, shifts the grid and moves
 * straight to EXIT. rewardList tracks the clones so Clear can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIBattleColosseumResult_Reward3 : NGUICommonUI
{
	[SerializeField]
	private GameStringsFont gsfTitle;
	[SerializeField]
	private UIGrid grdResult;
	[SerializeField]
	private NGUIBattlecolosseumResult_RewardItem3 goOriginal;

	List< NGUIBattlecolosseumResult_RewardItem3 >	rewardList = new List< NGUIBattlecolosseumResult_RewardItem3 >();
	AssetData[] m_assetDatas;

	private enum State
	{
		INIT,
		ANIM,
		EXIT,
	}
	
	[SerializeField]
	private State currentState;
	
	StateMachine<State> sm = new StateMachine<State>();
	
	/// 簡便シーケンス終了
	public void FinishAnim()
	{
		sm.SetState( State.EXIT );
	}
	
	/// シーケンスを開始させる
	public void StartAnim()
	{
		sm.Clear();
		sm.Add(State.INIT, INIT_OnEnter, INIT_OnUpdate, INIT_OnExit);
		sm.Add(State.EXIT);
		
		sm.SetState( State.INIT );
	}
	
	public void Clear()
	{
		foreach( var reward in rewardList ){
			// Unity's Destroy takes effect at the end of the frame, so detaching first removes the
			// item from the grid's children at once, and childCount and repositioning no longer
			// count it.
			reward.transform.parent = null;
			Destroy( reward.gameObject );
		}
		rewardList.Clear();
	}

	public void SetData( AssetData[] _assetDatas, int _achievedPoint, int _nextAchievedPoint )
	{
		Clear();
		m_assetDatas = _assetDatas;
		// N0 adds group separators and no decimals; for example, 12345 becomes 12,345 under a
		// culture that uses commas.
		gsfTitle.text = "累計" + _achievedPoint.ToString( "N0" ) + "pt達成";
	}
	
	/// ダミーデータを作成する
	public void SetDummyData()
	{
		Clear();
		m_assetDatas = new AssetData[3];
		m_assetDatas[0] = new AssetData( AssetData.CATEGORY.GAME_MONEY,	251,	100000 );
		m_assetDatas[1] = new AssetData( AssetData.CATEGORY.MONSTER,	252,	2 );
		m_assetDatas[2] = new AssetData( AssetData.CATEGORY.MONSTER,	255,	5 );
		gsfTitle.text = "累計ポイント" + 100.ToString( "n0" ) + "pt達成";
	}
	
	//======== シーケンス ===============

	void Update()
	{
		sm.Update();
		currentState = sm.CurrentState;
	}
	
	
	private void INIT_OnEnter()
	{
		Debug.Log("====================================");
		Debug.Log( grdResult.transform.localRotation.x );
		Clear();
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR3,false,false,3);
		goOriginal.gameObject.SetActive( false );
		// m_assetDatas must have been set by SetData or SetDummyData before StartAnim; an empty
		// array adds no items.
		for( var i = 0; i < m_assetDatas.Length; i ++ ){
			var go = (GameObject)Instantiate( goOriginal.gameObject );
			var asset = go.GetComponent< NGUIBattlecolosseumResult_RewardItem3 >();
			go.SetActive( true );
			go.transform.parent = grdResult.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			asset.SetData( m_assetDatas[ i ], "NGUIBattlecolosseumResult_RewardItem3_" + i );
			rewardList.Add( asset );
		}
		grdResult.repositionNow = true;
		Debug.Log("====================================");
		Debug.Log( grdResult.transform.localRotation.x );
		Debug.Log( ( grdResult.gameObject.transform.childCount - 1 ) / 2 * grdResult.cellWidth );
		// The offset is (childCount - 1) / 2 * cellWidth with integer division: 3 children give
		// one cell width, and 4 children also give one.
		Util.SetLocalX( grdResult.transform, grdResult.transform.localRotation.x - ( grdResult.gameObject.transform.childCount - 1 ) / 2 * grdResult.cellWidth );
		sm.Next( State.EXIT );	
	}
	private void INIT_OnUpdate()
	{
	}
	private void INIT_OnExit()
	{
	}
}
