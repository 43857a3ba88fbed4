/*
 * Shows a reward dialog whose three labels are filled from static strings in Awake, so callers
 * must set RewardName, RewardText and MissionName before the dialog is created. When the window
 * finishes opening, it turns on the stamp animation and plays a sound effect once that animation
 * reaches frame 6.
 */
using UnityEngine;
using System;
using System.Collections;

public class CMDPanelReward : CommonDialog
{
	public static string RewardName = string.Empty;
	public static string RewardText = string.Empty; 
	public static string MissionName = string.Empty; 
	[SerializeField] private GameStringsFont RewardFont;
	[SerializeField] private GameStringsFont RewardNameFont;
	[SerializeField] private GameStringsFont MissionFont;

	[SerializeField] private GameObject ClearStumpSSAnim;

	protected override void Awake()
	{
		base.Awake();
		// RewardName goes into RewardFont and RewardText into RewardNameFont, as assigned here.
		RewardFont.text = RewardName;
		RewardNameFont.text = RewardText;
		MissionFont.text = MissionName;
	}

	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

	}

	public override void Show (Action<int> f , float sizeX , float sizeY , float aT)
	{
		base.Show(f, sizeX, sizeY, 0f, 0f, true);
	}

	protected override void Update()
	{
		base.Update();

	}

	protected override void WindowOpened()
	{
		base.WindowOpened();
		
		if(ClearStumpSSAnim != null)
		{
			ClearStumpSSAnim.SetActive(true);
			StartCoroutine(PlayStampSoundCoroutine(6f));
		}
	}
	
	private IEnumerator PlayStampSoundCoroutine(float delayFrameNum)
	{
		// The check runs once per frame; the sound plays on the first frame where AnimFrame is 6
		// or more.
		while(ClearStumpSSAnim.GetComponent<SsSprite>().AnimFrame < delayFrameNum)
		{
			yield return null;
		}
		
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM, false, false, 3);
	}
}
