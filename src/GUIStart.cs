using UnityEngine;
using System;
using JsonFx.Json;

public class GUIStart : GUIScreen
{
	public enum _SEQ_GUISTART {			//!< GUIStart 쿼리
		_SEQ_GUISTART_INIT = 0,	//!< 초기 설정
		_SEQ_GUISTART_SCREEN_CHANGE,
		_SEQ_WAITING,
	};

	static _SEQ_GUISTART m_seq;

	protected override void Awake()
	{
		base.Awake();

		GUIFace.GetBaseBG().SetActive(false);

		m_seq = _SEQ_GUISTART._SEQ_GUISTART_INIT;
	}

	protected override void Update()
	{
		base.Update();
		
		//흐아 인 아웃에서는 다음 스크린 요청 불가
		if ( GUIMain.runingInEffect )
		{
			return;
		}else
		if ( GUIMain.runingOutEffect )
		{
			return;	
		}
		
		bool needSPClear = true;
		switch(m_seq)
		{
		case _SEQ_GUISTART._SEQ_GUISTART_INIT:
			m_seq = _SEQ_GUISTART._SEQ_GUISTART_SCREEN_CHANGE;
			break;
			
		case _SEQ_GUISTART._SEQ_GUISTART_SCREEN_CHANGE:
#if !UNITY_EDITOR			
			Resources.UnloadUnusedAssets();
#endif
			Debug.Log("return to Game");
			
			Singleton<MonsterManager>.Instance.setMonsterManagerData();

			if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_NORMAL )
			{
				Debug.Log("return GameNormal");
				GameManager.instance.initData();
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				GUIMain.ReqScreen( "UIStageSelect", true );
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 )
			{
				Debug.Log("return Tutorial1");
				if(null != GUITutorialBase.instance)
				{
					GUITutorialBase.instance.HideAllCommonParts();
				}
				GameManager.instance.initData();
				GUIMain.NextTutorialScreen();
				m_seq = _SEQ_GUISTART._SEQ_WAITING;
				needSPClear = false;
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 )
			{
				Debug.Log("return Tutorial2");
				if(null != GUITutorialBase.instance)
				{
					GUITutorialBase.instance.HideAllCommonParts();
				}
				GameManager.instance.initData();
				AccessForTutorialEnd();
				
				m_seq = _SEQ_GUISTART._SEQ_WAITING;
				needSPClear = false;
				GUIMain.DeleteTutorialObject();
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_WEEK )
			{
				Debug.Log("return GameWeek");
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				GUIScreenStageCommon.summon = false;
				GUIMain.ReqScreen( "UIStageSelectWeek", true );
				m_seq = _SEQ_GUISTART._SEQ_WAITING;
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_EVENT )
			{
				Debug.Log("return Event");
				GameManager.instance.initData();
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				GUIMain.ReqScreen( "UIStageSelectEvent", true );
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_ENDLESS )
			{
				Debug.Log("return Endless");
				GameManager.instance.initData();
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				GUIMain.ReqScreen( "UIStageSelectEndless", true );
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_SUMMON)
			{
				Debug.Log("return Summon");
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				
				GUIScreenStageCommon.summon = true;
				GUIMain.ReqScreen( "UIStageSelectWeek", true );
				m_seq = _SEQ_GUISTART._SEQ_WAITING;
				
			}
			else if( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM 
				|| GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY )
			{
				needSPClear = false;
				
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.isFromWorld = true;
				GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
				GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
				
				GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_TOP);
				GUIMain.ReqScreen( "UIColosseumLeagueTop", true );
			}
			else if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI)
			{
				Debug.Log("return Multi");
				GameManager.instance.initData();
				GUIMain.ReqScreen( "UIMultiPlay", true );
			}
			else
			{
				GUIMain.NextTutorialScreen();
				m_seq = _SEQ_GUISTART._SEQ_WAITING;
				needSPClear = false;
			}
			break;
		}
		
		if ( !needSPClear )
		{
			StageLoadDialog.DestroyIfPresent();
		}
	}

    private void AccessForTutorialEnd() 
    {
        APIAgent.Instance.Access(APIAccessId.TUTORIAL_END, this, "cbSuccessForTutorialEnd", "cbErrorForTutorialEnd", null, false, false);
    }
    private void cbSuccessForTutorialEnd(UnityEngine.Object arg)
    {
		GameManager.instance.TutorialEnd = true;
		GUIScreenStageCommon.worldId = GameManager.instance.SelectWorldId;
		GUIScreenStageCommon.areaId = GameManager.instance.SelectAreaId;
		GUIMain.ReqScreen( "UIStageSelect", true );


		Singleton<MonsterManager>.Instance.setMonsterManagerData();
    }
    private void cbErrorForTutorialEnd(UnityEngine.Object arg)
    {
        AccessForTutorialEnd();
    }
}
