/*
 * Fills one multiplayer quest panel from dungeon master data: the name, the stamina cost, the
 * battle count, the stage label, a level-based color and background, status badges and material
 * icons. SetQuestData with a MultiDungeonInfo looks up the master record by id. It then runs the
 * master overload and applies the real status last. Whether the player is host is read from the
 * shared UIMultiPlayScreen instance. It decides both the stamina shown here and the stamina check
 * in OnPressQuest, which stores the dungeon on that screen and opens deck settings in host mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMultiPlayStageSelectParts : UIBase
{
	public WorldDungeonMasterData m_DungeonData;
	[SerializeField] private UILabel m_dungeonName;
	[SerializeField] private UISprite m_dungeonBg;
	[SerializeField] private UILabel m_useLife;
	[SerializeField] private UILabel m_battleNum;
	[SerializeField] private GameObject m_statusNew;
	[SerializeField] private GameObject m_statusCleared;
	[SerializeField] private UILabel m_stageNumber;
	[SerializeField] private GameObject m_lock;
	[SerializeField] private UIGrid m_MaterialGrid;
	[SerializeField] private GameObject m_LockText;

	public void SetQuestData(MultiDungeonInfo dungeonInfo)
	{
		int dungeonId = dungeonInfo.dungeonId;
		SetQuestData(masterDataManager.Instance.getWorldDungeonMasterData(dungeonId));
		// The master overload always resets the status to UNLOCK, so the real status must be
		// applied after it or it would be overwritten.
		SetStatus(dungeonInfo);
	}

	public void SetQuestData(WorldDungeonMasterData master)
	{
		m_DungeonData = master;
		m_dungeonName.text = m_DungeonData.Name;
		// Only the host spends stamina, so a guest sees a cost of 0.
		if (UIMultiPlayScreen.instance.IsHost)
		{
			m_useLife.text = m_DungeonData.NeedStamina.ToString();
		}
		else
		{
			m_useLife.text = "0";
		}
		m_battleNum.text = m_DungeonData.BattleNum.ToString();
		m_stageNumber.text = UIMultiPlayScreen.GetDungeonStageName(master);
		SetStatus(MultiDungeonInfo.STATUS.UNLOCK);
		SetColor(m_DungeonData.Level);
		SetMaterial();
	}

	/// <summary>
	/// Picks the name's bottom gradient and the background sprite from the level string; a level
	/// outside the six listed gets the first background with a red tone.
	/// </summary>
	private void SetColor(string level)
	{
		m_dungeonName.gradientTop = Color.white;
		switch (level)
		{
		case "初級":
			m_dungeonName.gradientBottom = new Color(0.208f, 0.855f, 0.208f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_1";
			break;
		case "中級":
			m_dungeonName.gradientBottom = new Color(0.896f, 0.796f, 0.153f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_2";
			break;
		case "上級":
			m_dungeonName.gradientBottom = new Color(0.965f, 0.408f, 0.463f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_3";
			break;
		case "超上級":
			m_dungeonName.gradientBottom = new Color(0.22f, 0.467f, 0.843f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_4";
			break;
		case "究極級":
			m_dungeonName.gradientBottom = new Color(0.69f, 0.204f, 0.796f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_5";
			break;
		case "超究極級":
			m_dungeonName.gradientBottom = new Color(0.427f, 0.537f, 0.894f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_6";
			break;
		default:
			m_dungeonName.gradientBottom = new Color(0.855f, 0.208f, 0.208f);
			m_dungeonBg.spriteName = "MultiPlay01_bg_questpanel_egg_1";
			break;
		}
	}

	private void SetStatus(MultiDungeonInfo info)
	{
		SetStatus(info.status, info.lockMessage);
	}

	/// <summary>
	/// All four badge objects are hidden first, so at most the one matching the status is shown;
	/// UNLOCK or any unlisted status leaves them all hidden.
	/// </summary>
	private void SetStatus(MultiDungeonInfo.STATUS status, string lockMessage = "")
	{
		m_statusNew.SetActive(false);
		m_statusCleared.SetActive(false);
		m_lock.SetActive(false);
		m_LockText.SetActive(false);
		switch (status)
		{
		case MultiDungeonInfo.STATUS.NEW:
			m_statusNew.SetActive(true);
			break;
		case MultiDungeonInfo.STATUS.CLEAR:
			m_statusCleared.SetActive(true);
			break;
		case MultiDungeonInfo.STATUS.LOCK:
			m_lock.SetActive(true);
			m_LockText.SetActive(true);
			m_LockText.GetComponent<UILabel>().text = lockMessage;
			// Only the LOCK case touches the panel's 2D collider, turning it off.
			base.gameObject.collider2D.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Returns without adding icons when the material dictionary, this dungeon's entry or its asset
	/// array is missing. Otherwise it creates one UIMonsterMaterial per asset under the grid, so
	/// three assets give children named "0", "1" and "2".
	/// </summary>
	private void SetMaterial()
	{
		Dictionary<int, MultiMonsterMaterial> monsterMaterials = masterDataManager.Instance.worldQuestData.multiInfo.monsterMaterials;
		if (monsterMaterials == null)
		{
			return;
		}
		int worldDungeonID = m_DungeonData.WorldDungeonID;
		if (!monsterMaterials.ContainsKey(worldDungeonID))
		{
			return;
		}
		AssetData[] assets = monsterMaterials[worldDungeonID].assets;
		if (assets == null)
		{
			return;
		}
		for (int i = 0; i < assets.Length; i++)
		{
			UIMonsterMaterial uIMonsterMaterial = RsGUIManager.CreateUI<UIMonsterMaterial>("UIMonsterMaterial", m_MaterialGrid.gameObject);
			uIMonsterMaterial.name = i.ToString();
			uIMonsterMaterial.SetParam(assets[i].AssetValue, 32, false);
		}
		// Asks the grid to lay out the newly added children.
		m_MaterialGrid.repositionNow = true;
	}

	public void SetGrayScale()
	{
		Shader shader = Shader.Find("Custom/Alpha Blended Grayscale");
		// The true argument also collects renderers on inactive children.
		MeshRenderer[] componentsInChildren = base.gameObject.transform.GetComponentsInChildren<MeshRenderer>(true);
		Material material;
		foreach (MeshRenderer meshRenderer in componentsInChildren)
		{
			// Each renderer gets its own copy of its material, and only that copy gets the
			// grayscale shader.
			material = new Material(meshRenderer.material);
			material.shader = shader;
			meshRenderer.material = material;
		}
	}

	public void OnPressQuest()
	{
		// A guest skips this check. A host with less stamina than NeedStamina, for example 5
		// against 10, gets the no-life dialog and nothing else happens.
		if (UIMultiPlayScreen.instance.IsHost && masterDataManager.Instance.userDataInfo.Stamina < m_DungeonData.NeedStamina)
		{
			RsGUIManager.ReqDialog("UINoLifeDialog");
			return;
		}
		Debug.Log("UIMultiPlayStageSelectParts.OnPressQuest dungeonId=" + m_DungeonData.WorldDungeonID);
		// The dungeon is stored on the shared screen before the deck dialog opens.
		UIMultiPlayScreen.instance.SetDungeonData(m_DungeonData);
		UIMultiPlayDeckSettingsDialog uIMultiPlayDeckSettingsDialog = RsGUIManager.ReqDialog<UIMultiPlayDeckSettingsDialog>("UIMultiPlayDeckSettingsDialog");
		uIMultiPlayDeckSettingsDialog.SetModeHost();
	}
}
