/*
 * Sets up one reward row. SetRewardData writes the total floor number and the reward count.
 * SetRewardStatus always hides the get animation first. For CURRENT it also hides the clear marker
 * and schedules StartAnime after 0.5 seconds, which shows the animation again and plays a sound.
 * YET only hides the clear marker, and ALREADY leaves it as it is.
 */
using UnityEngine;

public class GUIPartsEndless_Reward : GUIListPart
{
	[SerializeField] exSpriteFont _Floor		= null;
	[SerializeField] exSpriteFont _StarNum		= null;
	[SerializeField] exSprite _ClearStart		= null;
	[SerializeField] SsSprite _GetAnim		    = null;

	public void SetRewardData(EndlessDungeonReward reward)
	{
		// The floor is worked out from GameManager.instance.SelectDungeonId, so the dungeon must
		// be selected before rows are filled.
		int _floor			= masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, reward.NeedFloorNum);
		if(_Floor != null)
			_Floor.text		= _floor.ToString();

		int _asset			= reward.Asset.AssetNum;
		if(_StarNum != null)
			_StarNum.text	= _asset.ToString() + "個";
	}

	//報酬のステータス
	public void SetRewardStatus(GUISelectPanelEndless_Reward.RewardStatus status)
	{
		//クリア演出用スプライトを消す
		if(_GetAnim != null){
			_GetAnim.gameObject.SetActive(false);
		}

		if(status == GUISelectPanelEndless_Reward.RewardStatus.CURRENT){
			//クリア演出用スプライトを消す
			if(_ClearStart != null){
				_ClearStart.gameObject.SetActive(false);
			}
			// Invoke finds StartAnime by its name string, so renaming that method stops the
			// delayed animation.
			Invoke("StartAnime", 0.5f);

		} else if(status == GUISelectPanelEndless_Reward.RewardStatus.YET){//バトークリアまでリーチ済み
			if(_ClearStart != null)
				_ClearStart.gameObject.SetActive(false);
		}
	}

	private void StartAnime()
	{
		if(_GetAnim != null){
			_GetAnim.gameObject.SetActive(true);
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM, false, false, 3 );
		}
	}
}
