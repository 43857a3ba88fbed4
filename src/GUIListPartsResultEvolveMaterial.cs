/*
 * Shows one evolution material as a list cell: assigning Data clones the serialized unit icon
 * prefab, textures it with the monster's icon and parents it to this cell. Update blinks the
 * status sprite on a one-second cycle measured in real time. Touch handlers record start and
 * current positions while the collider is active and pass events to the base class.
 */
using UnityEngine;

public class GUIListPartsResultEvolveMaterial : GUIListPartBS
{
	private CEFM_MonsterListItem data = null;
	private GameObject goIconStatus;
	private exSprite sprIconStatus;
	private exSprite sprBase;
	/// <summary>
	/// Prefab cloned on every ShowGUI call; its root needs an exSprite component whose renderer
	/// receives the icon texture.
	/// </summary>
	[SerializeField]
	private GameObject sprUnitIcon;

	// ドラッグ関連
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	/// <summary>
	/// Start of the current blink cycle in real time, so the blink ignores Time.timeScale.
	/// </summary>
	private float partyStartTime = Time.realtimeSinceStartup;
	private Color offCol = new Color(0, 0, 0, 0);
	private Color onCol = new Color(1, 1, 1, 1);

	//===========================================================================================
	// 変数アクセッサ

	public CEFM_MonsterListItem Data {
		get { return this.data; }
		set
		{
			this.data = value;
			this.ShowGUI();
		}
	}

	//===========================================================================================
	// メソッド

	protected override void Awake ()
	{
		base.Awake();
		foreach (Transform tranChild in base.transform) {
			if (tranChild.name == "SPR_STATUS") {
				goIconStatus = tranChild.gameObject;
				sprIconStatus = goIconStatus.GetComponent<exSprite>();
			}
			sprBase = base.gameObject.GetComponent<exSprite> ();
		}
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI ()
	{
		base.ShowGUI();
		// Clones the prefab, textures the clone by the monster's master id, then places it at
		// local (0, 0, -2) under this cell.
		GameObject unitIcon = (GameObject)Instantiate(sprUnitIcon);
		MonsterManager.SetMonsterIconTexture(unitIcon.GetComponent<exSprite>().renderer.material, data.MonsterMasterId);			
		unitIcon.transform.parent = base.transform;
		unitIcon.transform.localPosition = new Vector3(0, 0, -2f);
	}

	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (!this.activeCollider) {
			return;
		}
		this.nowPostion = pos;
		this.beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (!this.activeCollider) {
			return;
		}
		this.nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (!this.activeCollider) {
			return;
		}
		this.nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 delta = this.beganPostion - pos;
		float CompareNum = delta.magnitude;
		if (CompareNum < 20) {
		}
	}

	protected override void Update()
	{
		base.Update();
		
		// Blink cycle: the status sprite is transparent for the first 0.5 s after the cycle start
		// and opaque after that; once past 1 s the start moves forward by the elapsed time. E.g.
		// delta 0.7 shows it, and delta 1.02 shows it and restarts the cycle.
		float delta=Time.realtimeSinceStartup-partyStartTime;
		float wait = 0;
		bool wtime = false;
		
		if (delta > 0.5f) {
			wtime = true;
			wait = 1f;
		}
		if (delta > 1f) {
			partyStartTime += delta;
		}
		
		if (this.sprIconStatus != null) {
			if ( wtime ) {
				this.sprIconStatus.color = this.onCol;
			} else {
				this.sprIconStatus.color = this.offCol;
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void OnClicked()
	{

	}
}
