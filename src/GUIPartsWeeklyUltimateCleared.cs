/*
 * Shows which of five attribute dungeons have been cleared by toggling, for each, a clear icon or
 * a seal icon under a child named after the attribute. Awake sizes both icon arrays from the
 * length of the world quest data's dailyDungeonClearFlags, fills slots 0 to 4 by child name, and
 * draws once; Update draws again on its first frame. Touch handlers record positions while the
 * collider is active and forward events to the base class.
 */
using UnityEngine;

public class GUIPartsWeeklyUltimateCleared : GUICollider
{
	// リストアイコン
	private GameObject[] goListIcon;
	private GameObject[] goListIconSeal;

	// ドラッグ関連
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	private bool showed = false;

	//===========================================================================================
	// メソッド

	protected override void Awake ()
	{
		base.Awake();
		var wqData = masterDataManager.Instance.worldQuestData;
		// Both arrays take the flag array's length while slots 0 to 4 are filled below, so the
		// flag array must hold at least five entries when all five attribute children exist.
		this.goListIcon = new GameObject[wqData.dailyDungeonClearFlags.Length];
		this.goListIconSeal = new GameObject[wqData.dailyDungeonClearFlags.Length];

		for (int jj = 0; jj < wqData.dailyDungeonClearFlags.Length; jj++) {
			this.goListIcon [jj] = null;
			this.goListIconSeal [jj] = null;
		}
		foreach (Transform tran in base.transform) {
			// 闇属性
			if (tran.name == "ICON_DARK") {
				// Slot order is dark 0, fire 1, water 2, thunder 3, light 4; each slot needs both
				// SPR_ICON and SPR_ICON_SEAL to be drawn.
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "SPR_ICON") {
						goListIcon [0] = tranChild.gameObject;
					}
					if (tranChild.name == "SPR_ICON_SEAL") {
						goListIconSeal [0] = tranChild.gameObject;
					}
				}
			}
			// 炎属性
			if (tran.name == "ICON_FIRE") {
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "SPR_ICON") {
						goListIcon [1] = tranChild.gameObject;
					}
					if (tranChild.name == "SPR_ICON_SEAL") {
						goListIconSeal [1] = tranChild.gameObject;
					}
				}
			}
			// 水属性
			if (tran.name == "ICON_WATER") {
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "SPR_ICON") {
						goListIcon [2] = tranChild.gameObject;
					}
					if (tranChild.name == "SPR_ICON_SEAL") {
						goListIconSeal [2] = tranChild.gameObject;
					}
				}
			}
			// 雷属性
			if (tran.name == "ICON_THUNDER") {
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "SPR_ICON") {
						goListIcon [3] = tranChild.gameObject;
					}
					if (tranChild.name == "SPR_ICON_SEAL") {
						goListIconSeal [3] = tranChild.gameObject;
					}
				}
			}
			// 光属性
			if (tran.name == "ICON_LIGHT") {
				foreach (Transform tranChild in tran) {
					if (tranChild.name == "SPR_ICON") {
						goListIcon [4] = tranChild.gameObject;
					}
					if (tranChild.name == "SPR_ICON_SEAL") {
						goListIconSeal [4] = tranChild.gameObject;
					}
				}
			}
		}
		this.ShowGUI();

	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI ()
	{
		WorldQuestData wqData = masterDataManager.Instance.worldQuestData;

		// At most five slots are drawn, and slot jj takes flag jj + 1, e.g. slot 0 (dark) reads
		// flag 1; flag 0 is not read here.
		for (int jj = 0; jj < wqData.dailyDungeonClearFlags.Length; jj++) {
			if (jj >= 5) {
				break;
			}
			// A slot missing either the icon or the seal is left as it is.
			if (this.goListIcon [jj] != null && this.goListIconSeal [jj] != null ) {
				// A set flag shows the clear icon and hides the seal; an unset flag does the
				// reverse.
				if (wqData.dailyDungeonClearFlags [jj + 1]) {
					this.goListIcon [jj].SetActive (true);
					this.goListIconSeal [jj].SetActive (false);
				} else {
					this.goListIcon [jj].SetActive (false);
					this.goListIconSeal [jj].SetActive (true);
				}
			}
		}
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
		// Redraws once on the first Update after Awake's draw; later flag changes show only when
		// ShowGUI is called again.
		if (!this.showed) {
			this.ShowGUI ();
			this.showed = true;
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
