/*
 * Builds one list row showing a monster that can evolve, followed by the icons of the materials it
 * needs. Setting Data rebuilds the row through ShowGUI. ShowGUI creates the monster icon and up to
 * five material icons, each with a "×" need count. Materials the player already has enough of get
 * a copy of the icon highlight. Touches on each icon are forwarded to this row's own touch
 * handlers, which record the start and current positions.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// List parts for status.
/// </summary>
public class GUIListPartsEvolveAvalable : GUIListPartBS
{
	/// <summary>
	/// Row contents; the Data setter stores it and calls ShowGUI at once.
	/// </summary>
	private CheckEvolutionMonsterListItem data;
	//
	private GameObject goIconLight;
	private exSprite sprIconLight;
	//
	private GameObject goNeedNum;
	//
	private Vector2 nowPostion;
	/// <summary>
	/// Touch-down position, used in OnTouchEnded to measure how far the finger moved.
	/// </summary>
	private Vector2 beganPostion;
	
	public CheckEvolutionMonsterListItem Data {
		get {
			return data;
		}
		set {
			data = value;
			ShowGUI();
		}
	}
	
	protected override void Awake ()
	{
		base.Awake ();

		foreach(Transform tran in this.transform)
		{
			if (tran.name == "SPR_ICON_LIGHT") {
				goIconLight = tran.gameObject;
				sprIconLight = goIconLight.GetComponent<exSprite>();
			}
			if (tran.name == "SPF_NEEDNUM")
				goNeedNum = tran.gameObject;
		}
	}	
	
	/// <summary>
	/// Raises the execute until awake event.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild (tran);
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		// Shows the evolving monster's icon at the left of the row, with the information popup
		// turned off.
		MonsterData md = MonsterManager.CreateMonsterIcon(MonsterManager.GetMonsterData(data.UserMonsterId),this.transform,false,true,true);
		md.MonsterPrefab.transform.localPosition = new Vector3(-226,-1,-2);
		GUICollider coll = md.MonsterPrefab.GetComponent<GUICollider>();
		if(coll != null)
		{
			// Sends the icon's touches to this row so that dragging over an icon still counts as
			// dragging the row.
			coll.onTouchBegan += (Touch touch,Vector2 pos)=>{ OnTouchBegan(touch,pos); };
			coll.onTouchMoved += (Touch touch,Vector2 pos)=>{ OnTouchMoved(touch,pos); };
			coll.onTouchEnded += (Touch touch,Vector2 pos,bool flag)=>{ OnTouchEnded(touch,pos,flag); };
			coll.touchBehavior = GUICollider.TouchBehavior.None;
		}
		GUIListPartMonster gLPM = md.MonsterPrefab.GetComponent<GUIListPartMonster>();
		gLPM.disableInformation = true;
		
		// Material icons start at x = -122 and are 88 apart: index 0 is at -122 and index 4 at
		// 230.
		float iconXStart = -122f;
		float iconWidth = 88f;
		
		CheckEvolutionMaterialList l = data.materialList;
		for (int idx = 0; idx < l.Materials.Length; idx++)
		{
			CheckEvolutionMaterialListItem li = l.Materials[idx];
			md = new MonsterData();
			md.monsterId             = li.MonsterMasterId;
			
			// Only the id is filled in here, so the icon is built from the master id alone.
			MonsterData iconMd = MonsterManager.CreateMonsterIcon(md,this.transform,false,true,true);
			iconMd.MonsterPrefab.transform.localPosition = new Vector3(
				  (iconXStart + iconWidth * idx)
				, -2.0f
				, -2.0f
			);
			iconMd.MonsterPrefab.transform.localScale = new Vector3(0.7f,0.7f,1.0f);

			// need num
			if (iconMd.monsterId > 0)
			{
				GameObject go = Instantiate(goNeedNum) as GameObject;
				go.GetComponent<GameStringsFont>().text = "×" + li.NumNeed;
				go.transform.parent = iconMd.MonsterPrefab.transform;
				go.transform.localPosition = new Vector3(24.0f, 30.0f, -1.0f);
			}
			
			// icon light
			if (li.Num >= li.NumNeed)
			{
				GameObject go = Instantiate(goIconLight) as GameObject;
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = new Vector3(
					  (iconXStart + iconWidth * idx)
					, 0.0f
					, -1.0f);
			}
			
			coll = iconMd.MonsterPrefab.GetComponent<GUICollider>();
			if(coll != null)
			{
				coll.onTouchBegan += (Touch touch,Vector2 pos)=>{ OnTouchBegan(touch,pos); };
				coll.onTouchMoved += (Touch touch,Vector2 pos)=>{ OnTouchMoved(touch,pos); };
				coll.onTouchEnded += (Touch touch,Vector2 pos,bool flag)=>{ OnTouchEnded(touch,pos,flag); };
				coll.touchBehavior = GUICollider.TouchBehavior.None;
				coll.playSelectSE = false;
				coll.playCancelSE = false;
			}
			gLPM = iconMd.MonsterPrefab.GetComponent<GUIListPartMonster>();
			gLPM.disableInformation = true;
			
			// Stops after index 4, so at most five materials are drawn even if the list is longer.
			if (idx >= 4) {
				break;
			}
		}
		
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider) return;
		
		// Both positions start at the touch-down point; later handlers update only nowPostion.
		nowPostion = pos;
		beganPostion = pos;

		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider) return;

		nowPostion = pos;
		
		base.OnTouchMoved(touch, pos);
	}
	
	/// <summary>
	/// Raises the touch ended event.
	/// </summary>
	/// <param name='touch'>
	/// Touch.
	/// </param>
	/// <param name='pos'>
	/// Position.
	/// </param>
	/// <param name='flag'>
	/// Flag.
	/// </param>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider) return;
		
		nowPostion = pos;

		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 difVector = (beganPostion - pos);
		float difLength = difVector.magnitude;
		
		if ( difLength<20f )
		{
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
	{
		base.Update ();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}
	
	private void OnClicked()
	{
	}
}
