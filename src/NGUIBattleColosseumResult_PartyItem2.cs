/*
 * Shows one side of the colosseum result: user name, win and loss counts, five monster icons, a
 * leader icon, and a knockout mark with a particle per slot. SetData or either SetPartyData fills
 * the id and dead-flag arrays and then calls Init. Init loads the icons, hides the knockout marks,
 * spawns one hidden particle per knockout sprite and sets m_IsInit. IsDead and Die do nothing
 * until Init has run. Finish applies Die to every slot without effects, then Clear destroys the
 * particles and resets m_IsInit, so later Die calls are ignored until new data arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIBattleColosseumResult_PartyItem2 : MonoBehaviour {
	//Inspector value
	[SerializeField] private List<UITexture> texIcons = new List<UITexture>();
	[SerializeField] private List<UISprite> sprNockouts = new List<UISprite>();
	[SerializeField] private GameObject goEffect;
	[SerializeField] private GameStringsFont gsfUserName = null;
	[SerializeField] private UILabel lblWinNum;
	[SerializeField] private UILabel lblLoseNum;
	[SerializeField] private UITexture texLeaderIcons;
	[SerializeField] private Shader shaderTransparent;
	[SerializeField] private Shader shaderMono;
	[SerializeField] private Color colorRankWin;
	[SerializeField] private Color colorRankLose;
	[SerializeField] private Color colorRankDraw;
	
	[SerializeField] private GameObject goMask;
	
	//member value
	private List<GameObject> m_GoParticleList = new List<GameObject>();
	
	//id
	private int[] m_MonsterIdList;
	//死亡フラグ
	private bool[] m_IsDeadList;
	
	/// <summary>
	/// While true, Init returns at once, so a second SetPartyData without an earlier Clear updates
	/// the arrays but not the icons.
	/// </summary>
	private bool m_IsInit;
	
	//Leader
	ColosseumLeagueDeckMonster m_deck = null;
	int m_leaderMonsterId;
	
	public void SetData (ColosseumLeagueResultUserDetail _detail, int _win, int _lose) {
		SetUserData (_detail.Detail.UserName, _win, _lose);
		SetPartyData (_detail.Detail.MonsterDeck, _detail.Detail.LeaderMonsterId);
		SetMask (_detail.Result);
	}

	public void SetMask(ColosseumQuestData.MATCH_RESULT result)
	{
		// Only a WIN result activates the mask; other results leave goMask as it already was.
		if (result == ColosseumQuestData.MATCH_RESULT.WIN) 
		{
			goMask.SetActive (true);
		}
	}

	public void SetPartyData (ColosseumLeagueDisplayMonsterDeck _deck, int _leaderMonsterId) {
		
		//数を固定
		m_MonsterIdList = new int[5];
		m_IsDeadList = new bool[5];
		
		for( int i = 0; i < _deck.Monsters.Length; i++ ) {
			m_MonsterIdList [i] = _deck.Monsters[i].MonsterId;
			// A monster flagged HIDDEN is treated as dead.
			m_IsDeadList [i] = _deck.Monsters[i].Flg == ColosseumLeagueDeckMonster.FLAG.HIDDEN;
		}
		m_leaderMonsterId = _leaderMonsterId;
		
		Init ();
		
		Debug.Log( "NGUIBattleColosseumResult_PartyItem2.SetPartyData" +
		           "\nMonsterIdList = " + m_MonsterIdList +
		           "\nIsDeadList = " + m_IsDeadList);
	}
	
	/// <summary>
	/// Keeps the caller's arrays as they are; Init reads m_MonsterIdList for every texIcons entry,
	/// so the id array needs at least that many elements.
	/// </summary>
	public void SetPartyData (string _userName, int[] _m_MonsterIdList, bool[] _m_IsDeadList) {
		m_MonsterIdList = _m_MonsterIdList;
		m_IsDeadList = _m_IsDeadList;
		gsfUserName.text = _userName;
		
		Init ();
	}
	
	public void SetUserData (string _userName, int _winNum, int _loseNum) {
		Debug.Log ("NGUIBattleColosseumResult_PartyItem2.SetUserData" +
		           "\nuserdata = " + _userName +
		           "\nrankAfter = " + _winNum +
		           "\nrankAfter = " + _loseNum);
		
		gsfUserName.text = _userName;
		lblWinNum.text = _winNum.ToString();
		lblLoseNum.text = _loseNum.ToString();
	}
	
	public bool IsDead (int _id) {
		if (!m_IsInit){
			return false;
		}
		
		// _id must lie within m_IsDeadList.
		return m_IsDeadList [_id];
	}
	
	public void Die (int _id, bool _effect) {
		if (!m_IsInit)
		{
			return;
		}
		// For a dead slot, the knockout sprite and mono shader are shown, and the slot's particle,
		// if one exists, is set active per _effect and moved to the sprite's world X and Y with Z
		// -1.
		if (IsDead (_id)) {
			sprNockouts[_id].enabled = true;
			texIcons[_id].shader = shaderMono;
			
			if(_id < m_GoParticleList.Count)
			{
				m_GoParticleList[_id].SetActive(_effect);
				Util.SetX(m_GoParticleList[_id].transform, sprNockouts[_id].transform.position.x);
				Util.SetY(m_GoParticleList[_id].transform, sprNockouts[_id].transform.position.y);
				Util.SetZ(m_GoParticleList[_id].transform, -1f);
			}
		} else {
			texIcons [_id].shader = shaderTransparent;
		}
	}
	
	public void DieLeader (bool _effect) {
		// Always greys the leader icon and sets the material's _brightness to 1.0.
		texLeaderIcons.shader = shaderMono;
		texLeaderIcons.material.SetFloat ("_brightness", 1.0f);
	}
	
	void Init () {
		if (m_IsInit) {
			return;
		}
		// Destroys particles left from a previous run before the list is rebuilt.
		Clear ();
		
		for (int i = 0; i < texIcons.Count; i ++) {
			ChangeMonsterIcon (texIcons[i], m_MonsterIdList[i]);
		}
		
		ChangeMonsterIcon (texLeaderIcons, m_leaderMonsterId);
		//リーダーはモノクロ表示しない
		texLeaderIcons.shader = shaderTransparent;
		
		for (int i = 0; i < sprNockouts.Count; i ++) {
			sprNockouts[i].enabled = false;
			// Spawns one particle per knockout sprite at the origin, inactive; Die positions it
			// later.
			GameObject go = Instantiate( goEffect, new Vector3(0,0,0), Quaternion.identity ) as GameObject;
			go.SetActive(false);
			m_GoParticleList.Add(go);
		}
		m_IsInit = true;
	}
	
	void ChangeMonsterIcon (UITexture _tex, int _id) {
		// {0:0000} pads the id to four digits, so id 7 gives MonsterIcon_0007; ids above 9999 keep
		// all their digits.
		string path = "Images/MonsterIcons/MonsterIcon_" + string.Format("{0:0000}", _id);
		Texture tex = AssetManager.LoadTexture(path, 1, 1, TextureFormat.ARGB4444, false, false);
		_tex.mainTexture = tex;
	}
	
	public void Finish () {
		for(int i = 0; i < sprNockouts.Count; i++)
		{
			Die ( i, false );
		}
		Clear ();
	}
	
	public void Clear ()
	{
		foreach(GameObject go in m_GoParticleList)
		{
			UnityEngine.Object.Destroy (go);
		}
		m_GoParticleList.Clear();
		m_IsInit = false;
	}
}
