/*
 * Sets up one dungeon row in a list from a UserDungeonData entry. It stores the dungeon and stage
 * ids and turns the dungeon id into an index. It then removes every child under the floor-number
 * and floor-name containers except the one named for that index. If a floor-name child matched,
 * the lock sprite is removed. Otherwise the row's touch callback is cleared and it is switched to
 * the cancel sound. OnDestroy passes each remaining sprite object to Util.ex2dGoClear.
 */
using UnityEngine;

public class GUIPartsEndless_DungeonList : GUIListPart
{
	[SerializeField] Transform			_FloorText	    = null;
	[SerializeField] Transform			_FloorNameText	= null;
	[SerializeField] exSprite			_LockSprite		= null;
	[SerializeField] exSprite			_FloorSprite    = null;
	[SerializeField] exSprite			_FloorNameSprite= null;
	[SerializeField] exSprite			_NewSprite      = null;
	int _DungeonID = -1;
	int _StageID = -1;

	public int DungeonID
	{
		get { return _DungeonID; }	
	}

	public int StageID
	{
		get { return _StageID; }
	}

	public void SetDungeonData(UserDungeonData data, bool last, int stage_id)
	{
		_DungeonID	= data.DungeonId;
		_StageID	= stage_id;
		// The index from ConvertEndlessDungeonIndexFromDungeonId becomes the suffix of the child
		// names searched below.
		int _id		= masterDataManager.Instance.worldQuestData.ConvertEndlessDungeonIndexFromDungeonId(_DungeonID);
		bool _lock	= false;
		
		SetFloorText(_id);
		// Only this result picks the branch below, and the result of SetFloorText is not used. If
		// no FloorName child matches, the row ends up unselectable.
		_lock	= SetFloorNameText(_id);

		// The New marker stays only when data.IsNew is true and the row took the matched branch,
		// because the other branch removes it as well.
		if(!data.IsNew)
			DestroyNewSprite();

		if(_lock)
		{
			if(_LockSprite != null){
				Destroy(_LockSprite);
				_LockSprite	= null;
			}

		} else {
			//選択不可
			CallBackClass		= null;
			// With the callback target null and the method name empty, the row has nothing to send
			// when touched. Its cancel sound plays in place of the select sound.
			MethodToInvoke		= string.Empty;
			playSelectSE		= false;
			playCancelSE		= true;
			DestroyNewSprite();
		}
	}

	private bool SetFloorText(int floorid)
	{
		string _target		= "FloorNum" + floorid;
		return SearchActiveObject(_target, _FloorText);
	}

	private bool SetFloorNameText(int floorid)
	{
		string _target		= "FloorName" + floorid;
		return SearchActiveObject(_target, _FloorNameText);
	}

	/// <summary>
	/// Destroys every child of parent whose name is not exactly targetname, and returns true if any
	/// child matched. For example, with target "FloorNum3" and children FloorNum1 to FloorNum5,
	/// four are destroyed and the result is true. Unity defers Destroy to the end of the frame, so
	/// destroying children during this foreach is allowed.
	/// </summary>
	private bool SearchActiveObject(string targetname, Transform parent)
	{
		bool _hit			= false;
		bool _ret			= false;

		foreach (Transform _child in parent)
		{
			_hit			= false;
			if(_child.name.CompareTo(targetname) == 0)
			{
				_hit		= true;
				_ret		= true;
			}

			if(!_hit)
				GameObject.Destroy(_child.gameObject);
		}

		return _ret;
	}

	void DestroyNewSprite()
	{
		if(_NewSprite == null)
			return;

		GameObject.Destroy(_NewSprite.gameObject);
		// Setting the field to null makes later calls, including the one in OnDestroy, skip it.
		_NewSprite	= null;
	}

	void OnDestroy()
	{
		base.OnDestroy();
		
		if(_FloorText != null)
			Util.ex2dGoClear(_FloorText.gameObject);

		if(_FloorNameText != null)
			Util.ex2dGoClear(_FloorNameText.gameObject);

		if(_LockSprite != null)
			Util.ex2dGoClear(_LockSprite.gameObject);

		if (_FloorSprite != null)
			Util.ex2dGoClear(_FloorSprite.gameObject);

		if (_FloorNameSprite != null)
			Util.ex2dGoClear(_FloorNameSprite.gameObject);

		if(_NewSprite != null)
			Util.ex2dGoClear(_NewSprite.gameObject);
	}
}
