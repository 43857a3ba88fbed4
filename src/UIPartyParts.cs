/*
 * Party summary panel. SetCommnUI sets the title from the one-based party number, then
 * SetMonsterAndStatus fills up to five icons and sums HP, attack, magic and cost for the party at
 * PartyNo. OnBtnPartyInfo opens a party information dialog. OnBtnMatomete opens a party monster
 * list and recomputes the panel when its callback receives 0. Both handlers raise a dialog barrier
 * and hide it again in their callbacks.
 */
using UnityEngine;

public class UIPartyParts : UIBase
{
	[SerializeField]
	private UITexture[] MonsterIcons = new UITexture[5];

	[SerializeField]
	private UILabel LabelTitle;
	[SerializeField]
	private UILabel LabelHP;
	[SerializeField]
	private UILabel LabelAttack;
	[SerializeField]
	private UILabel LabelMagic;
	[SerializeField]
	private UILabel LabelCostNow;
	[SerializeField]
	private UILabel LabelCostMax;

	[SerializeField]
	private UISprite BtnInfo;

	private int m_iCost = 0;

	//自身がパーティデータの何番目か
	private int m_iPartyNo = -1;
	public int PartyNo
	{
		get{ return m_iPartyNo;}
		set{ m_iPartyNo = value;}
	}

	public int Cost
	{
		get{ return m_iCost;} 
	}

	//パーティ情報dlg飛ばす
	private void OnBtnPartyInfo(){
		RsGUIManager.ReqBarrierShow( false, UIBarrier.BARRIER_TYPE.Dialog );
		// The party index is passed through a static field, so it is set before the dialog is
		// requested.
		GUIScreenMonsterPartyInformation.partyNum = m_iPartyNo;
		GUIMain.ShowCommonDialog(delegate(int i) {RsGUIManager.ReqBarrierHide( false, UIBarrier.BARRIER_TYPE.Dialog );}, "MonsterPartyInformationDialog", true);
	}

	private void OnBtnMatomete(){
		RsGUIManager.ReqBarrierShow( false, UIBarrier.BARRIER_TYPE.Dialog );
		System.Action<int> cb = delegate(int i) {
			RsGUIManager.ReqBarrierHide( false, UIBarrier.BARRIER_TYPE.Dialog );
			if (i == 0)
			{
				SetMonsterAndStatus();
			}
		};
		GUIScreenPartyBase.OpenMonsterPartyMonsterListDLG(m_iPartyNo,-1,cb);
	}

	//自身の画面情報のセット
	public void SetCommnUI(){
		LabelTitle.text = "パーティ" + (m_iPartyNo+1);
		SetMonsterAndStatus();
	}
	
	private void SetMonsterAndStatus(){
		
		// A negative or out-of-range PartyNo leaves the icons and labels unchanged.
		if( m_iPartyNo < 0 )
		{
			return;
		}
		
		System.Collections.Generic.List< MonsterParty > partyList = MonsterManager.GetMonsterParty ();
		
		if( m_iPartyNo >= partyList.Count )
		{
			return;
		}
		System.Collections.Generic.List< MonsterData > data = partyList[m_iPartyNo].monsterData;

		int totalHp = 0;
		int totalAttack = 0;
		int totalMagic = 0;
		//cost初期化
		m_iCost = 0;
		//モンスターアイコン初期化
		for( int ii = 0; ii < MonsterIcons.Length; ++ii )
		{
			// Every icon is reset first, so empty slots, null entries and slots past the party
			// size show the id-0 icon instead of a previous party's.
			MonsterIcons[ ii ].mainTexture = MonsterManager.SetMonsterIconTexture ( null , 0 );
		}

		for( int i = 0 ; i < data.Count ; ++i )
		{
			if ( data[ i ] == null ) {
				continue;
			}

			if ( i >= MonsterIcons.Length ) {
				break;
			}
			
			MonsterIcons[i].mainTexture = MonsterManager.SetMonsterIconTexture( null, data[i].monsterId );
			
			totalHp += CalcMonster.CalcHp( data[i].monsterId, data[i].level );
			
			totalAttack += CalcMonster.CalcAttack( data[i].monsterId, data[i].level );
			
			totalMagic += CalcMonster.CalcMagic( data[i].monsterId, data[i].level );

			m_iCost += MonsterManager.GetMonsterParamByMID( data[i].monsterId ).cost;
		}
		
		LabelHP.text = totalHp.ToString();
		LabelAttack.text = totalAttack.ToString();
		LabelMagic.text = totalMagic.ToString();
		
		//costの計算&表示
		LabelCostNow.text = m_iCost.ToString();
		LabelCostMax.text = "/"+ masterDataManager.Instance.userDataInfo.PartyCostMax;

		//情報が出せないとき
		if( 0 >= m_iCost )
		{
			BtnInfo.color = Color.gray;
			// ボタンのコリジョンを無効
			BtnInfo.collider2D.enabled = false;

		}
		else
		{
			BtnInfo.color = Color.white;
			BtnInfo.collider2D.enabled = true;
		}
	}
}
