/*
 * Shows four on/off settings (bgm, se, attribute, skill), each drawn as an ON sprite and an OFF
 * sprite. Awake finds the sprites, loads the stored settings from SettingManager, and paints every
 * pair to match. Each of the four button handlers saves a new value for its setting and repaints
 * all pairs. A separate handler requests the push-settings screen.
 */
using UnityEngine;

// <summary>
// バーション3の設定UI
// </summary>
public class GUIScreenSettings : GUIScreen
{
	public static GUIScreenSettings instance;
	
	/// <summary>
	/// ON/OFF sprite pairs in the order bgm, se, attribute, skill. setButtonSetting swaps their
	/// images to show the current values.
	/// </summary>
	exSprite settingBtn1ON;
	exSprite settingBtn1OFF;
	exSprite settingBtn2ON;
	exSprite settingBtn2OFF;
	exSprite settingBtn3ON;
	exSprite settingBtn3OFF;
	exSprite settingBtn4ON;
	exSprite settingBtn4OFF;

	/// <summary>
	/// Order matters: the sprites are found and the settings loaded before setButtonSetting reads
	/// both.
	/// </summary>
	protected override void Awake()
	{
		instance = this;
		base.Awake();

		setButtonSprite();
		SettingManager.instance.load();
		setButtonSetting();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();

	}

	/// <summary>
	/// Searches only the screen's grandchildren, one level below each direct child. The null checks
	/// keep the first match when a name occurs more than once.
	/// </summary>
	private void setButtonSprite()
	{
		foreach(Transform par in this.transform)
		{
			foreach(Transform tf in par)
			{
				if(settingBtn1ON == null && tf.name == "ButtonBgmON")
				{
					settingBtn1ON = tf.GetComponent<exSprite>();
				}
				else if(settingBtn1OFF == null && tf.name == "ButtonBgmOFF")
				{
					settingBtn1OFF = tf.GetComponent<exSprite>();
				}
				else if(settingBtn2ON == null && tf.name == "ButtonSeON")
				{
					settingBtn2ON = tf.GetComponent<exSprite>();
				}
				else if(settingBtn2OFF == null && tf.name == "ButtonSeOFF")
				{
					settingBtn2OFF = tf.GetComponent<exSprite>();
				}
				else if(settingBtn3ON == null && tf.name == "ButtonAttributeON")
				{
					settingBtn3ON = tf.GetComponent<exSprite>();
				}
				else if(settingBtn3OFF == null && tf.name == "ButtonAttributeOFF")
				{
					settingBtn3OFF = tf.GetComponent<exSprite>();
				}
				else if(settingBtn4ON == null && tf.name == "ButtonSkillON")
				{
					settingBtn4ON = tf.GetComponent<exSprite>();
				}
				else if(settingBtn4OFF == null && tf.name == "ButtonSkillOFF")
				{
					settingBtn4OFF = tf.GetComponent<exSprite>();
				}
			}
		}
	}

	/// <summary>
	/// For each setting, a value of 0 gives the ON sprite the _02 image and the OFF sprite the
	/// plain one, and any other value swaps them. Example: bgmSet 1 puts the plain image on the BGM
	/// ON button.
	/// </summary>
	private void setButtonSetting()
	{
		if(SettingManager.instance.bgmSet == 0)
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn1ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn1OFF, "CommonUI01_Check");
		}
		else
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn1ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn1OFF, "CommonUI01_Check_02");
		}
		if(SettingManager.instance.seSet == 0)
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn2ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn2OFF, "CommonUI01_Check");
		}
		else
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn2ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn2OFF, "CommonUI01_Check_02");
		}
		if(SettingManager.instance.attributeSet == 0)
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn3ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn3OFF, "CommonUI01_Check");
		}
		else
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn3ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn3OFF, "CommonUI01_Check_02");
		}
		if(SettingManager.instance.skillSet == 0)
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn4ON, "CommonUI01_Check_02");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn4OFF, "CommonUI01_Check");
		}
		else
		{
			Ex2DUtil.ChangeSpriteExSprite(settingBtn4ON, "CommonUI01_Check");
			Ex2DUtil.ChangeSpriteExSprite(settingBtn4OFF, "CommonUI01_Check_02");
		}
	}

	/// <summary>
	/// Saves 1 when the pressed collider's pullDownVal is 0 and 0 otherwise, then repaints all four
	/// pairs. The other three handlers do the same for their own setting.
	/// </summary>
	public void btnPushSetting1(GUICollider _push)
	{
		if(_push.pullDownVal == 0)
		{
			SettingManager.instance.saveBgm(1);
		}
		else
		{
			SettingManager.instance.saveBgm(0);
		}
		setButtonSetting();
	}
	public void btnPushSetting2(GUICollider _push)
	{
		
		if(_push.pullDownVal == 0)
		{
			SettingManager.instance.saveSe(1);
		}
		else
		{
			SettingManager.instance.saveSe(0);
		}
		setButtonSetting();
	}
	public void btnPushSetting3(GUICollider _push)
	{
		if(_push.pullDownVal == 0)
		{
			SettingManager.instance.saveAttribute(1);
		}
		else
		{
			SettingManager.instance.saveAttribute(0);
		}
		setButtonSetting();
	}
	public void btnPushSetting4(GUICollider _push)
	{
		if(_push.pullDownVal == 0)
		{
			SettingManager.instance.saveSkill(1);
		}
		else
		{
			SettingManager.instance.saveSkill(0);
		}
		setButtonSetting();
	}

	public void btnPushSetting()
	{	
		GUIMain.ReqScreen("UIPushSettings", true);
	}
}
