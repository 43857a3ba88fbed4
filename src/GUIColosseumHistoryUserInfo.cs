/*
 * List part that finds its child labels and icon by child name in InitChild. On ShowGUI it writes
 * fixed placeholder text into the labels and loads monster icon 2.
 */
using UnityEngine;


public class GUIColosseumHistoryUserInfo : GUIListPart {

	private GameStringsFont m_strfont_username = null;
	private GameStringsFont m_strfont_win_num  = null;
	private GameStringsFont m_strfont_lose_num = null;
	private GameStringsFont m_strfont_btlcount_num = null;
	private GameObject		 m_gobj_monstericon = null;

	protected override void Update ()
	{
		base.Update ();
	}

	// Use this for initialization
	protected override void InitChild( Transform tran )
	{
		base.InitChild (tran);
		switch (tran.name) {
		// Names must match exactly. Unmatched labels stay null and are skipped in SetUpData, but a
		// child named monsterIcon is required.
		case "monsterIcon" : m_gobj_monstericon = tran.gameObject; break;
		case "UserName" : m_strfont_username = tran.GetComponent<GameStringsFont>(); break;
		case "WinNum" : m_strfont_win_num = tran.GetComponent<GameStringsFont>(); break;
		case "LoseNum" : m_strfont_lose_num = tran.GetComponent<GameStringsFont>(); break;
		case "CountNum" : m_strfont_btlcount_num = tran.GetComponent<GameStringsFont>(); break;
		}
	}

	public override void ShowGUI() {
		Debug.Log("## Parts ShowGui!!!!");
		base.ShowGUI();

		SetUpData();
	}

	private void SetUpData() {
		if (m_strfont_username != null) {
			m_strfont_username.text = "test1";
		}

		if (m_strfont_win_num != null) {
			m_strfont_win_num.text = "000";
		}

		if (m_strfont_lose_num != null) {
			m_strfont_lose_num.text = "111";
		}

		if (m_strfont_btlcount_num != null) {
			m_strfont_btlcount_num.text = "222";
		}
			
		// モンスターアイコン
		exSprite icon = m_gobj_monstericon.GetComponent<exSprite>();
		if(icon != null) {
			// The icon is sized only when a texture comes back.
			Texture tex = MonsterManager.SetMonsterIconTexture(m_gobj_monstericon.renderer.material, 2);
			if(tex != null){
				// The sprite is sized to 90% of the texture, so a 128×128 texture gives
				// 115.2×115.2.
				icon.width = (tex.width * 0.9f);
				icon.height = (tex.height * 0.9f);
			}
		}
	}
}
