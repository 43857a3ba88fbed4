/*
 * Finds the ten ON/OFF sprites for five push-setting rows when the screen wakes, then swaps their
 * sprite names when a row's button reports a choice. Awake publishes the instance, runs
 * base.Awake, then fills the sprite fields through setButtonSprite. Each btnPushSetting handler
 * reads those fields, so the search must finish before any handler runs. Each handler changes only
 * its own row's ON/OFF pair, and the choice depends only on the collider's pullDownVal.
 */
using UnityEngine;

public class GUIScreenPushSettings : GUIScreen
{
	/// <summary>
	/// Static handle to the most recently awakened screen; a second instance would overwrite it.
	/// </summary>
	public static GUIScreenPushSettings instance;
	
	// ボタンスプライト格納
	exSprite pushBtn1ON = null;
	exSprite pushBtn1OFF = null;
	exSprite pushBtn2ON = null;
	exSprite pushBtn2OFF = null;
	exSprite pushBtn3ON = null;
	exSprite pushBtn3OFF = null;
	exSprite pushBtn4ON = null;
	exSprite pushBtn4OFF = null;
	exSprite pushBtn5ON = null;
	exSprite pushBtn5OFF = null;
	
	protected override void Awake()
	{
		// Assigned before base.Awake, so anything that base.Awake reaches can already see this
		// instance.
		instance = this;
		
		base.Awake();
		
		setButtonSprite();
	}

	public override void ShowGUI()
	{ 
		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	private void setButtonSprite() {

		// Searches only two levels: direct children and their children. Deeper objects are never
		// found. Because each test checks for null first, the first match in traversal order wins
		// when two objects share a name.
		foreach (Transform obj in transform) {
			foreach (Transform obj_c in obj) {

				// 1
				if (pushBtn1ON == null && obj_c.name == "ButtonPushSettings1ON") {
					pushBtn1ON = obj_c.GetComponent<exSprite>();
				}
				if (pushBtn1OFF == null && obj_c.name == "ButtonPushSettings1OFF") {
					pushBtn1OFF = obj_c.GetComponent<exSprite>();
				}

				// 2
				if (pushBtn2ON == null && obj_c.name == "ButtonPushSettings2ON") {
					pushBtn2ON = obj_c.GetComponent<exSprite>();
				}
				if (pushBtn2OFF == null && obj_c.name == "ButtonPushSettings2OFF") {
					pushBtn2OFF = obj_c.GetComponent<exSprite>();
				}

				// 3
				if (pushBtn3ON == null && obj_c.name == "ButtonPushSettings3ON") {
					pushBtn3ON = obj_c.GetComponent<exSprite>();
				}
				if (pushBtn3OFF == null && obj_c.name == "ButtonPushSettings3OFF") {
					pushBtn3OFF = obj_c.GetComponent<exSprite>();
				}

				// 4
				if (pushBtn4ON == null && obj_c.name == "ButtonPushSettings4ON") {
					pushBtn4ON = obj_c.GetComponent<exSprite>();
				}
				if (pushBtn4OFF == null && obj_c.name == "ButtonPushSettings4OFF") {
					pushBtn4OFF = obj_c.GetComponent<exSprite>();
				}

				// 5
				if (pushBtn5ON == null && obj_c.name == "ButtonPushSettings5ON") {
					pushBtn5ON = obj_c.GetComponent<exSprite>();
				}
				if (pushBtn5OFF == null && obj_c.name == "ButtonPushSettings5OFF") {
					pushBtn5OFF = obj_c.GetComponent<exSprite>();
				}
			}
		}
	}

	#region [GUIアクション]

	public void btnPushSetting1(GUICollider _push) {
		// A value of 0 gives ON the "CommonUI01_Check" sprite and OFF "CommonUI01_Check_02". Any
		// other value, such as 1 or -1, swaps them. The two sprites of a row therefore always hold
		// opposite names.
		if (_push.pullDownVal == 0) {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn1ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn1OFF, "CommonUI01_Check_02");
		} else {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn1ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn1OFF, "CommonUI01_Check");
		}
		
	}
	
	public void btnPushSetting2(GUICollider _push) {
		if (_push.pullDownVal == 0) {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn2ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn2OFF, "CommonUI01_Check_02");
		} else {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn2ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn2OFF, "CommonUI01_Check");
		}
		
	}
	
	public void btnPushSetting3(GUICollider _push) {
		if (_push.pullDownVal == 0) {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn3ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn3OFF, "CommonUI01_Check_02");
		} else {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn3ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn3OFF, "CommonUI01_Check");
		}
		
	}
	
	public void btnPushSetting4(GUICollider _push) {
		if (_push.pullDownVal == 0) {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn4ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn4OFF, "CommonUI01_Check_02");
		} else {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn4ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn4OFF, "CommonUI01_Check");
		}
		
	}
	
	public void btnPushSetting5(GUICollider _push) {
		if (_push.pullDownVal == 0) {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn5ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn5OFF, "CommonUI01_Check_02");
		} else {
			Ex2DUtil.ChangeSpriteExSprite(pushBtn5ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(pushBtn5OFF, "CommonUI01_Check");
		}
		
	}


	#endregion

}
