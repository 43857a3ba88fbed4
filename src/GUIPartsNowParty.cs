/*
 * Shows the current party's total cost against the cost limit, its total HP, and its monsters in a
 * centered row. ShowGUI runs once, on the first Update, and uses the labels that Awake finds under
 * InfoWindow. Touches go through the same 20-unit tap filter as the other GUICollider parts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIPartsNowParty : GUICollider {
	private exSpriteFont sprfTotalCost;
	private exSpriteFont sprfTotalHP;
	private bool isShowed = false;
	private bool touchFlag = false;
	private Vector2 oldPos;
	
	protected override void Awake() {
		base.Awake();
		// 子要素の取得
		foreach (Transform child in transform) {	
			if (child.name == "InfoWindow") {
				foreach (Transform child2 in child) {
					if (child2.name == "TOTAL_COST_NUM") {
				        sprfTotalCost = child2.gameObject.GetComponent<exSpriteFont>();
				    }
					if (child2.name == "TOTAL_HP_NUM") {
				        sprfTotalHP = child2.gameObject.GetComponent<exSpriteFont>();
				    }
				}
			}
		}
	}
	
	// Update is called once per frame
	protected override void Update() {
		base.Update();
		if (isShowed == false) {
			ShowGUI();
			isShowed = true;
		}
	}

	public override void ShowGUI() {
		int totalCostMax = masterDataManager.Instance.userDataInfo.PartyCostMax;
		int totalCost = MonsterManager.GetCurrentMonsterPartyTotalCost();
		int totalHP = MonsterManager.GetCurrentMonsterPartyTotalHP();
		
		if (sprfTotalCost) {
			// The text reads as used/limit, for example 45/60.
			sprfTotalCost.text = totalCost.ToString() + "/" + totalCostMax.ToString();
		}
		if (sprfTotalHP) {
			sprfTotalHP.text = totalHP.ToString();
		}
		MonsterParty monsterParty = MonsterManager.GetCurrentMonsterParty();
		List<MonsterData> md = monsterParty.monsterData;
	    int cnt = md.Count; 
	    float unitWidth = 110.0f;
	    // Centers the row on this object: with 3 monsters and a spacing of 110, offset is -110 and
	    // the x positions are -110, 0 and 110.
	    float offset = -(unitWidth * (cnt-1) / 2.0f);
	    for(int i=0; i<md.Count; i++)
	    {	
			// The object that MonsterPrefab refers to is itself reparented under this panel and
			// activated; no copy is made.
			GameObject go = md[i].MonsterPrefab;
			go.transform.parent = this.transform;
			go.SetActive(true);
			go.transform.localPosition = new Vector3(offset+unitWidth*i, 28, -1.5f);
			
			foreach (Transform child in go.transform)
	   		{
	   			if (child.name == "COST_TEXT")
				{
					// Only the COST_TEXT child is switched on, together with all of its
					// descendants.
					child.gameObject.SetActiveRecursively(true);
				}
			}
		}		
	}
	
	public override void OnTouchBegan(Touch touch, Vector2 pos) {
		if (activeCollider == false) return;
		base.OnTouchBegan(touch, pos);
		touchFlag = true;
		oldPos = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos) {
		if (activeCollider == false) return;
		base.OnTouchMoved(touch, pos);
		touchFlag = false;
	}
	
	protected bool TouchDistance(Vector2 pos)
	{
		Vector2 distance = oldPos - pos;
		float mag = distance.magnitude;
		if(mag > 20f || touchFlag)
			return false;
		return true;
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		if (activeCollider == false) return;
		flag = TouchDistance(pos) && flag;
		base.OnTouchEnded(touch, pos, flag);
	}
}
