/*
 * Fills a world selection plate's number text, name text, name colours and six status marks from
 * masterDataManager data, chosen by the numeric world ID in the parameter string. SetSendParam
 * does all of this in one pass when the function name is "selectWorld". It also stores the target,
 * message and parameter that selectNamePlate later sends. For worlds 2, 3, 6 and 8,
 * UpdateGuerrillaData scans the guerrilla dungeon list. CheckGuerrillaData then caches the
 * matching entry in _guerrillaData and shows the emergency mark from its open and close times.
 */
using System;
using UnityEngine;

public class WorldSelectTargetNamePlate : MonoBehaviour {

	private const float GuerrillaTimeUpdateTiming = 1.0f;

	[SerializeField]
	private GameObject	NewMark;
	[SerializeField]
	private GameObject	EventMark;
	[SerializeField]
	private GameObject	InfoMark;
	[SerializeField]
	private GameObject	RankingMark;
	[SerializeField]
	private GameObject	AdventMark;
	[SerializeField]
	private GameObject	EmergencyMark;

	// Stage
	[SerializeField]
	private exSpriteFont TextWorldNum;
	[SerializeField]
	private exSpriteFont TextWorldName;

	[SerializeField]
	private string cameraName;
	private ObjSendMessage			objSendMessage;
	private GameObject				targetGameObject;
	private string					functionName;
	private string					sendParam;
	private BoxCollider				col;
	private exSprite				sp;
	private ObjSendMessage			emObjSendMessage;
	private GameObject				cameraObject;
	private	int						worldId_e; 
	private	bool					isSendParam;
	private bool					isSetCoroutine;
	/// <summary>
	/// Guerrilla entry matched for this plate's world. While it is non-null, UpdateGuerrillaData
	/// rechecks only this entry instead of scanning the list.
	/// </summary>
	private	GuerrillaDungeonInfo	_guerrillaData;

	void Awake() {
	}

	void Start () {
		objSendMessage = GetComponent<ObjSendMessage>();
		col = GetComponent<BoxCollider>();
		sp = GetComponent<exSprite>();

		// cameraName must name an existing object, because GameObject.Find returns null otherwise
		// and the next line throws. The plate and its emergency mark both get this camera.
		cameraObject = GameObject.Find(cameraName);
		objSendMessage.camera = cameraObject.camera;

		emObjSendMessage = EmergencyMark.GetComponent<ObjSendMessage>();
		emObjSendMessage.camera = cameraObject.camera;

		isSendParam = false;
		isSetCoroutine = false;

		_guerrillaData = null;
	}
	
	public void SetSendParam(GameObject InTargetGameObject, string InFunctionName, string InSendParam, Color[] InStageNameTopColor, Color[] InStageNameBotColor)
	{
		targetGameObject	= InTargetGameObject;
		functionName		= InFunctionName;
		sendParam			= InSendParam;

		// Any other function name only stores the three values and leaves texts and marks
		// unchanged.
		if (InFunctionName == "selectWorld")
		{
			// sendParam must be a decimal integer, or int.Parse throws FormatException.
			// worldMasterIndex is zero-based, so ID 3 reads worldMasterDataList[2].
			int ID = int.Parse(sendParam);
			int worldMasterIndex = ID - 1;

			// IDs 1, 4, 5 and 7 show no world number, and 5 shows the challenge label instead. Any
			// other ID shows the label plus the index that getWorldIndexFromWorldId returns for
			// it.
			switch(ID)
			{
				// 通常クエスト
				case 1 :
				case 4 :
				case 5 :
				case 7 :
				if(ID == 5)
				{
					// チャレンジクエスト
					TextWorldNum.text = "チャレンジクエスト  ";
				}
				else
				{
					TextWorldNum.text = string.Empty;
				}
				break;
				
				default :
				{
					TextWorldNum.text = "ワールド" + masterDataManager.Instance.getWorldIndexFromWorldId(ID);
				}
				break;
			}

			if(ID == 1)
			{
				WorldStageMasterData.STAGE_TYPE stageType = WorldStageMasterData.STAGE_TYPE.NONE;

				// Maps the daily dungeon type to its stage type. NONE leaves stageType at NONE and
				// blanks the name.
				switch (masterDataManager.Instance.worldQuestData.dailyDungeonType)
				{
					case WorldQuestData.DAILY_DUNGEON_TYPE.NONE				: TextWorldName.text = string.Empty; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.MONDAY			: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_MONDAY; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.TUESDAY			: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_TUESDAY; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.WEDNESDAY		: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_WEDNESDAY; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.THURSDAY			: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_THURSDAY; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.FRIDAY			: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_FRIDAY; break;
					case WorldQuestData.DAILY_DUNGEON_TYPE.SATURDAY_SUNDAY	: stageType = WorldStageMasterData.STAGE_TYPE.DAILY_SATURDAY_SUNDAY; break;
				}

				// The first stage whose Type equals stageType supplies the name. With no match,
				// the text keeps its previous value.
				foreach (WorldStageMasterData data in masterDataManager.Instance.worldStageMasterDataList)
				{
					if (data.Type == (int)stageType)
					{
						TextWorldName.text = data.Name;
						break;
					}
				}
				
				// Both colour arrays are indexed by the daily type's integer value, so each needs
				// more entries than the largest such value.
				TextWorldName.topColor = InStageNameTopColor[(int)masterDataManager.Instance.worldQuestData.dailyDungeonType];
				TextWorldName.botColor = InStageNameBotColor[(int)masterDataManager.Instance.worldQuestData.dailyDungeonType];
			}
			else if(ID == 4)
			{
				// Requires worldMasterDataList to hold at least four entries. The name uses colour
				// entry 0 while the event dungeon is released, and white otherwise.
				TextWorldName.text = masterDataManager.Instance.worldMasterDataList[worldMasterIndex].Name;
					
				if (masterDataManager.Instance.worldQuestData.IsEventDungeonReleased())
				{
					TextWorldName.topColor = InStageNameTopColor[0];
					TextWorldName.botColor = InStageNameBotColor[0];
				}
				else
				{
					TextWorldName.topColor = Color.white;
					TextWorldName.botColor = Color.white;
				}
			}
			else
			{
				// IDs past the list fall back to a placeholder. With 8 entries, ID 9 gives index
				// 8, which is not below the count of 8, so the placeholder is used.
				if(masterDataManager.Instance.worldMasterDataList.Count > worldMasterIndex)
				{
					TextWorldName.text = masterDataManager.Instance.worldMasterDataList[worldMasterIndex].Name;
				}
				else
				{
					TextWorldName.text = "World Name";
				}
					
				TextWorldName.topColor = InStageNameTopColor[0];
				TextWorldName.botColor = InStageNameBotColor[0];
			}

			// All marks are hidden first, so each branch below only turns on the ones that apply.
			NewMark.SetActive(false);
			EventMark.SetActive(false);
			InfoMark.SetActive(false);
			RankingMark.SetActive(false);
			AdventMark.SetActive(false);
			EmergencyMark.SetActive(false);
						
			//------------------------------
			if(ID == 1)
			{
				// サモンクエストの場合				
				if (masterDataManager.Instance.worldQuestData.summonMonsterId > 0
					&& masterDataManager.Instance.worldQuestData.summonCloseRemainingTime > 0
					&& masterDataManager.Instance.worldQuestData.summonCloseRemainingTime - (int)(Time.time - masterDataManager.Instance.worldQuestData.summonRemainingTimeGetTime) > 0)
				{
					// Shown only when a summon monster is set and its close time is still ahead.
					// For example, 300 seconds remaining, fetched at Time.time 100 and checked at
					// 350, gives 300 - 250 = 50, so the mark shows.
					AdventMark.SetActive(true);
				}
				//------------------------------
			}
			else if(ID == 4)
			{
				// イベントクエストの場合
				if (masterDataManager.Instance.worldQuestData.IsEventDungeonReleased())
				{
					EventMark.SetActive(true);
				}
			}
			else if(ID == 5)
			{
				// チャレンジクエスト
				if(masterDataManager.Instance.userEtcData.GetFriendHistoryNumForEndlessDungeon() > 0)
				{
					InfoMark.SetActive(true);
				}
			}
			else if(ID == 7)
			{
				// コロッセオ
				TextWorldName.gameObject.SetActive(false);
				// Name and ranking mark stay hidden when the league is CLOSE or the colosseum is
				// not released. OPEN and PREPARATION reveal the name, and OPEN_RANKING also shows
				// the ranking mark.
				RankingMark.SetActive(false);
				
				if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.CLOSE)
				{
					// 閉鎖状態
					// 処理無
				}
				else
				{
					if(masterDataManager.Instance.IsBattleColosseumReleased == true)
					{
						if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN)
						{
							// 開催中
							TextWorldName.gameObject.SetActive(true);
						}
						else if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.PREPARATION)
						{
							// 準備中
							TextWorldName.gameObject.SetActive(true);
						}
						else if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.CLOSE)
						{
							// 閉鎖状態の場合処理をしない
						}
						else if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING)
						{
							// ランキング表示
							TextWorldName.gameObject.SetActive(true);
							RankingMark.SetActive(true);
						}
					}
				}
			}
			
			//------------------------------
			
			// NEWマーク
			foreach(UserWorldData world in masterDataManager.Instance.worldQuestData.userWorldDataList)
			{
				// Any user world entry with this ID flagged as new turns the mark on. Further
				// matches just set it again.
				if(world.WorldId == ID)
				{
					if(world.IsNew == true)
					{
						NewMark.SetActive(true);
					}
				}
			}

			//------------------------------
			if(ID == 2 || ID == 3 || ID == 6 || ID == 8)
			{
				// ゲリラクエストの場合
				worldId_e	= ID;
				// Records the ID and runs the guerrilla check once while the plate is filled in.
				UpdateGuerrillaData(worldId_e);
			}
			//------------------------------
		}
	}
	
	/**
	 * 画面ボタンが押された瞬間のイベント
	 */
	private void	selectNamePlate()
	{
		// Sends the stored parameter string, not the parsed ID, through Unity SendMessage.
		// SetSendParam must have set the target first.
		targetGameObject.SendMessage(functionName, sendParam);
	}

	/// <summary>
	/// With nothing cached, this walks guerrillaDungeonInfo in order, skipping null entries, and
	/// stops at the first entry that CheckGuerrillaData caches. A null or empty array changes
	/// nothing.
	/// </summary>
	private void UpdateGuerrillaData(int world_id)
	{
		if(_guerrillaData == null)
		{
			// ゲリラーデータを持っていない場合他のやつを見る
			if ((masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo != null) &&
				(masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo.Length > 0))
			{
				for(int i = 0; i < masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo.Length; i++)
				{
					if(masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo[i] != null)
					{
						CheckGuerrillaData(masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo[i], world_id);
						if(_guerrillaData != null)
						{
							break;
						}
					}
				}
			}
		}
		else
		{
			// ゲリラーデータを持っている場合見だけを見る
			CheckGuerrillaData(_guerrillaData, world_id);
		}
	}

	/// <summary>
	/// Acts only on an entry for this world with nonzero HasArrive and with clears left; LimitCount
	/// 0 means unlimited, so limit 3 with 3 clears is skipped. Both times count down from GetTime.
	/// For example, OpenRemainingTime 60, CloseRemainingTime 600, GetTime 100 and Time.time 200
	/// give -40 and 500, so the mark shows and the entry is cached. An entry not yet open is cached
	/// with the mark hidden, and one past both times clears the cache.
	/// </summary>
	private void CheckGuerrillaData(GuerrillaDungeonInfo gDI, int world_id)
	{
		int	diffTime_o	= 0;
		int diffTime_c	= 0;
		if ((gDI != null) && (gDI.WorldId == world_id))
		{
			// Hiding the mark first means an entry that fails the checks below leaves it off.
			EmergencyMark.SetActive(false);
			//当該世界の情報かつ、Gボタンを表示して良い情報の場合のみ処理を行う
			if (gDI.HasArrive != 0)
			{
				//ゲリラダンジョンのクリア数を確認し、挑戦可能回数を超えていないか確認
				int limitCount = gDI.LimitCount;
				int clearCount = gDI.ClearCount;
				
				//クリア可能回数が０もしくは未クリアの場合のみ
				if ( limitCount == 0 || ( limitCount > 0 && clearCount < limitCount ))
				{
					diffTime_o = gDI.OpenRemainingTime  - (int)(Time.time - gDI.GetTime);
					diffTime_c = gDI.CloseRemainingTime  - (int)(Time.time - gDI.GetTime);
					if ((diffTime_o <= 0) && (diffTime_c > 0))
					{
						EmergencyMark.SetActive(true);
						if(_guerrillaData == null)
						{
							_guerrillaData = gDI;
						}
					}
					else if (diffTime_o > 0)
					{
						if(_guerrillaData == null)
						{
							_guerrillaData = gDI;
						}
					}
					else if (diffTime_o <= 0 && diffTime_c <= 0)
					{
						_guerrillaData = null;
					}
				}
			}
		}
	}
}
