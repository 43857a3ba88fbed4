/*
 * Builds the friend-history list with the base layout steps. It adds 20 extra units to the view
 * height and makes one GUIPartsEndless_MainMenu row per history entry. The number of new histories
 * from user data decides how many leading rows show the New marker.
 */
using UnityEngine;

public class GUISelectPaneleEndless_MainMenu : GUISelectPanelEndlessBase
{
	//親ならびにパーツ数指定
	public void AllBuild(EndlessDungeonFriendHistory[] historys)
	{
		InitBuid();

		partsCount				= historys.Length;

		if(selectCollider == null)
			return;

		Vector3 _size			= selectCollider.GetComponent<BoxCollider>().size;
		float _partHeight		= _size.y + verticalMargin;
		float _viewHeight		= partsCount * _partHeight + (verticalBorder * 2) + 20;
		height					= _viewHeight;
		listViewRect			= boundingRect;
		_ListHalfSize			= _viewHeight / 2;
		
		InitMinMaxLocation();
		SetupPanelStartPosition();
		UpdateColliderArea();
		// Passing null as the parent is fine, because this overload never uses that argument.
		CreateParts(_partHeight, null, historys);
	}

	protected void CreateParts(float partH, GameObject parent, EndlessDungeonFriendHistory[] historys)
	{
		BoxCollider collider	= this.gameObject.GetComponent<BoxCollider>();
		if(collider == null)
			return;

		// Unlike the base builder, the first row is offset from the collider's top by
		// verticalBorder rather than verticalMargin.
		float _startPosY		= collider.extents.y - verticalBorder - (partH / 2);
		int _top_layer			= masterDataManager.Instance.worldQuestData.endlessDungeonWorldTopLayerNum;
		int _friends			= masterDataManager.Instance.userEtcData.GetFriendHistoryNumForEndlessDungeon();

		for(int i = 0; i < partsCount; ++i)
		{
			GameObject _parts	= AddBuidPart(false);
			_parts.name			= "DungeonList";

			//位置調整
			_parts.transform.localPosition	= new Vector3(0.0f, _startPosY, 1.0f);
			GUIPartsEndless_MainMenu _sprite	= _parts.GetComponent<GUIPartsEndless_MainMenu>();
			if(_sprite != null){
				_sprite.SetHistoryData(historys[i], (_friends > 0));
				Util.SetLocalZ(_sprite.transform, -10.0f);
			}
			Util.SetLocalZ(_parts.transform, -10.0f);
			_startPosY			-= partH;
			// The counter drops once per row, so only the first _friends rows are flagged new.
			// Example: with 2 new histories, rows 0 and 1 show New and the rest do not.
			_friends--;
		}
	}
}
