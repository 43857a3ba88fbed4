/*
 * Runs a popup window in which the player picks matching conditions: room stance, recruitment
 * policy, dungeon difficulty levels and whether cleared quests are shown. The caller registers
 * result handlers with SetButtonAction and passes initial values to SetDefault, which stores them
 * in m_default and copies them into the working state m_now while updating the toggle objects.
 * Each push handler flips one flag bit in m_now and the matching object. For stance, recruitment
 * and difficulty, an active object means the option is off. OK and Cancel shrink the window,
 * destroy it when the tween ends, and pass m_now to the OK handler.
 */
using System;
using System.Collections;

using UnityEngine;

public class UIMultiPlayRoomSelectConditionsView : GUICommonMultiView
{
	/// <summary>
	/// Assigned in Awake, so it points to the most recently awakened window.
	/// </summary>
	public static UIMultiPlayRoomSelectConditionsView instance = null;                  //! インスタンス

	/// <summary>
	/// Receives the four m_now fields in declaration order when OK is pressed.
	/// </summary>
	private Action<MatchingRoomPolicyBit, MatchingRecruitmentPolicyBit, MatchingDungeonLevelBit, bool> m_OkCallback = null;
	private Action m_CancelCallback = null;

	/// <summary>
	/// m_now holds the live selection and m_default the values given to SetDefault.
	/// </summary>
	private struct ConditionData
	{
		public MatchingRoomPolicyBit m_roomPolicy;
		public MatchingRecruitmentPolicyBit m_recruitmentPolicy;
		public MatchingDungeonLevelBit m_dungeonLevel;
		public bool m_isShowClearedQuest;
	}

	/// <summary>
	/// Each value's number is its index into stances, and MAX sizes that array; the other enums
	/// work the same way.
	/// </summary>
	private enum STANCE
	{
		ANYONE,
		HARD,

		MAX,
	}

	private enum RECRUITMENT
	{
		AUTO,
		PERMIT,

		MAX,
	}

	private enum DIFFICULTY
	{
		JUNIOR,
		MIDDLE,
		SENIOR,

		MAX,
	}

	/// <summary>
	/// ON is 0 and OFF is 1, which SetEnable relies on when it loops up to MAX.
	/// </summary>
	private enum SWITCH_QUEST
	{
		ON,
		OFF,

		MAX,
	}

	private ConditionData m_now;
	private ConditionData m_default;

	//--------- 条件のみ定義 ----------
	[SerializeField]
	private GameObject switchOff;
	[SerializeField]
	private GameObject switchOn;
	[SerializeField]
	private GameObject[] stances = new GameObject[(int)STANCE.MAX];
	[SerializeField]
	private GameObject[] recruitments = new GameObject[(int)RECRUITMENT.MAX];
	[SerializeField]
	private GameObject[] difficults = new GameObject[(int)DIFFICULTY.MAX];

	//--------- 条件コントロール メソッド ----------
	private MatchingRoomPolicyBit GetBit(STANCE stance)
	{
		// Unmapped values such as MAX give NONE, which matches no bit in the mask tests below.
		switch (stance)
		{
		case STANCE.ANYONE:
			return MatchingRoomPolicyBit.ANYONE;
		case STANCE.HARD:
			return MatchingRoomPolicyBit.HARD;
		}
		return MatchingRoomPolicyBit.NONE;
	}

	private GameObject GetObject(STANCE stance)
	{
		return this.stances[(int)stance];
	}

	private MatchingRecruitmentPolicyBit GetBit(RECRUITMENT recruitment)
	{
		switch (recruitment)
		{
		case RECRUITMENT.AUTO:
			return MatchingRecruitmentPolicyBit.AUTO;
		case RECRUITMENT.PERMIT:
			// PERMIT corresponds to the AGREEMENT flag, not a flag of the same name.
			return MatchingRecruitmentPolicyBit.AGREEMENT;
		}
		return MatchingRecruitmentPolicyBit.NONE;
	}

	private GameObject GetObject(RECRUITMENT recruitment)
	{
		return this.recruitments[(int)recruitment];
	}

	private MatchingDungeonLevelBit GetBit(DIFFICULTY difficulty)
	{
		switch (difficulty)
		{
		case DIFFICULTY.JUNIOR:
			return MatchingDungeonLevelBit.JUNIOR;
		case DIFFICULTY.MIDDLE:
			return MatchingDungeonLevelBit.MIDDLE;
		case DIFFICULTY.SENIOR:
			return MatchingDungeonLevelBit.SENIOR;
		}
		return MatchingDungeonLevelBit.NONE;
	}

	private GameObject GetObject(DIFFICULTY difficulty)
	{
		return this.difficults[(int)difficulty];
	}

	private GameObject GetObject(SWITCH_QUEST quest)
	{
		// Returns null for MAX, which SetEnable never passes because its loop stops before MAX.
		switch (quest)
		{
		case SWITCH_QUEST.ON:
			return this.switchOn;
		case SWITCH_QUEST.OFF:
			return this.switchOff;
		}
		return null;
	}

	private void SetEnable(SWITCH_QUEST _quest)
	{
		// Radio behaviour: only the object for _quest is active. Unlike the other groups, an
		// active object here means selected.
		for (int i = 0; i < (int)SWITCH_QUEST.MAX; i++)
		{
			SWITCH_QUEST event_id = (SWITCH_QUEST)i;
			bool is_enable = false;
			if (event_id == _quest)
			{
				is_enable = true;
			}
			this.GetObject(event_id).SetActive(is_enable);
		}

		this.m_now.m_isShowClearedQuest = (_quest == SWITCH_QUEST.ON) ? true : false;
	}

	//--------- 条件コントロール メソッド @ここまで ----------

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	protected override void Start()
	{
		base.Start();
	}

	//--------- Overrideメソッド ----------
	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	private void SetCommonUI()
	{
		Util.SetLocalZ(base.gameObject.transform, -400.0f);
		this.PushDefault();
	}

	private void PushDefault()
	{
		// m_now is not cleared first, but every mapped bit is set or cleared explicitly here, so
		// it ends up matching m_default for those bits.
		this.SetStance(this.m_default.m_roomPolicy);
		this.SetRecruitment(this.m_default.m_recruitmentPolicy);
		this.SetDiffculty(this.m_default.m_dungeonLevel);
		this.SetEnable(this.m_default.m_isShowClearedQuest ? SWITCH_QUEST.ON : SWITCH_QUEST.OFF);
	}

	//--------- GUIイベント ----------
	///<summary>
	/// build
	///</summary>
	public void AllBuild()
	{
	}

	///<summary>
	/// OKボタン
	///</summary>
	public void PushOkButton()
	{
		// ポップアップを消す演出
		Hashtable _hashtable = new Hashtable();
		float _waitTime = 0.0f;
		// Scales the local x and y to 0.01 over 0.16 s with no delay. On completion iTween calls
		// DestroyWindow on this object by name.
		Vector3 _vec = new Vector3(0.01f, 0.01f, 1);
		// Removes any iTween component still on the window before the shrink tween starts.
		this.DeleteiTween(base.gameObject);
		_hashtable.Add("x", _vec.x);
		_hashtable.Add("y", _vec.y);
		_hashtable.Add("time", 0.16f);
		_hashtable.Add("delay", _waitTime);
		_hashtable.Add("easeType", iTween.EaseType.easeInSine.ToString());
		_hashtable.Add("oncompletetarget", base.gameObject);
		_hashtable.Add("oncomplete", "DestroyWindow");
		_hashtable.Add("islocal", true);
		iTween.ScaleTo(base.gameObject, _hashtable);

		// Fires at once, before the shrink finishes and before the window is destroyed.
		if (this.m_OkCallback != null)
		{
			this.m_OkCallback(this.m_now.m_roomPolicy, this.m_now.m_recruitmentPolicy, this.m_now.m_dungeonLevel, this.m_now.m_isShowClearedQuest);
		}
	}

	///<summary>
	/// キャンセルボタン
	///</summary>
	public void PushCancelButton()
	{
		// ポップアップを消す演出
		Hashtable _hashtable = new Hashtable();
		float _waitTime = 0.0f;
		Vector3 _vec = new Vector3(0.01f, 0.01f, 1);
		this.DeleteiTween(base.gameObject);
		_hashtable.Add("x", _vec.x);
		_hashtable.Add("y", _vec.y);
		_hashtable.Add("time", 0.16f);
		_hashtable.Add("delay", _waitTime);
		_hashtable.Add("easeType", iTween.EaseType.easeInSine.ToString());
		_hashtable.Add("oncompletetarget", base.gameObject);
		_hashtable.Add("oncomplete", "DestroyWindow");
		_hashtable.Add("islocal", true);
		iTween.ScaleTo(base.gameObject, _hashtable);

		// Cancel passes no values, so m_now is discarded along with the window.
		if (this.m_CancelCallback != null)
		{
			this.m_CancelCallback();
		}
	}

	//--------- 外部から利用するメソッド ----------
	/// <summary>
	/// 初期条件を設定して画面に反映する
	/// </summary>
	public void SetDefault(
		MatchingRoomPolicyBit roomPolicy,
		MatchingRecruitmentPolicyBit recruitmentPolicy,
		MatchingDungeonLevelBit dungeonLevel,
		bool isShowClearedQuest
	)
	{
		this.m_default.m_roomPolicy = roomPolicy;
		this.m_default.m_recruitmentPolicy = recruitmentPolicy;
		this.m_default.m_dungeonLevel = dungeonLevel;
		this.m_default.m_isShowClearedQuest = isShowClearedQuest;
		// Applies the defaults to the objects and to m_now as soon as they are stored.
		this.SetCommonUI();
	}

	/// <summary>
	/// ボタンを押したあとの処理を外部から登録
	/// </summary>
	public void SetButtonAction(Action<MatchingRoomPolicyBit, MatchingRecruitmentPolicyBit, MatchingDungeonLevelBit, bool> OkCallback, Action CancelCallback)
	{
		// Either handler may be null; the button methods check before calling.
		m_OkCallback = OkCallback;
		m_CancelCallback = CancelCallback;
	}

	//--------- private Method　---------------
	// ウインドウ削除演出後のメソッド
	// 今回は@DestroyWindow
	private void DestroyWindow()
	{
		// Called only through the "oncomplete" string, so renaming this method breaks the close.
		Destroy(base.gameObject);
	}

	// アニメーション(iTween)削除
	private void DeleteiTween(GameObject go)
	{
		iTween _tween = go.GetComponent<iTween>();
		if (null != _tween)
		{
			Destroy(_tween);
		}
	}

	private void SetStance(MatchingRoomPolicyBit roomPolicy)
	{
		for (int i = 0; i < this.stances.Length; i++)
		{
			STANCE stance = (STANCE)i;
			// For example, with roomPolicy = ANYONE, index 0 tests true and its object is hidden,
			// while index 1 (HARD) tests false, its bit is cleared and its object is shown.
			this.SetStance(stance, ((roomPolicy & this.GetBit(stance)) > 0) ? true : false);
		}
	}

	private void SetStance(STANCE stance, bool isEnable)
	{
		MatchingRoomPolicyBit bit = this.GetBit(stance);
		if (isEnable)
		{
			this.m_now.m_roomPolicy |= bit;
		}
		else
		{
			// Clears only this option's bit and keeps the others.
			this.m_now.m_roomPolicy = this.m_now.m_roomPolicy & ~bit;
		}

		var obj = this.GetObject(stance);
		// Shows the object when the option is off and hides it when the option is on.
		obj.SetActive((isEnable) ? false : true);
	}

	private void SetRecruitment(MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		for (int i = 0; i < this.recruitments.Length; i++)
		{
			RECRUITMENT recruitment = (RECRUITMENT)i;
			this.SetRecruitment(recruitment, ((recruitmentPolicy & this.GetBit(recruitment)) > 0) ? true : false);
		}
	}

	private void SetRecruitment(RECRUITMENT recruitment, bool isEnable)
	{
		MatchingRecruitmentPolicyBit bit = this.GetBit(recruitment);
		if (isEnable)
		{
			this.m_now.m_recruitmentPolicy |= bit;
		}
		else
		{
			this.m_now.m_recruitmentPolicy = this.m_now.m_recruitmentPolicy & ~bit;
		}

		var obj = this.GetObject(recruitment);
		obj.SetActive((isEnable) ? false : true);
	}

	private void SetDiffculty(MatchingDungeonLevelBit dungeonLevel)
	{
		for (int i = 0; i < this.difficults.Length; i++)
		{
			DIFFICULTY difficulty = (DIFFICULTY)i;
			this.SetDiffculty(difficulty, ((dungeonLevel & this.GetBit(difficulty)) > 0) ? true : false);
		}
	}

	private void SetDiffculty(DIFFICULTY difficulty, bool isEnable)
	{
		MatchingDungeonLevelBit bit = this.GetBit(difficulty);
		if (isEnable)
		{
			this.m_now.m_dungeonLevel |= bit;
		}
		else
		{
			this.m_now.m_dungeonLevel = this.m_now.m_dungeonLevel & ~bit;
		}

		var obj = this.GetObject(difficulty);
		obj.SetActive((isEnable) ? false : true);
	}

	/// <summary>
	/// Returns the new selected state for goes[index]. Because an active object means off,
	/// returning its activeSelf flips the option. If every other entry is active, meaning off, it
	/// returns true so the pressed option stays selected. Example: ANYONE on and HARD off; pressing
	/// ANYONE sees index 1 active and returns true, so ANYONE stays on. Pressing HARD sees index 0
	/// inactive and returns HARD's activeSelf (true), so HARD turns on.
	/// </summary>
	bool GetActiveReverse(GameObject[] goes, int index)
	{
		bool is_all_off = true;
		for (int i = 0; i < goes.Length; i++)
		{
			if (i == index)
			{
				continue;
			}
			if (goes[i].activeSelf == false)
			{
				is_all_off = false;
				break;
			}
		}

		if (is_all_off)
		{
			return true;
		}

		return goes[index].activeSelf;
	}

	private void PushStanceAnyone()
	{
		// The index passed equals the enum value, so it addresses the same element as
		// GetObject(STANCE.ANYONE).
		this.SetStance(STANCE.ANYONE, this.GetActiveReverse(this.stances, 0));
	}

	private void PushStanceHard()
	{
		this.SetStance(STANCE.HARD, this.GetActiveReverse(this.stances, 1));
	}

	private void PushRecruitmentAuto()
	{
		this.SetRecruitment(RECRUITMENT.AUTO, this.GetActiveReverse(this.recruitments, 0));
	}

	private void PushRecruitmentPermit()
	{
		this.SetRecruitment(RECRUITMENT.PERMIT, this.GetActiveReverse(this.recruitments, 1));
	}

	private void PushDifficultyJunior()
	{
		// Difficulty allows any combination as long as at least one level remains selected, which
		// GetActiveReverse enforces.
		this.SetDiffculty(DIFFICULTY.JUNIOR, this.GetActiveReverse(this.difficults, 0));
	}

	private void PushDifficultyMiddle()
	{
		this.SetDiffculty(DIFFICULTY.MIDDLE, this.GetActiveReverse(this.difficults, 1));
	}

	private void PushDifficultySenior()
	{
		this.SetDiffculty(DIFFICULTY.SENIOR, this.GetActiveReverse(this.difficults, 2));
	}

	private void PushQuestOff()
	{
		// SetEnable always leaves exactly one of the two switch objects active, so no
		// minimum-selection check is needed.
		this.SetEnable(SWITCH_QUEST.OFF);
	}

	private void PushQuestOn()
	{
		this.SetEnable(SWITCH_QUEST.ON);
	}
}
