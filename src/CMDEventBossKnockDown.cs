/*
 * Shows the result dialog after an event boss is defeated. Show fills the defeat count, the count
 * still needed and the next reward from the world quest data, starts the completion animation and
 * moves to ANIME_WAIT. Update polls that animation, and when it ends it either starts the
 * ShowGetReward coroutine or goes straight to END. The coroutine fills and pops in the second
 * reward panel, plays a stamp animation and sound, then sets END. END grows the Next button once.
 * The seq field is the only state that Update and the coroutine share.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CMDEventBossKnockDown : CommonDialog
{
	//状態
	private enum SEQ
	{
		/// <summary>
		/// Idle until Show moves the dialog to ANIME_WAIT.
		/// </summary>
		NONE,

		ANIME_WAIT,
		/// <summary>
		/// Idle state, used both while the coroutine runs and after the Next button has appeared.
		/// </summary>
		BUTTON_WAIT,
		MONSTER_GET,

		END
	}

	[SerializeField]
	private GameObject ParentBase;	//親

	[SerializeField]
	private GameObject BtnNext;		//次へボタン

	[SerializeField]
	private GameStringsFont TextKnock;			//討伐数
	[SerializeField]
	private GameStringsFont TextNextKnock;	//残り

	[SerializeField]
	private GameStringsFont TextRewardItem;	//出現報酬
	[SerializeField]
	private GameStringsFont TextRewardNum;	
	[SerializeField]
	private GameStringsFont TextRewardTitle;

	[SerializeField]
	private GameObject IconRewardGold;
	[SerializeField]
	private GameObject IconRewardStarPiece;
	[SerializeField]
	private GameObject IconRewardMonster;


	[SerializeField]
	private SsSprite SSAnimToubatukanryou;

	[SerializeField]
	private GameObject ParentReward;	//討伐報酬


	[SerializeField]
	private GameStringsFont TextRewardItem2;	//報酬
	[SerializeField]
	private GameStringsFont TextRewardNum2;
	[SerializeField]
	private GameStringsFont TextRewardTitle2;
	[SerializeField]
	private GameStringsFont TextRewardGet;

	[SerializeField]
	private GameObject IconRewardGold2;
	[SerializeField]
	private GameObject IconRewardStarPiece2;
	[SerializeField]
	private GameObject IconRewardMonster2;


	[SerializeField]
	private SsSprite SSAnimStump;

	/// <summary>
	/// Update reads this every frame to decide what to do. Show and ShowGetReward are the only
	/// places outside Update that change it.
	/// </summary>
	private SEQ seq = SEQ.NONE;




	///----------------------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// Both are hidden at start so they appear only when Show and the coroutine turn them on.
		SSAnimToubatukanryou.gameObject.SetActive(false);

		ParentReward.SetActive(false);

		base.Awake();
	}

	
	/// <summary>
	/// 更新
	/// </summary>
	protected override void Update()
	{
		base.Update();

		switch (seq)
		{
		case SEQ.NONE:
			break;
		case SEQ.ANIME_WAIT:
			// Polled each frame until the completion animation ends.
			if (SSAnimToubatukanryou.IsAnimationFinished() == true)
			{
				// Only the count of defeat rewards is checked here, and ShowGetReward shows only
				// element 0.
				if (masterDataManager.Instance.worldQuestData.eventBossSubdueRewards.Length > 0)	//報酬あり
				{
					StartCoroutine(ShowGetReward());
					// Leaving ANIME_WAIT at once keeps this branch from starting the coroutine
					// again on the next frame. The coroutine sets END itself when it finishes.
					seq = SEQ.BUTTON_WAIT;		//操作不可
				}
				else
				{
					seq = SEQ.END;
				}
			}
			break;
		case SEQ.BUTTON_WAIT:
			break;
		case SEQ.MONSTER_GET:	//モンスターを獲得
			break;
		// END lasts one frame. It starts the scale tween and then parks in BUTTON_WAIT, so the
		// tween is not restarted every frame.
		case SEQ.END:		//終了演出

			//最後にできる
			iTween.ScaleTo(BtnNext, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.4f, "easetype", iTween.EaseType.spring));
			seq = SEQ.BUTTON_WAIT;

			break;
		}
	}

	///----------------------------------------------------------------------------
	/// <summary>
	///  表示
	/// </summary>
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		WorldQuestData wqd = masterDataManager.Instance.worldQuestData;

		TextKnock.text = wqd.eventBossSubdueNumber.ToString();
		TextNextKnock.text = wqd.eventBossSubdueNumberForGetNextReward.ToString();

		// The two counts are added before the text is appended, so the title shows the total
		// needed for the next reward. For example, 7 defeated and 3 remaining gives 10.
		TextRewardTitle.text = wqd.eventBossSubdueNumber + wqd.eventBossSubdueNumberForGetNextReward + "体討伐報酬";

		// Everything is cleared first, so at most the one icon that matches the category shows. An
		// unlisted category leaves all icons hidden and both texts empty.
		IconRewardGold.SetActive(false);
		IconRewardStarPiece.SetActive(false);
		IconRewardMonster.SetActive(false);

		TextRewardItem.text = string.Empty;
		TextRewardNum.text = string.Empty;


		if (wqd.eventBossSubdueNextRewards.Length > 0)
		{
			// Only the first upcoming reward is displayed.
			AssetData ad = wqd.eventBossSubdueNextRewards[0];

			//カテゴリ
			switch ( ad.AssetCategoryId )
			{
			case AssetData.CATEGORY.MONSTER:		//モンスター
				IconRewardMonster.SetActive(true);
				
				// For monster rewards, AssetValue is passed as the monster id for the icon
				// texture.
				MonsterManager.SetMonsterIconTexture(IconRewardMonster.renderer.material, ad.AssetValue);

				TextRewardItem.text = ad.AssetName;
				TextRewardNum.text = "x" + ad.AssetNum;

				break;
				
			case AssetData.CATEGORY.STAR_PIECE:		//スターピース
				IconRewardStarPiece.SetActive(true);

				TextRewardItem.text = "スターピース";
				TextRewardNum.text = ad.AssetNum + "個";

				break;
				
			case AssetData.CATEGORY.GAME_MONEY:		//ゴールド
				IconRewardGold.SetActive(true);
			
				TextRewardItem.text = "ゴールド";
				TextRewardNum.text = ad.AssetNum + "G";

				break;
			}
		}


		SSAnimToubatukanryou.gameObject.SetActive(true);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EVENT_DUNGEON_4, false, false, 3);

		// The button starts at zero scale and stays invisible until the END state grows it to full
		// size.
		BtnNext.transform.localScale = Vector3.zero;

		// Hands control to Update, which waits for the animation started above.
		seq = SEQ.ANIME_WAIT;

	}
	
	
	///----------------------------------------------------------------------------
	/// <summary>
	/// 討伐報酬＋モンスター獲得処理
	/// </summary>
	IEnumerator ShowGetReward()
	{
		//詳細データ
		WorldQuestData wqd = masterDataManager.Instance.worldQuestData;

		// The title is built from the current defeat count.
		TextRewardTitle2.text = "マスティマを" + wqd.eventBossSubdueNumber.ToString() + "体討伐しよう";

		IconRewardGold2.SetActive(false);
		IconRewardStarPiece2.SetActive(false);
		IconRewardMonster2.SetActive(false);

		TextRewardItem2.text = string.Empty;
		TextRewardNum2.text = string.Empty;


		if (wqd.eventBossSubdueRewards.Length > 0)
		{
			// Only the first reward is shown, the same as in Show.
			AssetData ad = wqd.eventBossSubdueRewards[0];
			
			//カテゴリ
			switch ( ad.AssetCategoryId )
			{
			case AssetData.CATEGORY.MONSTER:		//モンスター
				IconRewardMonster2.SetActive(true);
				
				MonsterManager.SetMonsterIconTexture(IconRewardMonster2.renderer.material, ad.AssetValue);

				TextRewardItem2.text = ad.AssetName;
				TextRewardNum2.text = "x" + ad.AssetNum;

				TextRewardGet.text = ad.AssetName + "をx" + ad.AssetNum + "獲得しました。\nプレゼントBOXへ送られました。";

				break;
				
			case AssetData.CATEGORY.STAR_PIECE:		//スターピース
				IconRewardStarPiece2.SetActive(true);

				TextRewardItem2.text = "スターピース";
				TextRewardNum2.text = ad.AssetNum + "個";

				TextRewardGet.text = "スターピースを" + ad.AssetNum + "個獲得しました。\nプレゼントBOXへ送られました。";

				break;
				
			case AssetData.CATEGORY.GAME_MONEY:		//ゴールド
				IconRewardGold2.SetActive(true);
			
				TextRewardItem2.text = "ゴールド";
				TextRewardNum2.text = ad.AssetNum + "G";

				TextRewardGet.text = "ゴールド" + ad.AssetNum + "G獲得しました。\nプレゼントBOXへ送られました。";

				break;

			// An unlisted category skips the panel, stamp and sound and goes straight to END.
			default:
				seq = SEQ.END;
				yield break;
			}
		}

		// The timing runs like this: wait 1 s, pop the panel in over 0.4 s with a spring, wait 0.8
		// s, then show the stamp.
		yield return new WaitForSeconds(1.0f);

		ParentReward.SetActive(true);
		// Scale is reset to zero so the tween grows the panel from nothing.
		ParentReward.transform.localScale = Vector3.zero;
		iTween.ScaleTo(ParentReward, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.4f, "easetype", iTween.EaseType.spring));

		yield return new WaitForSeconds(0.8f);

		// This is the last visible step before END lets the Next button appear.
		SSAnimStump.gameObject.SetActive(true);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM, false, false, 3);

		//終了待ち
		seq = SEQ.END;
	}


}
