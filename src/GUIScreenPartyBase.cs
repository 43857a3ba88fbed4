/*
 * Opens the monster selection for one party slot, either as a screen or as a dialog, and pushes
 * the edited parties to the server. Both openers pick the party list from PartyType and work out
 * the cost still free in that party. They hand the party number, slot, free cost and the monster
 * being replaced to the list's static fields before showing it. listSEPlayed blocks repeat
 * openings until cleared, and partyChanging is set whenever a list opens. UpdateParty and
 * UpdatePartyAccess build the same payload of every party's member ids; the first queues it and
 * the second sends it with callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenPartyBase : GUIScreen
{
	public static bool partyChanged = false;
	public static bool partyChangedMulti = false;
	public static bool partyChanging = false;

	/// <summary>
	/// Chooses which party list the openers read; they fetch lists only for NORMAL and the two
	/// colosseum types.
	/// </summary>
	public static PARTY_TYPE PartyType = PARTY_TYPE.NORMAL;
    public static bool listSEPlayed = false;
		
	public enum PARTY_TYPE
	{
		NORMAL,
		COLOSSEUM_ATTACK,
		COLOSSEUM_DEFENCE,
        ENDLESS,
	}
	
	public static void OpenMonsterPartyMonsterList( int pnum, int pindex )
	{
        // A slot index of -1 selects multiple-select mode, and that path skips the sound and the
        // replaced-monster cost below.
        if (pindex == -1) GUIScreenMonsterPartyMonsterList.IsMultipleSelect = true;
        else GUIScreenMonsterPartyMonsterList.IsMultipleSelect = false;

		if( GUIManager.IsLoadedGUI( "UIMonsterTop" ) )
			GUIScreenMonsterTop.instance.DisableColliders();
		List<MonsterParty> partyList = null;
		
		switch( PartyType )
		{
		case PARTY_TYPE.NORMAL:
			partyList = MonsterManager.GetMonsterParty();
			break;
		case PARTY_TYPE.COLOSSEUM_ATTACK:
			partyList = MonsterManager.GetMonsterPartyAtack();
			break;
		case PARTY_TYPE.COLOSSEUM_DEFENCE:
			partyList = MonsterManager.GetMonsterPartyDefence();
			break;
		}
		
		// Free cost is PartyCostMax minus the cost of every filled slot whose master data is
		// found. For example, a limit of 50 with members costing 10 and 12 and one empty slot
		// gives 28. The replaced monster's cost is not added back here but is passed on as
		// ExchangeCost.
		int inUseCost = 0;
        
        if (partyList[pnum].monsterData != null)
        {
		    foreach(MonsterData k in partyList[pnum].monsterData)
		    {
		    	MonsterParameter p = null;
		    	if ( k != null )
                    p = MonsterManager.GetMonsterParamByMID(k.monsterId);
                
                if (p != null)
                    inUseCost += p.cost;
		    }
        }
    		
		int pCost = masterDataManager.Instance.userDataInfo.PartyCostMax - inUseCost;
		
        Debug.Log("nummmmmm " + pnum + "indexxxxxxx" + pindex);

		GUIScreenMonsterPartyMonsterList.partyNum = pnum;
		GUIScreenMonsterSelectView.partyLocation = pindex;
		GUIScreenMonsterPartyMonsterList.RemainCost = pCost;
		
		if( pindex == -1 )
		{
			GUIScreenMonsterPartyMonsterList.beforeChangeMonster = null;		
			partyChanging = true;
			
			// Non-normal party types use the colosseum version of the list screen.
			GUIMain.ReqScreen( (PartyType == PARTY_TYPE.NORMAL ? "UIMonsterPartyMonsterList" : "UIMonsterPartyMonsterList_Colosseum"), true );
			return;

		}

        // While listSEPlayed is true the call returns at once without opening anything, so a
        // second tap is ignored until the flag is cleared. The OK sound plays only when the chosen
        // slot is empty.
        if (listSEPlayed == false)
        {
            if (partyList[pnum].monsterData[pindex] == null)
            {
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
            }
        }
        else
        {
            return;
        }

        listSEPlayed = true;
		MonsterData data = partyList[pnum].monsterData[pindex];
		// For a filled slot the list gets the current monster and its cost; an empty slot gives 0
		// and null.
		if( data != null )
		{
			MonsterParameter p = MonsterManager.GetMonsterParamByMID( partyList[pnum].monsterData[pindex].monsterId );
			GUIScreenMonsterPartyMonsterList.ExchangeCost = p.cost;
			GUIScreenMonsterPartyMonsterList.beforeChangeMonster = data;
		}
		else
		{
			GUIScreenMonsterPartyMonsterList.ExchangeCost = 0;
			GUIScreenMonsterPartyMonsterList.beforeChangeMonster = null;	
		}
		
		partyChanging = true;
		
		GUIMain.ReqScreen( (PartyType == PARTY_TYPE.NORMAL ? "UIMonsterPartyMonsterList" : "UIMonsterPartyMonsterList_Colosseum"), true );
	}

    /// <summary>
    /// Follows the same steps as OpenMonsterPartyMonsterList but writes the DLG list statics and
    /// skips the UIMonsterTop collider step. It shows a common dialog with action passed to it
    /// instead of requesting a screen.
    /// </summary>
    public static void OpenMonsterPartyMonsterListDLG(int pnum, int pindex, System.Action<int> action = null)
    {
        if (pindex == -1) GUIScreenMonsterPartyMonsterListDLG.IsMultipleSelect = true;
        else GUIScreenMonsterPartyMonsterListDLG.IsMultipleSelect = false;

        List<MonsterParty> partyList = null;

        switch (PartyType)
        {
            case PARTY_TYPE.NORMAL:
                partyList = MonsterManager.GetMonsterParty();
                break;
            case PARTY_TYPE.COLOSSEUM_ATTACK:
                partyList = MonsterManager.GetMonsterPartyAtack();
                break;
            case PARTY_TYPE.COLOSSEUM_DEFENCE:
                partyList = MonsterManager.GetMonsterPartyDefence();
                break;
        }

        int inUseCost = 0;

        if (partyList[pnum].monsterData != null)
        {
            foreach (MonsterData k in partyList[pnum].monsterData)
            {
                MonsterParameter p = null;
                if (k != null)
                    p = MonsterManager.GetMonsterParamByMID(k.monsterId);

                if (p != null)
                    inUseCost += p.cost;
            }
        }

        int pCost = masterDataManager.Instance.userDataInfo.PartyCostMax - inUseCost;

        Debug.Log("nummmmmm " + pnum + "indexxxxxxx" + pindex);

        GUIScreenMonsterPartyMonsterListDLG.partyNum = pnum;
        GUIScreenMonsterSelectViewDLG.partyLocation = pindex;
        GUIScreenMonsterPartyMonsterListDLG.RemainCost = pCost;

        if (pindex == -1)
        {
            GUIScreenMonsterPartyMonsterListDLG.beforeChangeMonster = null;
            partyChanging = true;

            GUIMain.ShowCommonDialog(action, "UIMonsterPartyMonsterListDLG", true);
            return;
        }

        if (listSEPlayed == false)
        {
            if (partyList[pnum].monsterData[pindex] == null)
            {
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
            }
        }
        else
        {
            return;
        }

        listSEPlayed = true;
        MonsterData data = partyList[pnum].monsterData[pindex];
        if (data != null)
        {
            MonsterParameter p = MonsterManager.GetMonsterParamByMID(partyList[pnum].monsterData[pindex].monsterId);
            GUIScreenMonsterPartyMonsterListDLG.ExchangeCost = p.cost;
            GUIScreenMonsterPartyMonsterListDLG.beforeChangeMonster = data;
        }
        else
        {
            GUIScreenMonsterPartyMonsterListDLG.ExchangeCost = 0;
            GUIScreenMonsterPartyMonsterListDLG.beforeChangeMonster = null;
        }

        partyChanging = true;

        GUIMain.ShowCommonDialog(action, "UIMonsterPartyMonsterListDLG", true);
    }

	public static void UpdateParty ( int partyCursor ) 
    {
        bool have;

        APIAccessParameter accessParam = new APIAccessParameter();
		
		// Party numbers sent to the server are 1-based, so cursor 0 becomes party 1. The current
		// index is set even when nothing is sent.
		MonsterManager.CurrentMonsterPartyIDX = partyCursor+1;
		accessParam.m_nMonsterPartyDefaultNo = partyCursor+1;
		// Only up to MonsterPartyMax parties are sent; for example, 7 parties with a maximum of 5
		// sends numbers 1 to 5.
		int count = Mathf.Min( MonsterManager.GetMonsterParty().Count, MonsterManager.MonsterPartyMax );
		if( count > 0)
		{
			accessParam.m_naMonsterPartyNos = new int[count];
			accessParam.m_naaMonsterIdsForPartys = new int[count][];
			for (int j = 0; j < count; ++j)
			{
				accessParam.m_naMonsterPartyNos[j] = j+1;
				// Each row is MonsterPartyMemberMax long. Members send their uniqueID, while null
				// slots, slots past the party's list and a party with no list send 0.
				accessParam.m_naaMonsterIdsForPartys[j] = new int[MonsterManager.MonsterPartyMemberMax];
				for(int i=0; i<MonsterManager.MonsterPartyMemberMax; ++i)
				{
					have = false;
					if ( MonsterManager.GetMonsterParty()[j].monsterData != null && MonsterManager.GetMonsterParty()[j].monsterData.Count > i )
					{
						if( MonsterManager.GetMonsterParty()[j].monsterData[i] != null )
						{
							have = true;
							accessParam.m_naaMonsterIdsForPartys[j][i] = MonsterManager.GetMonsterParty()[j].monsterData[i].uniqueID;
						}
						else
						{
							accessParam.m_naaMonsterIdsForPartys[j][i] = 0;
						}
					}
				}
				
			}
            // Queues the request with ReserveAccess rather than sending it; nothing is queued when
            // there are no parties.
            APIAgent.Instance.ReserveAccess(APIAccessId.MONSTER_SET_PARTY_ALL, accessParam);
				
		}
	}
	/// <summary>
	/// Builds the same payload as UpdateParty but sends it at once through Access, passing cp
	/// together with the okFunc and errFunc names.
	/// </summary>
	public static void UpdatePartyAccess ( int partyCursor, Component cp, string okFunc, string errFunc )
    {
        bool have;

        APIAccessParameter accessParam = new APIAccessParameter();

        MonsterManager.CurrentMonsterPartyIDX = partyCursor + 1;
        accessParam.m_nMonsterPartyDefaultNo = partyCursor + 1;
        int count = Mathf.Min(MonsterManager.GetMonsterParty().Count, MonsterManager.MonsterPartyMax);
        if (count > 0)
        {
            accessParam.m_naMonsterPartyNos = new int[count];
            accessParam.m_naaMonsterIdsForPartys = new int[count][];
            for (int j = 0; j < count; ++j)
            {
                accessParam.m_naMonsterPartyNos[j] = j + 1;
                accessParam.m_naaMonsterIdsForPartys[j] = new int[MonsterManager.MonsterPartyMemberMax];
                for (int i = 0; i < MonsterManager.MonsterPartyMemberMax; ++i)
                {
                    have = false;
                    if (MonsterManager.GetMonsterParty()[j].monsterData != null && MonsterManager.GetMonsterParty()[j].monsterData.Count > i)
                    {
                        if (MonsterManager.GetMonsterParty()[j].monsterData[i] != null)
                        {
                            have = true;
                            accessParam.m_naaMonsterIdsForPartys[j][i] = MonsterManager.GetMonsterParty()[j].monsterData[i].uniqueID;
                        }
                        else
                        {
                            accessParam.m_naaMonsterIdsForPartys[j][i] = 0;
                        }
                    }
                }

            }
            APIAgent.Instance.Access(APIAccessId.MONSTER_SET_PARTY_ALL, cp, okFunc, errFunc, accessParam, false, false);

        }
    }
}
