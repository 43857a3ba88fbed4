using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dungeon floor list; only unlocked dungeons get a part.
/// </summary>
public class GUISelectPanelEndless_DungeonList : GUISelectPanelEndlessBase
{
	//親ならびにパーツ数指定
	public void AllBuild(List<UserDungeonData> datas, GameObject Parent, int stage_id)
	{
		InitBuid();

		int _cnt	= 0;
		for(int i = 0; i < datas.Count;++i)
		{
			if(datas[i].IsLocked)
				continue;

			++_cnt;
		}

		partsCount				= _cnt;
		if(selectCollider == null)
			return;

		Vector3 _size			= selectCollider.GetComponent<BoxCollider>().size;
		float _partHeight		= _size.y + verticalMargin;
		float _viewHeight		= partsCount * _partHeight + (verticalBorder * 2);
		// Parts are laid out bottom to top here, starting half a part above the lower border.
		float _startPosY		= (-_viewHeight / 2) + verticalBorder + (_partHeight / 2);

		for(int i = 0, _built = 0; i < datas.Count; ++i)
		{
			// The loop runs over all datas; locked entries are skipped and _built counts the parts made.
			if(i >= datas.Count)
				break;

			if(datas[i].IsLocked)
				continue;

			GameObject _parts	= AddBuidPart(false);
			_parts.name			= "DungeonList";

			//位置調整
			_parts.transform.localPosition	= new Vector3(0.0f, _startPosY, 1.0f);
			GUIPartsEndless_DungeonList _sprite = _parts.GetComponent<GUIPartsEndless_DungeonList>();
			if(_sprite != null){
				_sprite.CallBackClass	= Parent;
				_sprite.MethodToInvoke	= "OnTouch";
				// The last flag is true only for the part built at position partsCount - 1.
				_sprite.SetDungeonData(datas[i], (_built >= (partsCount-1)), stage_id);
				Util.SetLocalZ(_sprite.transform, -10.0f);
			}
			_startPosY			+= _partHeight;
			++_built;
		}
		height			= _viewHeight;
		listViewRect	= boundingRect;
		_ListHalfSize	= _viewHeight / 2;
	}
}
