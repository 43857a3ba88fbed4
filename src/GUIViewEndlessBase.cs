/*
 * A view that hosts one endless list panel. SetCommonUI loads a row template and a panel under
 * this object, hands them the borders and the template, and creates the top and bottom clip
 * objects. It then builds ten rows and hides the template. OnTouch passes collider touches on to
 * _Parent. _AnimeState is only read by IsAnimeEnd and IsAnimation, and AnimeComp sets it to End.
 */
using UnityEngine;

public class GUIViewEndlessBase : GUICommonMultiView
{
	protected enum AnimeState
	{
		None		= 0,
		Animation,
		End,
	}

	protected GUISelectPanelEndlessBase _Panel	= null;		//パネル
	protected GameObject			_PartsObj	= null;		//パーツ
	protected GameObject			_Parent		= null;		//親コールバック
	[SerializeField] protected AnimeState	_AnimeState = AnimeState.None;

	[SerializeField] protected GameObject _TopBorder	= null;	//上端ボーダー
	[SerializeField] protected GameObject _BottomBorder	= null;	//下端ボーダー

	public GameObject Parent { set { _Parent = value; } }

	//GUIの表示
	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	public virtual void SetCommonUI()
	{
		GameObject _list	= null;
		_list				= GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/SampleParts", this.gameObject);

		GameObject _panel	= null;
		_panel				= GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/SamplePanel", this.gameObject);

		if(_panel != null){
			_Panel					= _panel.GetComponent<GUISelectPanelEndlessBase>();
			_Panel.SetParentListView2(this.gameObject);
			// The borders must be assigned before AllBuild, because InitMinMaxLocation reads them
			// to set the scroll limits.
			_Panel.TopBorder		= _TopBorder;
			_Panel.BottomBorder		= _BottomBorder;
			multilistViewObject[0]	= _panel;

			// The loaded template must have a child named DungeonParts, because the result is used
			// without a check.
			Transform _child	= _list.transform.FindChild("DungeonParts");
			_PartsObj			= _child.gameObject;
			_Panel.selectParts	= _PartsObj; 
		}

		//枠生成
		SetDrawClip(_TopBorder,		DrawClip.STATE.CLIP_UP,	-10.0f, 5.0f);
		SetDrawClip(_BottomBorder,	DrawClip.STATE.CLIP_DW,	-10.0f, 5.0f);

		// This call and the next line use _Panel and _PartsObj directly, so they rely on both
		// prefabs having loaded.
		_Panel.AllBuild(10);	//ダミーデータ
		_PartsObj.SetActive(false);
	}

	protected void SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize, int layer_id = 0, GameObject root = null)
	{
		GameObject _work	= null;

		if(BorderObject == null)
			return;

		BoxCollider _collider	= BorderObject.collider as BoxCollider;
		if(_collider == null)
			return;

		if(root == null)
			root			= this.gameObject;

		_work				= GUIManager.LoadCommonGUI("ClipParts/DrawClip", root);
		if(_work == null)
			return;

		DrawClip _clipper	= _work.GetComponent<DrawClip>();
		if(_clipper == null)
			return;

		// CLIP_UP clips at the bottom edge of the border's collider, and CLIP_DW at its top edge.
		// Example: a border at y 300 with extents 20 clips at 280 for CLIP_UP.
		float _dir			= (state == DrawClip.STATE.CLIP_UP) ? -1.0f : 1.0f;
		float _posY			= _collider.transform.position.y + (_collider.extents.y * _dir);

		// The clip depth is zoffset plus this view's world z, so the clip moves with the view.
		_clipper.SetUpUDRLParam(state, _posY, (zoffset + this.gameObject.transform.position.z), zsize);
		SetLayer(layer_id, _work.transform);
	}

	//コライダーのコールバック
	protected virtual void OnTouch(GUICollider collider)
	{
		Debug.Log("Collider Name : " + collider.name);

		//親クラスにコールバックを返す
		if(_Parent != null)
			_Parent.SendMessage("OnTouch", collider, SendMessageOptions.DontRequireReceiver);
	}

	//validaを全て制御
	public virtual bool IsAnimeEnd()
	{
		return _AnimeState == AnimeState.End;
	}

	public virtual bool IsAnimation()
	{
		return _AnimeState == AnimeState.Animation;
	}

	public virtual void AnimeComp()
	{
		_AnimeState	= AnimeState.End;
	}

	/// <summary>
	/// Only direct children are switched, and this object's own active state stays the same.
	/// </summary>
	public virtual void Visible(bool flg)
	{
		foreach (Transform _child in transform)
			_child.gameObject.SetActive(flg);
	}

	//表示除法リセット用
	public virtual void ResetView()
	{

	}

	/// <summary>
	/// Recursively sets the layer on every descendant of parent but not on parent itself. The clip
	/// root loaded in SetDrawClip therefore keeps its own layer.
	/// </summary>
	protected void SetLayer(int layer_id, Transform parent)
	{
		for(int i = 0; i < parent.childCount; ++i)
		{
			Transform _child	= parent.GetChild(i);

			if(_child == null)
				continue;

			_child.gameObject.layer	= layer_id;
			SetLayer(layer_id, _child);
		}
	}
}
