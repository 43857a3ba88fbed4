/*
 * Wires the fusion confirmation bar's buttons in Awake and, on its first frame, decides which of
 * them to show. The composition button may first open a warning dialog, then calls the parent
 * screen's EatMonster(false). Both uptoyou buttons return to the material list screen. The button
 * layout comes from MonsterManager's current selection and the player's money, read only once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bottom bar of the fusion confirmation screen: starts the fusion or goes back to pick materials.
/// </summary>
public class GUIMonsterBottomCompositionConfirmation : Singleton<GUIMonsterBottomCompositionConfirmation> 
{
	/// <summary>
	/// Looked up on the parent in Awake and may be null, which is why each EatMonster call checks
	/// it first.
	/// </summary>
	GUIScreenMonsterCompositionConfirmation screenMonsterCompositionConfirmation;
	Transform compositionButton = null;
	Transform uptoyouButton = null;
	Transform uptoyou2Button = null;
	GUICollider compositionButtonCollider = null;
	GUICollider uptoyouButtonCollider = null;
	GUICollider uptoyou2ButtonCollider = null;
	
	List<MonsterData> foodMonsters;
	Vector3 originalPos;
	void Awake() 
	{
		screenMonsterCompositionConfirmation = transform.parent.GetComponent<GUIScreenMonsterCompositionConfirmation>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

		// Only direct children are matched by name; a button missing there leaves its fields null,
		// so no handler is added and Update skips it.
		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "CompositionButton":
				compositionButton = child;
				compositionButtonCollider = compositionButton.GetComponent<GUICollider>();
				if(compositionButtonCollider != null)
				{
					// Like the other handlers, this one acts only when the touch-end flag is true.
					compositionButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAA + " + MonsterManager.monsterSkillAbleUp);
							// A skill-level warning takes priority over the warning for three or
							// more materials; only with neither does the fusion start with no
							// dialog.
							if(MonsterManager.monsterSkillAbleUp)
							{
									GUIMain.ShowCommonDialog(
									delegate(int x) { 
									Debug.Log("SendSort:" + x);
									// Only the OK choice starts the fusion; any other index closes
									// the dialog and leaves the button active.
									if(x == (int)MonsterSkillAlertDialog.EnumSelBtn.SelBtn_OK)
									{
										if(screenMonsterCompositionConfirmation)
										{
											screenMonsterCompositionConfirmation.EatMonster(false);
										}
										// The button is turned off after OK so a second tap cannot
										// send the fusion twice.
										compositionButtonCollider.activeCollider = false;
									}
								},
								"SkillAlertDialog");
								GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false);
							}
							else if(MonsterManager.monsterCompositionAbove3.Count > 0)
							{
								// Both totals come from the base panel's out parameters, and only
								// goldSum is used here.
								int expSum;
								int goldSum;
								GUIMonsterConfirmationBasePanel.s_Instance.GetTotalExpGold(out expSum, out goldSum);
								// The dialog reads the total gold from a static field, so it must
								// be set before the dialog opens.
								MonsterCompositionAlertDialog.totalPrice = goldSum;	
								GUIMain.ShowCommonDialog(
									delegate(int x) { 
									Debug.Log("SendSort:" + x);
									if(x == (int)MonsterSkillAlertDialog.EnumSelBtn.SelBtn_OK)
									{
										if(screenMonsterCompositionConfirmation)
										{
											screenMonsterCompositionConfirmation.EatMonster(false);
										}
										compositionButtonCollider.activeCollider = false;
									}
								},
								"MonsterConfirmationAlert");
								GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false);
							}
							else
							{
								if(screenMonsterCompositionConfirmation)
								{
									screenMonsterCompositionConfirmation.EatMonster(false);
								}
								GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false);
							}
						}
					};
				}
				break;
				
				case "UptoyouButton":
				uptoyouButton = child;
				uptoyouButtonCollider = uptoyouButton.GetComponent<GUICollider>();
				if(uptoyouButtonCollider != null)
				{
					uptoyouButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							// Both uptoyou buttons lead to the same screen; Update decides which
							// one is visible.
							CallMonsterCompositionList();
						}
					};
				}
				break;
				
				case "Uptoyou2Button":
				uptoyou2Button = child;
				uptoyou2ButtonCollider = uptoyou2Button.GetComponent<GUICollider>();
				if(uptoyou2ButtonCollider != null)
				{
					uptoyou2ButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							CallMonsterCompositionList();
						}
					};
				}
				break;
			}
		}
	}

	private void CallMonsterCompositionList()
	{
		GUIMain.ReqScreen("UIMonsterCompositionList");
	}

	/// <summary>
	/// Never reset in this class, so the button layout is fixed after the first frame even if the
	/// selection or money changes later.
	/// </summary>
	bool updateFirst = false;
	
	private void Update () 
	{
		// Runs once, on the first frame, when the selection and money are read.
		if(!updateFirst)
		{
			foodMonsters = MonsterManager.GetSelectMonsterList();
			userData playerData = masterDataManager.Instance.userDataInfo;
			int requireMoney = 0;
			foreach(MonsterData md in foodMonsters) {
				// The price depends on each material's id and level. For example, materials priced
				// 300 and 500 need 800: with 800 gold the composition button shows, but with 799
				// it does not.
				requireMoney += MonsterManager.GetEnhancePrice(md.monsterId, md.level);
			}

			Debug.Log("BOTTOM - NEED : " + requireMoney.ToString() + ", HAS : " + playerData.Gamemoney.ToString());
			// An empty selection sums to 0 yet still fails the Count check, so only the uptoyou
			// button appears.
			if(foodMonsters.Count > 0 && playerData.Gamemoney >= requireMoney)
			{
				if(compositionButton != null)
				{
					// With enough money, composition and uptoyou2 are shown together, and uptoyou
					// is hidden so that only one way back is visible.
					compositionButton.gameObject.SetActive(true);
				}
				if(uptoyouButton != null)
				{
					uptoyouButton.gameObject.SetActive(false);
				}
				if(uptoyou2Button != null)
				{
					uptoyou2Button.gameObject.SetActive(true);
				}
			}
			else
			{
				if(compositionButton != null)
				{
					compositionButton.gameObject.SetActive(false);
				}
				if(uptoyouButton != null)
				{
					uptoyouButton.gameObject.SetActive(true);
				}
				if(uptoyou2Button != null)
				{
					uptoyou2Button.gameObject.SetActive(false);
				}
			}
			updateFirst = true;
		}
	}
}
