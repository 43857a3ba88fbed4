/*
 * Displays one stored shake record and the monster it produced. Awake pulls the record and the
 * resulting monster's master and skill data from the shared masterDataManager singleton, and
 * InitChild then fills each named child text or sprite from them. Start finishes the attribute
 * icon, rarity stars and rare mark, which depend only on the monster's master data. Tapping the
 * partner's leader icon sends a profile request, and the other-profile screen is requested from
 * the success callback.
 */
using UnityEngine;
using System;

/// <summary>
/// Shows one past shake from the history detail in userTemporary and opens the partner's profile on
/// request.
/// </summary>
public class GUIScreenMShakeHistoryDetail : GUIScreenMShakeUserStatus
{
    /// <summary>
    /// Set through SetListInfo; InitChild reads the date, shake count and both players' names and
    /// leader monsters from it, and friendBaseMonsterIconBtn reads the partner's user id.
    /// </summary>
    private ShakeMonsterHistoryDetail myListInfo;
    private ShakeMonsterResultTempData tempData;
    /// <summary>
    /// Master data of the monster the shake produced, looked up by the record's ShakeMonsterId;
    /// InitChild, setAttributeIcon, setRarityStar and setRareMark all read their values from it.
    /// </summary>
    private monsterMasterData mmdata;
    private actionSkillMasterData actionSkillData;
    private autoSkillMasterData autoSkillData;

	/// <summary>
	/// Seven slots, one per rarity level; setRarityStar and setRareMark index all seven, so fewer
	/// serialized entries throw.
	/// </summary>
	[SerializeField] private exSprite[] rarityStarArray = new exSprite[7];
	[SerializeField] private exSprite[] rareMarkArray = new exSprite[7];

    /// <summary>
    /// Filled from the AttributeIcon children; more than six children would overflow this array.
    /// </summary>
    private GameObject[]    attributeIconArray  = new GameObject[6];

    /// <summary>
    /// Each of these references is assigned only in InitChild, when a child with the matching name
    /// is visited, and its text or texture is set in the same step; a name that never appears
    /// leaves its field null.
    /// </summary>
    private exSpriteFont        lastShakeTimeText;
    private exSpriteFont        monsterNameText;
    private exSpriteFont        monsterNumText;
    private exSprite            monsterTex;
    private exSpriteFont        shakeCountNumText;
	private TextMesh			monsterTypeDescriptionText;
    private exSpriteFont        monsterTypeText;
    private exSprite            monsterTypeIcon;
    private exSpriteFont        monsterTypeText_2;
    private exSprite            monsterTypeIcon_2;
	private	exSprite			friendBaseMonsterIcon;
    private TextMesh            friendNameText;
    private exSpriteFont        friendMonsterName;
	private	exSprite			userBaseMonsterIcon;
    private TextMesh            userName;
    private exSpriteFont        userMonsterName;
    private exSprite            monsterIcon;
    private exSpriteFont        monsterLvNumText;
    private exSpriteFont        attackNumText;
    private exSpriteFont        costNumText;
    private exSpriteFont        monsterHpNumText;
    private exSpriteFont        monsterMpNumText;
	private	exSpriteFont		actionSkillNameText;
	private	exSpriteFont		actionSkillLvText;
	private	TextMesh			actionSkillDescriptionText;
	private	exSpriteFont		autoSkillNameText;
	private	TextMesh			autoSkillDescriptionText;

	/// <summary>
	/// Data is loaded before base.Awake, which calls InitChild for each child object and reads
	/// myListInfo and mmdata there.
	/// </summary>
	protected override void Awake()
    {
        tempData            = masterDataManager.Instance.userTemporary.m_nShakeMonsterResultTempData;
        // Goes through this class's SetListInfo, so myListInfo and the base class's copy both
        // point at the same record before the lookups below.
        SetListInfo(masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData);
        // The monster is looked up by id again from the same temporary record rather than read
        // from myListInfo, so both must hold the same record.
        mmdata              = masterDataManager.Instance.getMonsterMasterData(masterDataManager.Instance.userTemporary.m_nShakeMonsterHistoryDetailTempData.ShakeMonsterId);
        // The skill lookups may return null; InitChild shows placeholder text in that case.
        actionSkillData     = masterDataManager.Instance.getActionSkillMasterData(mmdata.ActionSkillId);
        autoSkillData       = masterDataManager.Instance.getAutoSkillMasterData(mmdata.AutoSkillId);

		base.Awake(); 
	}

	void Start()
	{
		// Start runs after Awake, so mmdata is already set when the icons and stars are chosen.
		setAttributeIcon(GameObject.Find("AttributeIcon").gameObject.transform);
		// GameObject.Find searches the whole scene for an active object with this exact name, so
		// these calls depend on the names being unique and the objects being active at Start.
		setRarityStar(GameObject.Find("RarityStar").gameObject.transform);	
		// setRarityStar and setRareMark ignore the Transform they receive and work on the
		// serialized arrays; only setAttributeIcon uses its argument.
		setRareMark(GameObject.Find("RareMark").gameObject.transform);
	}


	protected override void InitChild(Transform tm)
    {
        // The base handles its own children first; after that, a child is matched by exact name,
        // and a name not listed below is left untouched.
        base.InitChild(tm);
		// AttributeIcon is handled in Start through setAttributeIcon, not here.
		if (tm.name == "AttributeIcon")
        {
		}
        else if (tm.name == "ShakeDateText")
        {
            lastShakeTimeText = tm.GetComponent<exSpriteFont>();
            lastShakeTimeText.text = CalcTimeString.GetTimeStringForMShake(myListInfo.ShakeDate);
        }
        else if (tm.name == "MonsterNameText")
        {
            monsterNameText = tm.GetComponent<exSpriteFont>();
            monsterNameText.text = mmdata.MonsterName;
        }
        else if (tm.name == "MonsterNumText")
        {
            monsterNumText = tm.GetComponent<exSpriteFont>();
            // Prefixes the id as plain text, so MonsterId 25 shows as "No.25".
            monsterNumText.text = "No." + mmdata.MonsterId;
        }
        else if (tm.name == "MonsterTex")
        {
			monsterTex = tm.GetComponent<exSprite>();
            MonsterManager.SetMonsterTexture(monsterTex.renderer.material, mmdata.MonsterId);

            // The check comes after monsterTex was already used above, so a missing component
            // throws first.
            if( null != monsterTex )
            {
                Debug.Log("--[ILLUSTRATION OFFSET] IMPLEMENTED!!!");

                // Position and scale are chosen per monster id for the shake result layout, after
                // the texture has been set on the same sprite.
                monsterTex.SetMonsterPositionOffsetAndScale(
                    monsterScaleMasterData.TYPE.SHAKE_RESULT, mmdata.MonsterId
                );
            }
        }
        else if (tm.name == "ShakeCountNumText")
        {
            shakeCountNumText       = tm.GetComponent<exSpriteFont>();
            // The shake count comes from the record itself, unlike the stats below, which come
            // from master data.
            shakeCountNumText.text  = myListInfo.TotalShakeCount.ToString();
        }
		else if (tm.name == "ActionSkillDescriptionText")
		{
			actionSkillDescriptionText = tm.GetComponent<TextMesh>();
			if (actionSkillData != null)
			{
				actionSkillDescriptionText.text = Misc.AdjustKeywardColorForTextMesh(actionSkillData.ShortDescription, "FF0000");
			}
			else
			{
				// Only the description shows the no-skill text; the name and level fields go
				// empty, so a missing skill is reported once on screen.
				actionSkillDescriptionText.text = "スキルなし";
			}
		}
		else if (tm.name == "ActionSkillLvText")
		{
            actionSkillLvText = tm.GetComponent<exSpriteFont>();
            if (actionSkillData != null)
			{
				// The skill level is always shown as 1 on this screen.
				actionSkillLvText.text = "Lv.1";
			}
			else
			{
				actionSkillLvText.text = string.Empty;
			}
		}
		else if (tm.name == "ActionSkillNameText")
		{
			actionSkillNameText = tm.GetComponent<exSpriteFont>();
			if (actionSkillData != null)
			{
				actionSkillNameText.text = actionSkillData.SkillName;
			}
			else
			{
				actionSkillNameText.text = string.Empty;
			}
		}
		else if (tm.name == "AttackNumText")
		{
            attackNumText       = tm.GetComponent<exSpriteFont>();
            // Attack, cost, HP and magic are the species values from master data, not figures
            // stored with this shake.
            attackNumText.text  = mmdata.Attack.ToString();
		}
		else if (tm.name == "AutoSkillDescriptionText")
		{
			autoSkillDescriptionText = tm.GetComponent<TextMesh>();
			if (autoSkillData != null)
			{
				autoSkillDescriptionText.text = Misc.AdjustKeywardColorForTextMesh(autoSkillData.ShortDescription, "FF0000");
			}
			else
			{
                autoSkillDescriptionText.text = "スキルなし";
			}
		}
		else if (tm.name == "AutoSkillNameText")
		{
			autoSkillNameText = tm.GetComponent<exSpriteFont>();
			if (autoSkillData != null)
			{
				autoSkillNameText.text = autoSkillData.SkillName;
			}
			else
			{
				autoSkillNameText.text = string.Empty;
			}
		}
        else if (tm.name == "CostNumText")
        {
            costNumText = tm.GetComponent<exSpriteFont>();
            costNumText.text = mmdata.Cost.ToString();
        }
        else if (tm.name == "MonsterHpNumText")
        {
            monsterHpNumText = tm.GetComponent<exSpriteFont>();
            monsterHpNumText.text = mmdata.Hp.ToString();
        }
        else if (tm.name == "MonsterIcon")
        {
			monsterIcon = tm.GetComponent<exSprite>();
            // Same monster id as MonsterTex, but loads the small icon texture instead of the full
            // illustration.
            MonsterManager.SetMonsterIconTexture(monsterIcon.renderer.material, mmdata.MonsterId);
        }
        else if (tm.name == "MonsterLvNumText")
        {
            monsterLvNumText = tm.GetComponent<exSpriteFont>();
            // Shows the master data's maximum level, not a level from the shake record.
            monsterLvNumText.text = mmdata.MaxLevel.ToString();
        }
        else if (tm.name == "MonsterMpNumText")
        {
            monsterMpNumText = tm.GetComponent<exSpriteFont>();
            monsterMpNumText.text = mmdata.Magic.ToString();
        }
        else if (tm.name == "UserBaseMonsterIcon")
        {
			userBaseMonsterIcon = tm.GetComponent<exSprite>();
            // The player's side shows the leader monster recorded for this shake, not the player's
            // current leader.
            MonsterManager.SetMonsterIconTexture(userBaseMonsterIcon.renderer.material, myListInfo.PlayerLeaderMonsterId);
		}
        else if (tm.name == "UserName")
        {
            userName = tm.GetComponent<TextMesh>();
            userName.text = myListInfo.PlayerName;
        }
        else if (tm.name == "UserMonsterName")
        {
            userMonsterName = tm.GetComponent<exSpriteFont>();
            userMonsterName.text = myListInfo.PlayerLeaderMonsterName;
        }
        else if (tm.name == "FriendBaseMonsterIcon")
        {
			friendBaseMonsterIcon = tm.GetComponent<exSprite>();
            // Mirrors the player's side with the partner's recorded leader; this icon also carries
            // the button that opens the partner's profile.
            MonsterManager.SetMonsterIconTexture(friendBaseMonsterIcon.renderer.material, myListInfo.PartnerLeaderMonsterId);
		}
        else if (tm.name == "FriendNameText")
        {
            friendNameText = tm.GetComponent<TextMesh>();
            friendNameText.text = myListInfo.PartnerName;
        }
        else if (tm.name == "FriendMonsterName")
        {
            friendMonsterName = tm.GetComponent<exSpriteFont>();
            friendMonsterName.text = myListInfo.PartnerLeaderMonsterName;
        }
		else if (tm.name == "MonsterTypeDescriptionText")
		{
			monsterTypeDescriptionText = tm.GetComponent<TextMesh>();
            monsterTypeDescriptionText.text = mmdata.Explanation;
		}
        else if (tm.name == "MonsterTypeText")
        {
            monsterTypeText = tm.GetComponent<exSpriteFont>();
            // mmdata.Tribe is used directly as an index into monsterTribeName.
            monsterTypeText.text = masterDataManager.Instance.monsterTribeName[mmdata.Tribe];
        }
        else if (tm.name == "MonsterTypeIcon")
        {
            monsterTypeIcon = tm.GetComponent<exSprite>();
            // The integer Tribe is cast to the enum, so a value with no named member falls to the
            // default case and gives an empty sprite name.
            Ex2DUtil.ChangeSpriteExSprite(monsterTypeIcon, GetTribeSpriteName((monsterMasterData.MONSTER_TRIBE)mmdata.Tribe));
        }
        else if (tm.name == "MonsterTypeText_2")
        {
            monsterTypeText_2 = tm.GetComponent<exSpriteFont>();
            // The second type label repeats the same tribe name as MonsterTypeText.
            monsterTypeText_2.text = masterDataManager.Instance.monsterTribeName[mmdata.Tribe];
        }
        else if (tm.name == "MonsterTypeIcon_2")
        {
            monsterTypeIcon_2 = tm.GetComponent<exSprite>();
            Ex2DUtil.ChangeSpriteExSprite(monsterTypeIcon_2, GetTribeSpriteName((monsterMasterData.MONSTER_TRIBE)mmdata.Tribe));
        }
	}

    /// <summary>
    /// Maps a tribe to its ex2D sprite name; TRIBE_NONE and unknown values give an empty name.
    /// ENHANCE and SKILL share the same sprite.
    /// </summary>
    protected string GetTribeSpriteName(monsterMasterData.MONSTER_TRIBE InTribe)
    {
        // Starts empty so any unmatched tribe returns an empty name.
        string TribeSpriteName = string.Empty;

        switch (InTribe)
        {
            case monsterMasterData.MONSTER_TRIBE.TRIBE_NONE:        { TribeSpriteName = string.Empty;               break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_GOD:         { TribeSpriteName = "CommonUI01_zokusei_god";   break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_DEVIL:       { TribeSpriteName = "CommonUI01_zokusei_evel";  break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_HUMAN:       { TribeSpriteName = "CommonUI01_zokusei_human"; break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_BEAST:       { TribeSpriteName = "CommonUI01_zokusei_beast"; break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_IMMORTALITY: { TribeSpriteName = "CommonUI01_zokusei_undead";break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_DRAGON:      { TribeSpriteName = "CommonUI01_zokusei_dragon";break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_NATURE:      { TribeSpriteName = "CommonUI01_zokusei_shizen";break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:   { TribeSpriteName = "CommonUI01_zokusei_shinka";break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:     { TribeSpriteName = "CommonUI01_zokusei_kyoka"; break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:        { TribeSpriteName = "CommonUI01_zokusei_sozai"; break; }
            case monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:       { TribeSpriteName = "CommonUI01_zokusei_kyoka"; break; }
            default:                                                { TribeSpriteName = string.Empty;               break; }
        }
        return TribeSpriteName;
    }

    public void SetListInfo(ShakeMonsterHistoryDetail InListInfo)
    {
        // Stored before the base call so this class keeps the history-specific fields the base
        // does not hold.
        myListInfo = InListInfo;
        // Keeps the detailed type here because the base only stores the shared fields.
        base.SetListInfo(InListInfo);
    }

    private void setAttributeIcon(Transform shakeMonsterInformationChild)
    {
        // Every child is hidden first, so at most one attribute icon is visible afterwards.
        for (int count = 0; count < shakeMonsterInformationChild.transform.childCount; count++)
        {
            attributeIconArray[count]= shakeMonsterInformationChild.GetChild(count).gameObject;
            attributeIconArray[count].SetActive(false);
        }

        // With no master data every attribute icon stays hidden; with Attribute 3, only child 2 is
        // shown.
        if( null != mmdata )
        {
            // Attribute counts from 1, so attribute 1 uses slot 0; 0 or a value above the child
            // count is out of range.
            if( null != attributeIconArray[mmdata.Attribute - 1] )
            {
                attributeIconArray[mmdata.Attribute - 1].SetActive(true);            
            }
        }
    }

	/// <summary>
	/// Rare 0 hides all seven stars, and Rare 7 or more shows all seven.
	/// </summary>
	private void setRarityStar(Transform shakeMonsterInformationChild)
	{
	 	// Rare 3 lights stars 0..2; higher indices are hidden.
	 	for(int count = 0; count < 7; count++){
			if(count < mmdata.Rare){
				rarityStarArray[count].gameObject.SetActive(true);
			}
			else{
				rarityStarArray[count].gameObject.SetActive(false);
			}
		}
	}

	private void setRareMark(Transform shakeMonsterInformationChild)
	{
	 	// Rare 0, or any value above 7, matches no slot, so every mark is hidden.
	 	for(int count = 0; count < 7; count++){
			// Only one mark is shown: Rare 3 shows slot 2.
			if(mmdata.Rare == count + 1){
				rareMarkArray[count].gameObject.SetActive(true);
			}
			else{
				rareMarkArray[count].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Button handler; sends the partner's user id to the other-profile request.
	/// </summary>
	void friendBaseMonsterIconBtn() {
    // Uses the partner's user id from the shown record, so the profile opened is always the
    // partner's, never the player's.
    requestOtherProfile(myListInfo.PartnerUserId);
	}
  /*****************
   * 相手プロフィール情報取得 
   *****************/
  public void requestOtherProfile(int sProfileId)
  {
      // A new parameter object is built for each request, carrying only the target user id.
      APIAccessParameter param = new APIAccessParameter();
      param.m_nProfileTargetUserId = sProfileId;

      // Results come back by method name: otherProfileSuccess on success, otherProfileError on
      // failure.
      APIAgent.Instance.Access(
          APIAccessId.PROFILE_GET_DETAIL,
                  this, "otherProfileSuccess", "otherProfileError", param, false, false
          );
  }

  /*****************
   * プロフィールデータレスポンス
   *****************/
  public void otherProfileSuccess()
  {
  
      // Opens the profile screen only after the profile response has arrived.
      GUIMain.ReqScreen("UIProfileOther");

  }
}
