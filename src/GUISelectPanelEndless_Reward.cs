/*
 * Builds the reward list. AllBuild follows the base layout steps, turns off activeCollider and
 * makes one GUIPartsEndless_Reward row per entry. Each row's status comes from CheckRewardStatus.
 * That method compares the entry with the master data's EndlessRewards, which are held in
 * _TmpRewards only while the build runs.
 */
using UnityEngine;

public class GUISelectPanelEndless_Reward : GUISelectPanelEndlessBase
{
	public enum RewardStatus
	{
		ALREADY		= 0,	//このステージを過ぎている
		CURRENT		= 1,	//現在のステージ
		YET			= 2,	//このステージを超えていない
	}

	private EndlessDungeonReward[]	_TmpRewards	= null;

	public void AllBuild(EndlessDungeonReward[] reward_list)
	{
		InitBuid();

		partsCount	= reward_list.Length;
		if(selectCollider == null)
			return;

		// This must be set before CreateParts, because CheckRewardStatus reads it for every row.
		// It is set to null again once the rows exist.
		_TmpRewards	= masterDataManager.Instance.worldQuestData.dungeonResultData.EndlessRewards;

		activeCollider				= false;
		Vector3 _size				= selectCollider.GetComponent<BoxCollider>().size;
		float _partHeight			= _size.y + verticalMargin;
		float _viewHeight			= partsCount * _partHeight + (verticalBorder * 2);
		height						= _viewHeight;
		listViewRect				= boundingRect;
		_ListHalfSize				= _viewHeight / 2;
		
		InitMinMaxLocation();
		SetupPanelStartPosition();
		UpdateColliderArea();

		CreateParts(_partHeight, reward_list);

		_TmpRewards					= null;
	}

	/// <summary>
	/// This is an overload, not an override of the base CreateParts(float, GameObject). That means
	/// rows get no OnTouch callback from here.
	/// </summary>
	protected void CreateParts(float partH, EndlessDungeonReward[] reward_list)
	{
		BoxCollider collider	= this.gameObject.GetComponent<BoxCollider>();
		if(collider == null)
			return;

		float _startPosY			= collider.extents.y - verticalMargin - (partH / 2);
		RewardStatus _status		= RewardStatus.ALREADY;
		int _max_floor				= masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor;

		for(int i = 0; i < partsCount; ++i)
		{
			GameObject _parts	= AddBuidPart(false);
			_parts.name			= "RewardList_" + i;

			//位置調整
			_parts.transform.localPosition	= new Vector3(0.0f, _startPosY, 1.0f);
			GUIPartsEndless_Reward _sprite	= _parts.GetComponent<GUIPartsEndless_Reward>();
			Debug.Log("GUIPartsEndless_Reward : " + _sprite);
			if(_sprite != null){
				_sprite.SetRewardData(reward_list[i]);
				_status	= CheckRewardStatus(reward_list[i], _max_floor);
				_sprite.SetRewardStatus(_status);
			}
			Util.SetLocalZ(_parts.transform, -10.0f);
			_startPosY			-= partH;
		}
	}

	/// <summary>
	/// Returns CURRENT if NeedFloorNum matches any entry in _TmpRewards. Otherwise it converts the
	/// entry to a total floor: below maxfloor gives ALREADY, and equal or above gives YET. Example:
	/// with a max of 25, a total of 20 gives ALREADY and a total of 25 gives YET.
	/// </summary>
	private RewardStatus CheckRewardStatus(EndlessDungeonReward reward, int maxfloor)
	{
		int _total	= 0;

		for(int i = 0; i < _TmpRewards.Length;++i)
		{
			if(reward.NeedFloorNum == _TmpRewards[i].NeedFloorNum)
				return RewardStatus.CURRENT;
		}

		
		_total	= masterDataManager.Instance.worldQuestData.ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId, reward.NeedFloorNum);
		if(_total < maxfloor)
			return RewardStatus.ALREADY;

		return RewardStatus.YET;
	}
}
