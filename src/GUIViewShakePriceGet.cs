/*
 * Shows the result of a shake reward: the prize monster's icon, the quest name, the star-piece
 * count with a matching message, and a rarity sprite. ShowGUI fills these parts from
 * masterDataManager's shake data and the assigned reward item, plays a sound and opens the dialog.
 * Meanwhile Update runs a small timer-driven state machine that stamps a mark about one second in
 * and plays a second sound 0.1 seconds later. Closing is two steps: PushCloseButton starts hiding,
 * and FinishHide closes the view.
 */
using UnityEngine;

public class GUIViewShakePriceGet : GUICommonMultiViewAppend
{
	public static GUIViewShakePriceGet instance;

	// パーツ
	public SsSprite stump;

	public GameObject monstericon;
	public GameObject staricone;
	public exSprite spRarity;

	public GameStringsFont txtMission;
	public GameObject txtNone;
	public GameStringsFont txtNum;
	public GameStringsFont txtMessage;

	public ShakeMonsterRewardListItem shakeMonsterRewardListItem;

	/// <summary>
	/// Indexed by MonsterRare - 1, so rarity 1 picks the first of these seven names and rarity 3
	/// the third.
	/// </summary>
	private string[] rarityTexName = new string[] {
		"MonsterShake02_rare_N",
		"MonsterShake02_rare_NN",
		"MonsterShake02_rare_R",
		"MonsterShake02_rare_RR",
		"MonsterShake02_rare_SR",
		"MonsterShake02_rare_SSR",
		"MonsterShake02_rare_LR"
	};

	enum Status
	{
		NONE,
		STUMP,		// 印が押される
		STUMPED,	// 印が押された
		EMD			// おわり
	}

	private Status state;

	float timer = 1.0f;	// 次の行動に移るまでの時間

	void Awake()
	{
		instance = this;
		base.Awake();

		// Starts at zero scale, so nothing renders until something rescales the view.
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

		stump.gameObject.SetActive(false);

		// The stamp sequence begins as soon as Update runs, counting down from the initial 1.0
		// second.
		state = Status.STUMP;
	}
		
	public override void ShowGUI()
	{
		base.ShowGUI();

		SetParts();

		// プレゼントボックスからスコアを受け取る際に鳴らすサウンドと同じ音声を追加
		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_STAR3, false, false, 3);
	
		ShowDialog();
	}

	private void PushStump()
	{
		stump.gameObject.SetActive(true);

		stump.Play();
	}

	void Update()
	{
		base.Update();

		// The countdown runs on every frame, so state changes happen only when it reaches zero.
		timer -= Time.deltaTime;
		if(timer <= 0.0f)
		{
			//止まらないように時間調整
			timer = 0.0f;
			switch(state)
			{
				case Status.NONE:
					break;

				// Example: about 1.0 s after start the stamp shows and plays, then a 0.1 s wait is
				// set before the sound.
				case Status.STUMP:
					PushStump();
					timer = 0.1f;
					state = Status.STUMPED;
					break;

				// The timer is not reset here, so EMD is reached on the very next expiry and then
				// does nothing each frame.
				case Status.STUMPED:
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM, false, false, 3);
					state = Status.EMD;
					break;

				case Status.EMD:
					break;
			}
		}
	}

	public void PushCloseButton()
	{
		HideDialog(0.0f);
	}
	/// <summary>
	/// Closes the view, separate from PushCloseButton, which only starts the hide.
	/// </summary>
	public void FinishHide()
	{
		CloseView();
	}

	void OnDestroy()
	{
		base.OnDestroy();

		instance = null;
	}

	private void SetParts()
	{
		// モンスター
		int shakeMonsterId = masterDataManager.Instance.shakeData.shakeMonsterResultDetails[0].ShakeMonsterId;
		if( shakeMonsterId == 0 )
		{
			monstericon.SetActive(false);
		}
		else
		{
			// Only the id is filled in; CreateMonsterIcon returns the data whose prefab is then
			// reparented, pulled forward to z = -1 and reset to unit scale.
			MonsterData monsterData = new MonsterData();
			monsterData.monsterId = shakeMonsterId;
			monsterData = MonsterManager.CreateMonsterIcon(monsterData, monstericon.transform, true, true, true );
			monsterData.MonsterPrefab.transform.transform.parent = monstericon.transform;
			monsterData.MonsterPrefab.transform.localPosition = new Vector3( 0f, 0f, -1f );
			monsterData.MonsterPrefab.transform.transform.localScale = new Vector3( 1f, 1f, 1f );
		}

		// プレゼントのお知らせ
		txtMission.text = shakeMonsterRewardListItem.ShakeQuestName;

		int numStarPiece = shakeMonsterRewardListItem.NumStarPiece;
		// With for example 5 pieces the label reads "x5"; with none, the "none" text shows and the
		// star icon is hidden.
		if( numStarPiece > 0 )
		{
			txtNone.SetActive(false);
			txtNum.text = ( "x" + numStarPiece );
		}
		else
		{
			txtNone.SetActive(true);
			staricone.SetActive(false);

			txtNum.text = string.Empty;
		}

		// レア度
		int monsterRare = shakeMonsterRewardListItem.MonsterRare;
		if( monsterRare > 0 )
		{
			string nameTexRarity = rarityTexName[ shakeMonsterRewardListItem.MonsterRare - 1 ];
			Ex2DUtil.ChangeSpriteExSprite( spRarity, nameTexRarity );
		}
		else
		{
			spRarity.gameObject.SetActive(false);
		}

		if(shakeMonsterRewardListItem.NumStarPiece >0)
		{
			txtMessage.text = "スターピースを" + shakeMonsterRewardListItem.NumStarPiece.ToString() + "個獲得しました。\nプレゼントBOXよりお受け取り下さい。";
		}
		else
		{
			txtMessage.text = string.Empty;
		}
	}
}
