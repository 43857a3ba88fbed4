/*
 * Shows the user's game money when opened. Closing with return value 0 plays a sound effect,
 * picked by comparing the monster count with MonsterNumMax.
 */
using UnityEngine;
using System;

public class GoldOverDialog : CommonDialog
{
	private exSpriteFont	goldnum;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		if( tran.name == "goldnum" ){
			goldnum = tran.gameObject.GetComponent<exSpriteFont>();
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		goldnum.text = masterDataManager.Instance.userDataInfo.Gamemoney.ToString();
	}

	public override void ClosePanel(bool animation = true)
	{
		// The close always animates, whatever argument is passed in.
		base.ClosePanel(true);

		if(returnVal == 0)
		{
			// Reaching or passing the maximum plays the OK sound; otherwise the dungeon start
			// sound plays.
			if( MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax ){
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_OK );
			} else {
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START );
			}
		}
	}
}
