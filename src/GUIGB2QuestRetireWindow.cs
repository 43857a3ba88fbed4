/*
 * Fills the retire confirmation window with what the player would leave with at the current point
 * of the quest. Awake caches the labels, ten egg slots, six reward cells and the button-area
 * captions, hiding the eggs once. Init splits on the battle type. An endless dungeon shows the
 * total floor reached, surviving party members out of three and the floor reward cells, and hides
 * the battle progress and first-button captions. Any other quest shows experience, gold, battle
 * progress and one egg per obtained monster, and keeps only the first-button caption that matches
 * solo or multiplayer.
 */
using System;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
// クエスト戦闘中のリタイアウインドウ
public class GUIGB2QuestRetireWindow : MonoBehaviour
{
	// 参照用
	private GameBattle2 m_GameBattle;

	// ダンジョン名
	private UILabel m_DungeonNameLabel;
	// フロア名
	private UILabel m_StageLabel;
	/// <summary>
	/// Alternative first-button captions: Init keeps Normal for solo play, Multi for multiplayer,
	/// and hides both in an endless dungeon.
	/// </summary>
	private GameObject m_Label1NormalGO;
	private GameObject m_Label1MultiGO;
	/// <summary>
	/// Third caption, moved up in endless mode to fill the space the first captions leave.
	/// </summary>
	private GameObject m_Label3GO;

	// 取得出来るモンスターエリアのオブジェクト
	private GameObject m_GotMonsterAreaGO;
	
	private GameObject m_BattleLabelGO;

	// 取得出来る経験値・Goldエリアオブジェクト
	private GameObject m_ExpGoldAreaGO;
	// 取得出来る経験値の数
	private UILabel m_ExpNumTextLabel;
	// 取得出来るGoldの数
	private UILabel m_GoldNumTextLabel;

	// モンスター未取得ラベル
	private GameObject m_NoneGetMonsterLabelGO;
	// 卵格納配列
	private GameObject[] m_GotEggArray = new GameObject[10];

	// フロア報酬エリア
	private GameObject m_FloorRewardAreaGO;
	// フロアエリア
	private GameObject m_FloorAreaGO;
	// フロアテキスト
	private UILabel m_FloorTextLabel;
	// フロア報酬格納配列
	private GameObject[] m_RewardCellArray = new GameObject[6];
	
	// パーティエリアオブジェクト
	private GameObject m_PartyLabelGO;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 初期設定
	void Awake()
	{
		this.m_DungeonNameLabel = transform.FindChild("DungeonName").GetComponent<UILabel>();
		this.m_StageLabel = transform.FindChild("StageName").GetComponent<UILabel>();

		var buttonGO = transform.FindChild("ButtonArea").gameObject;
		this.m_Label1NormalGO = buttonGO.transform.FindChild("Label1Normal").gameObject;
		this.m_Label1MultiGO = buttonGO.transform.FindChild("Label1Multi").gameObject;
		this.m_Label3GO = buttonGO.transform.FindChild("Label3").gameObject;
		this.m_BattleLabelGO = transform.FindChild("BattleLabel").gameObject;

		this.m_ExpGoldAreaGO = transform.FindChild("ExpGoldArea").gameObject;
		this.m_ExpNumTextLabel = this.m_ExpGoldAreaGO.transform.FindChild("ExpNumText").GetComponent<UILabel>();
		this.m_GoldNumTextLabel = this.m_ExpGoldAreaGO.transform.FindChild("GoldNumText").GetComponent<UILabel>();

		this.m_GotMonsterAreaGO = transform.FindChild("GotMonsterArea").gameObject;
		this.m_NoneGetMonsterLabelGO = this.m_GotMonsterAreaGO.transform.FindChild("NoneGetMonsterLabel").gameObject;

		// モンスターの数ではなく卵の数で調整
		for (int i = 0; i < this.m_GotEggArray.Length; i++) {
			GameObject obj = this.m_GotMonsterAreaGO.transform.FindChild("Egg_"+ (i + 1)).gameObject;
			this.m_GotEggArray[i] = obj;
			// Hidden only here, so eggs shown by an earlier Init stay active on later openings.
			obj.SetActive(false);
		}

		this.m_FloorAreaGO = transform.FindChild("FloorArea").gameObject;
		this.m_FloorTextLabel = this.m_FloorAreaGO.transform.FindChild("FloorLabel").GetComponent<UILabel>();
		this.m_PartyLabelGO = transform.FindChild("PartyLabel").gameObject;
		this.m_FloorRewardAreaGO = transform.FindChild("FloorRewardArea").gameObject;
		for (int i = 0; i < this.m_RewardCellArray.Length; i++) {
			this.m_RewardCellArray[i] = this.m_FloorRewardAreaGO.transform.FindChild("Reward_"+ (i + 1)).gameObject;
			
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 処理開始時の初期化処理
	void Start()
	{
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 更新
	void Update()
	{
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// GUI初期化処理
	public void Init(GameBattle2 gameBattle, Action callback = null)
	{
		// 各情報の参照を取得しておく
		this.m_GameBattle = gameBattle;

		this.m_DungeonNameLabel.text = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId).Name;
		this.m_StageLabel.text = this.m_GameBattle.GetStageName();

		if (this.m_GameBattle.IsEndlessDungeon) {
			this.m_ExpGoldAreaGO.SetActive(false);
			this.m_GotMonsterAreaGO.SetActive(false);
			this.m_BattleLabelGO.SetActive(false);
			this.m_Label1NormalGO.SetActive(false);
			this.m_Label1MultiGO.SetActive(false);
			// With both first-button captions hidden, Label3 is placed at local y 24 within the
			// button area.
			Util.SetLocalY(m_Label3GO.transform, 24f);

			// StageNo counts from 0, so StageNo + 1 is converted to the dungeon-wide floor number.
			this.m_FloorTextLabel.text = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, this.m_GameBattle.StageNo + 1) + "階";

			int partyCount = 0;
			// Counts members with hp above 0, so knocked-out members drop out; hp values 120, 0
			// and 45 give 2/3. The 3 is fixed text, not read from the data.
			foreach (GameBattle2.PLAYER_DATA playerData in this.m_GameBattle.PlayerDataByEndlessDungeon) {
				if (playerData.hp > 0) partyCount++;
			}

			this.m_PartyLabelGO.GetComponent<UILabel>().text = "パーティ　" + partyCount + "/3";

			EndlessDungeonReward[] rewards = masterDataManager.Instance.worldQuestData.endlessDungeonRewards;
			for (int i=0; i < this.m_RewardCellArray.Length; i++) {
				GameObject rewardCellObj = this.m_RewardCellArray[i];
				// Cells match rewards one-to-one; with four rewards, cells 5 and 6 are hidden, and
				// rewards past the sixth are not shown.
				if (rewards.Length > i) {
					UILabel rewardLabel = rewardCellObj.transform.FindChild("RewardText").GetComponent<UILabel>();
					UITexture rewardGetTexture = rewardCellObj.transform.FindChild("RewardGetTexture").GetComponent<UITexture>();
					UITexture rewardItemTexture = rewardCellObj.transform.FindChild("RewardItemTexture").GetComponent<UITexture>();
					int floorNum = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, rewards[i].NeedFloorNum);
					rewardLabel.text = floorNum + "階";

					// The earned mark shows when the current stage has reached the reward's floor
					// or the stored endless maximum is at or above its converted floor number.
					if (this.m_GameBattle.StageNo >= rewards[i].NeedFloorNum || masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor >= floorNum) {
						rewardGetTexture.gameObject.SetActive(true);

						// Only star pieces get an item texture; other categories keep the cell's
						// current texture.
						switch (rewards[i].Asset.AssetCategoryId) {
							case AssetData.CATEGORY.STAR_PIECE:
								rewardItemTexture.mainTexture = Resources.Load("Images/EndlessDungeonRewardImages/StarPiece") as Texture2D;
								break;
						}
					}
					else {
						rewardGetTexture.gameObject.SetActive(false);
					}
				}
				else {
					rewardCellObj.SetActive(false);
				}
			}
		}
		else {
			this.m_FloorRewardAreaGO.SetActive(false);
			this.m_FloorAreaGO.SetActive(false);
			// The party count applies only to endless dungeons.
			this.m_PartyLabelGO.SetActive(false);
			this.m_ExpGoldAreaGO.SetActive(true);
			// 経験値とGoldの表示
			this.m_ExpNumTextLabel.text = this.m_GameBattle.GetExpNum.ToString();
			this.m_GoldNumTextLabel.text = this.m_GameBattle.GetCoinNum.ToString();

			// Floor数の値を取得
			var floorNumber = (this.m_GameBattle.FloorMax < (this.m_GameBattle.StageNo + 1)) ? this.m_GameBattle.FloorMax : (this.m_GameBattle.StageNo + 1);
			this.m_BattleLabelGO.GetComponent<UILabel>().text = "BATTLE  " + floorNumber + "/" + this.m_GameBattle.FloorMax;

			// 現在のクエスト画面に送られているモンスターIDが0なので、格納していなくても常に読み込む
			if (this.m_GameBattle.GetMonsterNum <= 0) {
				// モンスターをゲットしていなければ、「卵をゲットしていません」表示
				this.m_NoneGetMonsterLabelGO.SetActive(true);
			}
			else {
				this.m_NoneGetMonsterLabelGO.SetActive(false);
				// ドロップしたModelIDからAttributeとNameとbattleData.battleInfoを取得
				for (int i = 0; i < this.m_GameBattle.GetMonsterNum; i++) {
					var monsterObj = m_GotEggArray[i];
					// 既に卵がActiveになっていたらスキップ
					if (monsterObj.activeSelf) {
						continue;
					}
					monsterObj.SetActive(true);
					monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(this.m_GameBattle.GetMonsterIdArray[i]);
					// The attribute is appended after quest_r_egg_0 to pick the image; a missing
					// file yields null and an empty slot.
					Texture2D eggTexture = Resources.Load("Images/EggAttributeImages/quest_r_egg_0" + monsterData.Attribute + "_Dither") as Texture2D;
					monsterObj.GetComponent<UITexture>().mainTexture = eggTexture;
				}
			}

			// Hides the caption that doesn't match the play mode, leaving Label1Multi for
			// multiplayer and Label1Normal otherwise.
			if (this.m_GameBattle.IsMultiPlay) {
				this.m_Label1NormalGO.SetActive(false);
			}
			else {
				this.m_Label1MultiGO.SetActive(false);
				
			}
		}

		// コールバック
		if (callback != null) callback();
	}
}
