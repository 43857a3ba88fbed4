/*
 * Shows one party on the stage confirmation panel. Assigning monsterParty redraws the party name,
 * one scaled icon per member under the CharIcon1, CharIcon2… children, and the first member's auto
 * skill name, so partyIndex must be set before the party is assigned.
 */
using UnityEngine;

public class GUIPanelStageConfirmParty : GameBehaviour {

	/// <summary>
	/// パーティインデックス
	/// </summary>
	public int partyIndex = 0;
	
	private MonsterParty _monsterParty = null;

	public MonsterParty monsterParty {
		get {
			return _monsterParty;
		}
		set {
			_monsterParty = value;
			RefreshData();
		}
	}

	private void RefreshData()
	{
		//パーティ名
		SetChildText("Name", "パーティ" + (partyIndex+1) );

		for(int index = 0; index < monsterParty.monsterData.Count ; index ++){
			Transform charIcon = this.transform.FindChild( "CharIcon" + (index + 1) );
			//子供要素を削除
			if( charIcon.childCount > 0 ) for(int i = charIcon.childCount - 1; i >= 0; i --){
				Destroy(charIcon.GetChild(i).gameObject);
			}
			
			if (index < _monsterParty.monsterData.Count && _monsterParty.monsterData[index] != null && _monsterParty.monsterData[index].MonsterPrefab != null) {
				GameObject monsterIcon = Instantiate(_monsterParty.monsterData[index].MonsterPrefab) as GameObject;
				monsterIcon.transform.parent = charIcon.transform;
				monsterIcon.transform.localPosition = -Vector3.forward;
				monsterIcon.transform.localScale = Vector3.one * 0.7f;
				GUICollider gc = monsterIcon.GetComponent<GUICollider>();
				if(gc != null){
					// The copied icon's collider is switched off, so the icon ignores touches.
					gc.activeCollider = false;
				}
			}
		}
		if( _monsterParty.monsterData[0] != null ) {
			SetChildText("skill2", MonsterManager.GetSkillName( _monsterParty.monsterData[0].autoSkillId) );
		}
	}

	/// <summary>
	/// Does nothing when the child or its exSpriteFont is missing.
	/// </summary>
	protected void SetChildText(string child_id, string text) {
		Transform tran = this.transform.FindChild(child_id);
		if(tran){
			exSpriteFont sff = tran.gameObject.GetComponent<exSpriteFont>();
			if(sff){
				sff.text = text;
			}
		}
	}
}
