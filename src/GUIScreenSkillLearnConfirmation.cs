/*
 * Runs a skill-learn confirmation screen that compares a current skill with a new one and asks the
 * player to confirm. Awake walks the screen's child hierarchy by name and caches the panels, text
 * labels and icon sprites it finds. ShowGUI then places the two skill panels, puts a freshly
 * instantiated icon prefab into each skill slot and writes fixed strings into the labels.
 * OnClickedSkillGet opens a confirm dialog. The static isDialog flag and the bmask object stay set
 * while that dialog is open, and the dialog's callback clears them.
 */
using UnityEngine;

public class GUIScreenSkillLearnConfirmation : GUIScreen
{
	// ダイアログ管理
	public static bool isDialog;

	private GameObject goBasePanel;
	private GameObject goBasePanelN;
	private GameObject goSkillN;
	private exSpriteFont goNameN;
	private exSpriteFont goChargeN;
	private exSpriteFont goDescN;

	private GameObject goBasePanelA;
	private GameObject goSkillA;
	private exSpriteFont goNameA;
	private exSpriteFont goChargeA;
	private exSpriteFont goDescA;
    private exSprite goSkIconA0;
    private exSprite goSkIconA1;
    private exSprite goSkIconA2;
    private exSprite goSkIconA3;
    private exSprite goSkIconA4;

    private GameObject goBottomPanel;
	private GameObject goKakutokuButton;
	private exSpriteFont goSkillPtLeftN;
	private exSpriteFont goSkillPtRightN;
	private GameObject bmask;


    /// <summary>
    /// Awake sets this, so it refers to whichever instance woke most recently.
    /// </summary>
    public static GUIScreenSkillLearnConfirmation instance = null;


    /// <summary>
    /// Each lookup matches only an exact child name at a fixed depth. If a name is missing, its
    /// field stays null and ShowGUI or OnClickedSkillGet throws a NullReferenceException when it
    /// uses that field.
    /// </summary>
    protected override void Awake()
	{
		int nMonsterId;
		nMonsterId = MonsterManager.monsterDataSelection.monsterId;

        instance = this;

        foreach( Transform child in transform ) {
			if (child.name == "SkillConfirmationBottom" ) {
				goBottomPanel = child.gameObject;

				foreach( Transform child2 in goBottomPanel.transform ) {
					if (child2.name == "KakutokuButton" ) {
						goKakutokuButton = child2.gameObject;

					} else if (child2.name == "bmask" ) {
						bmask = child2.gameObject;

					} else if (child2.name == "SkillPtCost" ) {
						foreach( Transform child3 in child2.gameObject.transform ) {
							if (child3.name == "skillPtLeftN" ) {
								goSkillPtLeftN = child3.gameObject.GetComponent<exSpriteFont>();

							} else if (child3.name == "skillPtRightN" ) {
								goSkillPtRightN = child3.gameObject.GetComponent<exSpriteFont>();
							}
						}


					}

				}

			} else if (child.name == "SkillConfirmationBasePanel" ) {

				if (child.name == "SkillConfirmationBasePanel" ) {
					goBasePanel = child.gameObject;

					// Both the NOW and AFTER panels contain children with the same names
					// (Monster0, N_5SKILL and so on), so each search is limited to its own panel's
					// transform to keep the two sets of fields apart.
					foreach( Transform child4 in goBasePanel.transform ) {
						if (child4.name == "SkillConfirmationBasePartsNOW" ) {
							goBasePanelN = child4.gameObject;

							foreach( Transform child5 in goBasePanelN.transform ) {
								if (child5.name == "Monster0" ) {
									goSkillN = child5.gameObject;


								} else if (child5.name == "N_5SKILL" ) {
									goNameN = child5.gameObject.GetComponent<exSpriteFont>();

								} else if (child5.name == "N_0CHARGE" ) {
									goChargeN = child5.gameObject.GetComponent<exSpriteFont>();
									
								} else if (child5.name == "N_1SKILLDESC" ) {
									goDescN = child5.gameObject.GetComponent<exSpriteFont>();
								}
							}

						} else if (child4.name == "SkillConfirmationBasePartsAFTER" ) {
							goBasePanelA = child4.gameObject;
							
							foreach( Transform child5 in goBasePanelA.transform ) {
								if (child5.name == "Monster0" ) {
									goSkillA = child5.gameObject;
										
										
								} else if (child5.name == "N_5SKILL" ) {
									goNameA = child5.gameObject.GetComponent<exSpriteFont>();
										
								} else if (child5.name == "N_0CHARGE" ) {
									goChargeA = child5.gameObject.GetComponent<exSpriteFont>();
										
								} else if (child5.name == "N_1SKILLDESC" ) {
									goDescA = child5.gameObject.GetComponent<exSpriteFont>();

								} else if (child5.name == "SKILL_ICON0" ) {
									goSkIconA0 = child5.gameObject.GetComponent<exSprite>();
									
								} else if (child5.name == "SKILL_ICON1" ) {
									goSkIconA1 = child5.gameObject.GetComponent<exSprite>();

								} else if (child5.name == "SKILL_ICON2" ) {
									goSkIconA2 = child5.gameObject.GetComponent<exSprite>();
									
								} else if (child5.name == "SKILL_ICON3" ) {
									goSkIconA3 = child5.gameObject.GetComponent<exSprite>();

								} else if (child5.name == "SKILL_ICON4" ) {
									goSkIconA4 = child5.gameObject.GetComponent<exSprite>();

								}
							}
						}

					}
				}
			}

		}


	}



	/// <summary>
	/// 共通UIコンポーネントの取得
	/// </summary>
	private void	SetCommonUI()
	{


		if( true == GUIManager.IsLoadedGUI( "UISkillLearnConfirmation" ) ) {

		}
	}



	public override void ShowGUI() {
		SetCommonUI();
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();

		// These positions override the editor placement each time the screen is shown, with the
		// current-skill panel at local y 255 and the new-skill panel at y -10.
		goBasePanelN.transform.localPosition = new Vector3(0, 255, 0);
		goBasePanelA.transform.localPosition = new Vector3(0,  -10, 0);
		
		// スキルのモンスター
		GameObject monster = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("CommonUI/Items/SkillBasePrefab")));

		// テクスチャ処理
		MonsterManager.SetMonsterIconTexture( monster.renderer.material, 1 );
		// The slot's border sprite is cleared before the icon prefab is parented beneath it and
		// offset 2 units along z.
		exSpriteBorder sprite = goSkillN.GetComponent<exSpriteBorder>();
		sprite.Clear();
		
		monster.transform.parent = goSkillN.transform;
		monster.transform.localPosition = new Vector3(0, 0, -2f);
		monster.transform.localScale = Vector3.one * 1;

		// Repeats the same instantiate, texture, clear and parent steps for the new-skill slot.
		GameObject monster2 = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("CommonUI/Items/SkillBasePrefab")));

// テクスチャ処理
		MonsterManager.SetMonsterIconTexture( monster2.renderer.material, 1 );
		exSpriteBorder sprite2 = goSkillA.GetComponent<exSpriteBorder>();
		sprite2.Clear();
		
		monster2.transform.parent = goSkillA.transform;
		monster2.transform.localPosition = new Vector3(0, 0, -2f);
		monster2.transform.localScale = Vector3.one * 1;


		goNameN.text = "現在のスキル";
		goChargeN.text = "40";
		goDescN.text = "現在のスキルの説明。現在のスキルの説明。\n現在のスキルの説明。現在のスキルの説明。";
		
		goNameA.text = "ニュースキル";
		goChargeA.text = "45";
		goDescA.text = "ニュースキルの説明。ニュースキルの説明。";
		
		goSkillPtLeftN.text = "28947";
		goSkillPtRightN.text = "1231";

		// Resets the dialog state each time the screen is shown, so the learn button responds even
		// if an earlier dialog never called back.
		isDialog = false;
		bmask.SetActive( false ) ;
	}

	/// <summary>
	/// Handler for the learn button. It shows bmask and sets isDialog before opening the dialog.
	/// </summary>
	public void OnClickedSkillGet() {
		if( isDialog == true ) {
			return ;
		}
		isDialog = true ;
		
		bmask.SetActive( true ) ;

		// The callback receives an int. A value of 1 logs YES and any other value logs NO. In both
		// cases it hides bmask and clears isDialog, so the button works again.
		GUIMain.ShowSkillConfirmDialog( (x) => {
			if (x == 1) { // デバッグ
				Debug.Log("Confirm Skill YES : ");
			} else {
				Debug.Log("Confirm Skill NO : ");
			}
			bmask.SetActive( false ) ;
			isDialog = false ;
		});
	}

}
