/*
 * Shows the user's friend points when opened. When it closes with return value 0, it plays one of
 * two sound effects, chosen by whether the monster count has reached its maximum.
 */
using UnityEngine;
using System;

public class GachaPtOverDialog : CommonDialog
{
	private exSpriteFont	gachanum;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		if( tran.name == "gachanum" ){
			gachanum = tran.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		gachanum.text = masterDataManager.Instance.userDataInfo.FriendPoint.ToString();
	}

	public override void ClosePanel(bool animation = true)
	{
		// The close always animates, whatever argument the caller passes.
		base.ClosePanel(true);
		
		if(returnVal == 0)
		{
			// A count at or above MonsterNumMax plays the OK sound; a lower count plays the
			// dungeon start sound.
			if( MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax ){
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK );
			} else {
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START );
			}
		}
	}
}
