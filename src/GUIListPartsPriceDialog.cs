/*
 * Shows one monster-shake reward row. Assigning shakeMonsterRewardListItem calls ShowGUI, which
 * runs SetParts. SetParts fills the monster icon or the unknown placeholder, the quest name, the
 * star-piece count, the rarity sprite and the lock/open/clear layers from the item. The child
 * parts are public fields that InitChild does not fill, and SetParts uses them without null
 * checks, so they must be set before an item is assigned. The touch handlers only record positions
 * while the collider is active.
 */
using UnityEngine;

public class GUIListPartsPriceDialog : GUIListPart {

	public exSprite body;
	public GameObject baselock;
	public GameObject clear;
	public GameStringsFont condition;
	public GameObject gray;
	public GameObject key;
	public GameObject mission;
	public GameObject missionlock;
	
	public GameObject monstericon;
	public GameObject monsterunknown;
	public exSprite spRarity;
	
	public GameObject staricon;
	public GameStringsFont txtMission;
	public GameObject txtNone;
	public GameStringsFont txtNum;
	
	private ShakeMonsterRewardListItem _shakeMonsterRewardListItem;
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	/// <summary>
	/// Rarity sprites in order; MonsterRare 1 to 7 map to indexes 0 to 6.
	/// </summary>
	private string[] rarityTexName = new string[] { "MonsterShake02_rare_N", "MonsterShake02_rare_NN", "MonsterShake02_rare_R", "MonsterShake02_rare_RR", "MonsterShake02_rare_SR", "MonsterShake02_rare_SSR", "MonsterShake02_rare_LR" };
	
	/// <summary>
	/// Assigning a reward redraws the row at once through ShowGUI and SetParts.
	/// </summary>
	public ShakeMonsterRewardListItem shakeMonsterRewardListItem
	{
		get {
			return _shakeMonsterRewardListItem;
		}
		set {
			this._shakeMonsterRewardListItem = value;
			ShowGUI();
		}
	}
	
	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
	}
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		
		this.SetParts();
	}
	
#region Touch
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		base.OnTouchMoved (touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		base.OnTouchEnded (touch, pos, flag);
	}
	
#endregion
	
#region Flow
	
	protected void Update ()
	{
		
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
	
#endregion
	
	// Private
	private void SetParts()
	{
		int monsterId = this._shakeMonsterRewardListItem.MonsterId;
		// MonsterId 0 means the monster is not shown: the icon holder is hidden and the unknown
		// placeholder is shown instead.
		if(monsterId == 0)
		{
			// 「？？？？？」表示
			this.monstericon.SetActive(false);
			this.monsterunknown.SetActive(true);
		}
		else
		{
			// Monster表示
			this.monsterunknown.SetActive(false);
			MonsterData monsterData;
			monsterData = new MonsterData();
			monsterData.monsterId = monsterId;
			// The icon is built under monstericon, then placed at local z -1 with unit scale, in
			// front of its holder.
			monsterData = MonsterManager.CreateMonsterIcon(monsterData, this.monstericon.transform, true, true, true);
			monsterData.MonsterPrefab.transform.localPosition = new Vector3(0f,0f,-1f);
			monsterData.MonsterPrefab.transform.parent = this.monstericon.transform;
			monsterData.MonsterPrefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		
		this.txtMission.text = this._shakeMonsterRewardListItem.ShakeQuestName;
		
		int starPiece = this._shakeMonsterRewardListItem.NumStarPiece;
		// A positive count shows "x" and the number, so 3 gives "x3". Zero or less shows the none
		// text, hides the star icon and blanks the number.
		if(starPiece > 0)
		{
			this.txtNone.SetActive(false);
			this.txtNum.text = "x" + starPiece;
		}
		else
		{
			this.txtNone.SetActive(true);
			this.staricon.SetActive(false);
			this.txtNum.text = string.Empty;
		}
		
		int monsterRare = this._shakeMonsterRewardListItem.MonsterRare;
		if(monsterRare > 0)
		{
			// Rarity is one-based, so MonsterRare 4 picks index 3. Values of 0 or less hide the
			// rarity sprite instead.
			string textureName = this.rarityTexName[_shakeMonsterRewardListItem.MonsterRare - 1];
			
			Ex2DUtil.ChangeSpriteExSprite(this.spRarity, textureName);
		}
		else
		{
			this.spRarity.gameObject.SetActive(false);
		}
		
		
		// The status decides which layers are visible. LOCK hides the body and shows the lock, the
		// key, the gray layer and the release-condition name. OPEN shows the mission with no
		// overlays. CLEAR is like OPEN but adds the clear mark and the gray layer.
		switch(_shakeMonsterRewardListItem.ShakeQuestStatus) {
			case ShakeMonsterRewardListItem.STATUS.LOCK:
				this.body.enabled = false;
				this.baselock.SetActive(true);
				this.mission.SetActive(false);
				this.missionlock.SetActive(true);
				this.clear.SetActive(false);
				this.condition.text = _shakeMonsterRewardListItem.ShakeQuestReleaseName;
				this.gray.SetActive(true);
				this.key.SetActive(true);
				break;
			case ShakeMonsterRewardListItem.STATUS.OPEN:
				this.body.enabled = true;
				this.baselock.SetActive(false);
				this.mission.SetActive(true);
				this.missionlock.SetActive(false);
				this.clear.SetActive(false);
				this.condition.text = string.Empty;
				this.gray.SetActive(false);
				this.key.SetActive(false);
				break;
			case ShakeMonsterRewardListItem.STATUS.CLEAR:
				this.body.enabled = true;
				this.baselock.SetActive(false);
				this.mission.SetActive(true);
				this.missionlock.SetActive(false);
				this.clear.SetActive(true);
				this.condition.text = string.Empty;
				this.gray.SetActive(true);
				this.key.SetActive(false);
				break;
			// Any other status is drawn like LOCK, except that the condition text is left empty.
			default:
				this.body.enabled = false;
				this.baselock.SetActive(true);
				this.mission.SetActive(false);
				this.missionlock.SetActive(true);
				this.clear.SetActive(false);
				this.condition.text = string.Empty;
				this.gray.SetActive(true);
				this.key.SetActive(true);
				break;
		}
	}
}
