/*
 * Hosts the star collection screen. Awake stores the instance statically and loads the
 * UIStarCollect prefab under the dialog. ProcessReward sends a reward request, and on success
 * RewardOK refreshes monster data and reloads the screen with its fake window shown. OnDestroy
 * clears the static instance.
 */
using UnityEngine;

public class StarCollectDialog : CommonDialog
{
	public static StarCollectDialog s_Instance = null;				// 自分のインスタンス!!
	private GameObject m_pGoScreen = null;				// UIスクリーンへの参照!!

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
		
		//インスタンス保存!!
		s_Instance = this;
		//スクリーンを表示!!
		CallUIScreen(false);
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		s_Instance = null;
	}

	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
	}

	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}

	//------------------------------------
	// UI表示!!
	//------------------------------------
	void CallUIScreen( bool bShowFakeWindow ){
		// Any earlier screen is destroyed first, so only one copy stays under the dialog.
		if( m_pGoScreen != null ){
			Destroy(m_pGoScreen);
		}
		
		// プレハブの設定!!
		m_pGoScreen = GUIManager.LoadCommonGUI( "StarCollect/UIStarCollect", gameObject );
		m_pGoScreen.GetComponent<GUIScreenStarCollect>().ShowFakeWindow( bShowFakeWindow );
	}
	
	// 報酬受け取りを行います。!!
	//--------------------------------------
	//（加工用）
	//--------------------------------------
	public void ProcessReward( int sNeedNum )
	{
		APIAccessParameter kParam = new APIAccessParameter();
		
		kParam.m_nWorldRewardStarNum = sNeedNum;
		
		APIAgent.Instance.Access(APIAccessId.WORLD_RECIEVE_STAR_REWARD, this,"RewardOK", "RewardFAIL", kParam, false, false);
	}
	
	public void RewardOK(){
		Debug.Log("REWARD OK!!!");
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		// Reloading with true rebuilds the screen and shows the fake window after the reward is
		// received.
		CallUIScreen(true);
	}
	
	public void RewardFAIL(){
		Debug.Log("REWARD FAILED!!!");
	}

}
