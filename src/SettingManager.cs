/// <summary>
/// 設定画面(GUIScreenSettings)のオプション値. The values live in ClientDataMgr's option items
/// (OPTION_BGM / SE / ATTRIBUTE / SKILL, 1 = on), the same ones GUIListPartsSetting and
/// GameSoundManager read; saving writes them out and lets the sound manager apply BGM / SE.
/// </summary>
public class SettingManager
{
	private static SettingManager s_instance;

	public static SettingManager instance
	{
		get {
			if (s_instance == null) {
				s_instance = new SettingManager();
			}
			return s_instance;
		}
	}

	public int bgmSet;			// BGM 0:OFF 1:ON
	public int seSet;			// SE 0:OFF 1:ON
	public int attributeSet;	// 属性有利フレーム 0:OFF 1:ON
	public int skillSet;		// スキル発動演出 0:OFF 1:ON

	public void load()
	{
		bgmSet = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_BGM);
		seSet = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_SE);
		attributeSet = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_ATTRIBUTE);
		skillSet = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_SKILL);
	}

	public void saveBgm(int val)
	{
		bgmSet = val;
		save(ClientDataMgr.DATA_ID.OPTION_BGM, val);
		GameSoundManager.Instance.changeBGMSetting();
	}

	public void saveSe(int val)
	{
		seSet = val;
		save(ClientDataMgr.DATA_ID.OPTION_SE, val);
		GameSoundManager.Instance.changeSESetting();
	}

	public void saveAttribute(int val)
	{
		attributeSet = val;
		save(ClientDataMgr.DATA_ID.OPTION_ATTRIBUTE, val);
	}

	public void saveSkill(int val)
	{
		skillSet = val;
		save(ClientDataMgr.DATA_ID.OPTION_SKILL, val);
	}

	private void save(ClientDataMgr.DATA_ID dataId, int val)
	{
		ClientDataMgr.SetClientData(dataId, val);
		ClientDataMgr.SaveAll();
	}
}
