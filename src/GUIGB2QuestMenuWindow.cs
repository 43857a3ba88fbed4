/*
 * Fills the in-battle menu with the dungeon and stage names, turn info and what the run has earned
 * so far. Awake caches the labels, ten egg slots and six reward cells, hiding the eggs once. Init
 * branches on the battle type: an endless dungeon shows the current total floor and reward cells
 * for floor milestones, while any other quest shows experience, gold, the clear-turn limit and one
 * egg per monster obtained. Both tutorial modes also grey out and disable the retire button.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
// クエスト戦闘中のメニューウインドウ
public class GUIGB2QuestMenuWindow : MonoBehaviour {
	// 参照用
	private GameBattle2 m_GameBattle;

	// ダンジョン名
	private UILabel m_DungeonNameLabel;
	// フロア名
	private UILabel m_StageLabel;
	// クリアターン
	private UILabel m_ClearTurnLabel;
	// 現在ターン
	private UILabel m_CurrentTurnLabel;

	// リタイアボタン
	private GameObject m_RetireButtonGO;

	// 取得出来る経験値・Goldエリアオブジェクト
	private GameObject m_ExpGoldAreaGO;
	// 取得出来る経験値の数
	private UILabel m_ExpNumTextLabel;
	// 取得出来るGoldの数
	private UILabel m_GoldNumTextLabel;

	// 取得出来るモンスターエリアのオブジェクト
	private GameObject m_GotMonsterAreaGO;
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

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// 初期設定
	void Awake()
	{
		this.m_DungeonNameLabel = transform.FindChild("DungeonName").GetComponent<UILabel>();
		this.m_StageLabel = transform.FindChild("StageName").GetComponent<UILabel>();
		this.m_ClearTurnLabel = transform.FindChild("QuestQuotaArea/ClearTurnLabel").GetComponent<UILabel>();
		this.m_CurrentTurnLabel = transform.FindChild("QuestQuotaArea/CurrentTurnLabel").GetComponent<UILabel>();
		this.m_RetireButtonGO = transform.FindChild("BottomButtonArea/RetireButton").gameObject;

		this.m_ExpGoldAreaGO = transform.FindChild("ExpGoldArea").gameObject;
		this.m_ExpNumTextLabel = this.m_ExpGoldAreaGO.transform.FindChild("ExpNumText").GetComponent<UILabel>();
		this.m_GoldNumTextLabel = this.m_ExpGoldAreaGO.transform.FindChild("GoldNumText").GetComponent<UILabel>();

		this.m_GotMonsterAreaGO = transform.FindChild("GotMonsterArea").gameObject;
		this.m_NoneGetMonsterLabelGO = this.m_GotMonsterAreaGO.transform.FindChild("NoneGetMonsterLabel").gameObject;

		// モンスターの数ではなく卵の数で調整
		for (int i = 0; i < this.m_GotEggArray.Length; i++) {
			// Eggs are hidden only here, not in Init, so an egg shown on an earlier Init stays
			// active on later openings.
			GameObject obj = this.m_GotMonsterAreaGO.transform.FindChild("Egg_"+ (i + 1)).gameObject;
			this.m_GotEggArray[i] = obj;
			obj.SetActive(false);
		}

		this.m_FloorAreaGO = transform.FindChild("FloorArea").gameObject;
		this.m_FloorTextLabel = this.m_FloorAreaGO.transform.FindChild("FloorLabel").GetComponent<UILabel>();
		this.m_FloorRewardAreaGO = transform.FindChild("FloorRewardArea").gameObject;
		for (int i = 0; i < this.m_RewardCellArray.Length; i++) {
			// Reward cells keep their scene state here; Init hides the ones beyond the reward
			// count.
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
	public void Init(GameBattle2 gameBattle, System.Action callback = null)
	{
		// 各情報の参照を取得しておく
		this.m_GameBattle = gameBattle;

		this.m_DungeonNameLabel.text = masterDataManager.Instance.getWorldDungeonMasterData(GameManager.instance.SelectDungeonId).Name;
		this.m_StageLabel.text = this.m_GameBattle.GetStageName();
        this.m_CurrentTurnLabel.text = this.m_GameBattle.TurnCount.ToString();

		// チュートリアル中は許可しない
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 || GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2) {
				// Disables input and tints label and background dark grey so the button also looks
				// inactive.
				this.m_RetireButtonGO.GetComponent<UIButton>().isEnabled = false;
				this.m_RetireButtonGO.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(56, 56, 56, 255);
				this.m_RetireButtonGO.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(56, 56, 56, 255);
		}

		if (this.m_GameBattle.IsEndlessDungeon) {
			this.m_ExpGoldAreaGO.SetActive(false);
			this.m_GotMonsterAreaGO.SetActive(false);
			// Shows StageNo + 1 converted to the dungeon-wide floor number, so StageNo counts from
			// 0; there is no clear-turn limit in this mode.
			this.m_FloorTextLabel.text = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, this.m_GameBattle.StageNo + 1) + "階";
			this.m_ClearTurnLabel.text = "なし";

			EndlessDungeonReward[] rewards = masterDataManager.Instance.worldQuestData.endlessDungeonRewards;
			// Cells map one-to-one to the first six rewards: with four rewards, cells 5 and 6 are
			// hidden, and any reward past the sixth is not shown.
			for (int i=0; i < this.m_RewardCellArray.Length; i++) {
				GameObject rewardCellObj = this.m_RewardCellArray[i];
				if (rewards.Length > i) {
					UILabel rewardLabel = rewardCellObj.transform.FindChild("RewardText").GetComponent<UILabel>();
					UITexture rewardGetTexture = rewardCellObj.transform.FindChild("RewardGetTexture").GetComponent<UITexture>();
					UITexture rewardItemTexture = rewardCellObj.transform.FindChild("RewardItemTexture").GetComponent<UITexture>();
					int floorNum = masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, rewards[i].NeedFloorNum);
					rewardLabel.text = floorNum + "階";

					// The earned mark shows when the current stage has reached the reward's floor
					// or the stored endless maximum is at or above its converted floor number;
					// otherwise it is hidden.
					if (this.m_GameBattle.StageNo >= rewards[i].NeedFloorNum || masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor >= floorNum) {
						rewardGetTexture.gameObject.SetActive(true);

						// Only the star piece category gets an item texture; other categories keep
						// whatever texture the cell already has.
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
			this.m_ExpGoldAreaGO.SetActive(true);
			// 経験値とGoldの表示
			this.m_ExpNumTextLabel.text = this.m_GameBattle.GetExpNum.ToString();
			this.m_GoldNumTextLabel.text = this.m_GameBattle.GetCoinNum.ToString();

			// Clear_Borderの値を取得
			var clearTurns = masterDataManager.Instance.battleData.battleInfo.ClearBorderTurn;
			// A limit of 0 or less is shown as なし instead of a turn count.
			this.m_ClearTurnLabel.text = (clearTurns > 0) ? (clearTurns + "ターン以内にクリア") : "なし";

			// 現在のクエスト画面に送られているモンスターIDが0なのでそちらのチェックは行わない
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
					else {
						monsterObj.SetActive(true);
					}
					monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(this.m_GameBattle.GetMonsterIdArray[i]);
					// The image is chosen by appending the monster's attribute after quest_r_egg_0
					// under Resources; if nothing matches, the cast yields null and the slot shows
					// no texture.
					Texture2D eggTexture = Resources.Load("Images/EggAttributeImages/quest_r_egg_0" + monsterData.Attribute + "_Dither") as Texture2D;
					monsterObj.GetComponent<UITexture>().mainTexture = eggTexture;
				}
			}
		}

		// コールバック
		if (callback != null) callback();
	}
}
