/*
 * A list part that shows the monster icon for its evolution item. Setting MonsterListItem rebuilds
 * the part at once. ShowGUI finds the user's monster by its unique ID, creates an icon under this
 * part, and forwards touches on the icon to the part's own touch handlers.
 */
using UnityEngine;

/// <summary>
/// 進化リストのコモンパネルのパーツクラス
/// </summary>
public class CMDEvolveAvailableParts : GUIListPartBS
{ 
	private CheckEvolutionMonsterListItem mli;

	/// <summary>
	/// 進化可能モンスターを取得し、設定時に再ビルドします
	/// </summary>
	/// <value>進化可能モンスター</value>
	public CheckEvolutionMonsterListItem MonsterListItem
	{
		get{
			return mli;
		}
		// Assigning an item calls ShowGUI straight away, so the icon is built during the
		// assignment and not on a later frame.
		set{
			mli = value;
			ShowGUI();
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	/// <summary>
	/// 再ビルドします
	/// </summary>
	public override void ShowGUI()
	{
		
		base.ShowGUI();
		
		//アイコンを作成する
		MonsterData md = MonsterManager.GetMonsterDataByUniqueID(mli.UserMonsterId);
		if(md != null){
			md = MonsterManager.CreateMonsterIcon(md, this.transform, false, true, false);
			// Places the icon at local z -5 relative to this part.
			Util.SetLocalZ(md.MonsterPrefab.transform, -5f);

			GUICollider mc = md.MonsterPrefab.GetComponent<GUICollider>();

			if(mc != null){
				// The icon's own collider would otherwise take the touch, so its begin, move and
				// end events are passed on to this part's handlers unchanged.
				mc.onTouchBegan += (touch,pos)=>{
					OnTouchBegan(touch, pos);
				};
				mc.onTouchMoved += (touch,pos)=>{
					OnTouchMoved(touch, pos);
				};
				mc.onTouchEnded += (touch,pos,isCancel)=>{
					OnTouchEnded(touch, pos, isCancel);
				};
			}
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
