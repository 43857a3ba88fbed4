/*
 * A scrolling panel that stacks partsCount rows vertically. AllBuild takes the row height from
 * selectCollider's BoxCollider plus verticalMargin and sizes the list. It must call
 * InitMinMaxLocation before SetupPanelStartPosition, because the second reads minLocate and
 * maxLocate. UpdateColliderArea then stretches this panel's collider to the list height, and
 * CreateParts places rows top-down from that collider's extents. Subclasses repeat these steps
 * with their own row builders.
 */
using UnityEngine;

public class GUISelectPanelEndlessBase : GUISelectPanelParts
{
	public enum StartType
	{
		Top,		//上部に配置
		Center,		//中央に配置
		Bottom,		//下部に配置
		Free,		//手動で入力値を決める
	}

	[SerializeField] protected GameObject	_TopBorder	= null;		//上端ボーダー
	[SerializeField] protected GameObject _BottomBorder	= null;		//下端ボーダー
	protected float _ListHalfSize	= 0.0f;							//子供を並べたデータの幅
	protected float _ScrollArea		= 0.0f;							//プール可能範囲
	[SerializeField] StartType _StartPoint;							//移動開始地点の設定

	public GameObject TopBorder { set { _TopBorder = value; } }
	public GameObject BottomBorder { set { _BottomBorder = value; } }

	//親ならびにパーツ数指定
	public void AllBuild(int num, GameObject parent = null)
	{
		InitBuid();

		// partsCount is set before the null check, so it keeps the requested count even when the
		// build stops early.
		partsCount = num;
		Debug.Log("SelectCollider : " + selectCollider);
		if(selectCollider == null)
			return;

		Vector3 _size			= selectCollider.GetComponent<BoxCollider>().size;
		float _partHeight		= _size.y + verticalMargin;
		// Example: 5 parts, a collider height of 80, a margin of 10 and a border of 20 give a part
		// height of 90. The view height is then 5 * 90 + 40 = 490, and the half size is 245.
		float _viewHeight		= partsCount * _partHeight + (verticalBorder * 2);
		height					= _viewHeight;
		listViewRect			= boundingRect;
		_ListHalfSize			= _viewHeight / 2;
		
		InitMinMaxLocation();
		SetupPanelStartPosition();
		UpdateColliderArea();

		CreateParts(_partHeight, parent);
	}

	protected void UpdateColliderArea()
	{
		BoxCollider _collider = this.gameObject.GetComponent<BoxCollider>() as BoxCollider;
		if(_collider != null){
			Vector3 _size	= _collider.size;
			_size.y			= _ListHalfSize * 2;
			_collider.size	= _size;
		}
	}

	protected void SetupPanelStartPosition()
	{
		float _pos	= 0.0f;

		// Free keeps whatever SelectLoc already holds. Center falls through with position 0.
		if(_StartPoint == StartType.Free)
			return;

		if(_StartPoint == StartType.Bottom)
			_pos	= maxLocate;

		if(_StartPoint == StartType.Top)
			_pos	= minLocate;

		SelectLoc	= _pos;
	}

	//上限下限
	protected void InitMinMaxLocation()
	{
		float _bottom				= 0;
		float _top					= 0;
		BoxCollider _borderCollider	= null;

		if(_BottomBorder != null){
			_borderCollider = _BottomBorder.collider as BoxCollider;
		}

		if(_borderCollider != null){
			_bottom	= _BottomBorder.transform.position.y + _borderCollider.extents.y;
		} else {
			_bottom	= (Screen.height / 2.0f) * -1;
		}

		_borderCollider = null;	//初期化
		if(_TopBorder != null){
			_borderCollider = _TopBorder.collider as BoxCollider;
		}

		if(_borderCollider != null){
			_top	= _TopBorder.transform.position.y - _borderCollider.extents.y;
		} else {
			_top	= (Screen.height / 2.0f);
		}

		_ScrollArea	= _top - _bottom;
		if(_ListHalfSize < (_ScrollArea / 2))
			_ListHalfSize	= _ScrollArea / 2;

		minLocate	= _bottom - _ListHalfSize + _ScrollArea;
		maxLocate	= _top    + _ListHalfSize - _ScrollArea;
	}

	protected virtual void CreateParts(float partH, GameObject parent)
	{
		BoxCollider collider	= this.gameObject.GetComponent<BoxCollider>();
		if(collider == null)
			return;

		// The first row's center sits one margin plus half a row below the collider's top edge.
		// Each later row is placed partH lower.
		float _startPosY	= collider.extents.y - verticalMargin - (partH / 2);

		for(int i = 0; i < partsCount; ++i)
		{
			GameObject _parts	= AddBuidPart(false);
			_parts.name			= "DungeonList";

			//位置調整
			_parts.transform.localPosition	= new Vector3(0.0f, _startPosY, 1.0f);
			GUIPartsEndlessDungeon _sript	= _parts.GetComponent<GUIPartsEndlessDungeon>();
			if(_sript != null){
				_sript.CallBackClass	= parent;
				_sript.MethodToInvoke	= "OnTouch";
			}

			// The z of 1 set just above is replaced here by -10.
			Util.SetLocalZ(_parts.transform, -10.0f);
			_startPosY			-= partH;
		}
	}
}
