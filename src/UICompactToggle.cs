/*
 * Switches one object between an active and a deactive look by swapping its sprite name, label
 * text, widget color, visibility and collider state. The same state is pushed down to every nested
 * toggle. Only the topmost toggle of a hierarchy owns a collider and raises onChange, while child
 * toggles are driven through Active and Deactive with recursion turned off. The actived property
 * forces the first assignment to apply even when the value is unchanged.
 */
using UnityEngine;
using System.Collections.Generic;		//List

/// <summary>
/// UICompactToggle
/// 一つのオブジェクトのSpriteを切り替えて表示！
/// 
/// .ボタン、チェックボタン、ラジオボタン（グループ）を制御する。
/// .チェックボタンとラジオボタンはシステム内共有オブジェクトでは使用できないので注意。
/// </summary>
[System.Serializable]
public class UICompactToggle : MonoBehaviour {
	#region Set from outside
	[HideInInspector] public bool activeCollider;
	[HideInInspector] public bool deactiveCollider;
	[HideInInspector] public bool initializedInEditor;
	#endregion
	#region コンポーネント
	/// <summary>
	/// UISpriteのキャッシュ
	/// </summary>
	UISprite _sprite;	public UISprite sprite{ get{ _sprite = _sprite ?? GetComponent<UISprite>(); return _sprite; } }

	/// <summary>
	/// UILabelのキャッシュ
	/// </summary>
	UILabel _label; public UILabel label { get { _label = _label ?? GetComponent<UILabel>(); return _label; } }

	/// <summary>
	/// UIWidgetのキャッシュ
	/// </summary>
	UIWidget _widget; public UIWidget widget { get { _widget = _widget ?? GetComponent<UIWidget>(); return _widget; } }

	/// <summary>
	/// The search starts at the parent transform, so a toggle never finds itself. Null means this
	/// is a root toggle.
	/// </summary>
	public UICompactToggle parent{
		get{ 
			if (transform.parent) {
				return transform.parent.GetComponentInParent<UICompactToggle>();
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// Colliderのキャッシュ
	/// </summary>
	UnityEngine.BoxCollider _col; public BoxCollider col { get { 
			// A collider is added only to a root toggle that flips on click. Nested toggles and
			// plain ones use whatever collider already exists.
			if (!_col) { 
				_col = GetComponent<BoxCollider>();
				if (toggleOnClick && !_col && !parent) {
					_col = gameObject.AddComponent<BoxCollider>();
	
					if( widget ){
						widget.autoResizeBoxCollider = true;
						widget.ResizeCollider();
					}
				}
			}
			return _col;
		} }

	void Awake () {
		//コライダ
		if (col) col.enabled = this.actived ? activeCollider : deactiveCollider ;
	}
	#endregion

	#region フラグ機能
	[SerializeField] bool toggleOnClick;

	/// <summary>
	/// onChange Dealing Event.
	/// </summary>
	///
	[HideInInspector] public List<EventDelegate> onChange = new List<EventDelegate>();
	[HideInInspector] public string activeSprite		= string.Empty;
	[HideInInspector] public string deactiveSprite		= string.Empty;
	[HideInInspector] public string activeText		= string.Empty;
	[HideInInspector] public string deactiveText		= string.Empty;
	[HideInInspector] public Color activeColor			= Color.white;
	[HideInInspector] public Color deactiveColor		= Color.white;
	[HideInInspector] public bool activeActivated		= true;
	[HideInInspector] public bool deactiveActivated		= true;
	[HideInInspector] [SerializeField] bool _actived;
	bool _initialized;
	#endregion

	#region API
	public bool actived{
		get{ return _actived; }
		set{ 
			//最初の挙動を強制
			if (!_initialized || _actived != value ) {
				_initialized = true;
				_actived = value;
				if (value) { Active (); }
				else { Deactive (); }
			}
		}
	}
	public void Active(bool _recersive = true, bool _callback = true){
		_actived = true;
		// activeActivated decides whether the object stays visible in this state.
		gameObject.SetActive (activeActivated); //それ単品での状態

		if (_callback) {
			if ((onChange != null) && (!parent)) {
				EventDelegate.Execute (onChange);
			}
		}

		//それ単品を更新
		if (widget) {
			if (sprite)
				sprite.spriteName = activeSprite;
			if (label)
				label.text = activeText;
			widget.color = activeColor;

			if( col && !parent ){
				col.enabled = activeCollider;
			}
		}

		//再帰処理
		if ((_recersive)) {
			// The array includes this object and inactive children at every depth. This object is
			// skipped, and each child is called without recursion so grandchildren are not visited
			// twice.
			UICompactToggle[] ccs = GetComponentsInChildren<UICompactToggle>(true);
			foreach(var cc in ccs){
				if( cc == this ){
					continue;
				}
				cc.Active( false, _callback ); //orgはfalse
			}
		}
	}
	public void Deactive(bool _recersive = true, bool _callback = true){
		// If deactiveActivated is false, the object is hidden before its visuals are updated.
		gameObject.SetActive (deactiveActivated); //それ単品での状態
		_actived = false;

		if( _callback ){
			if ((onChange != null) && (!parent)) {
				EventDelegate.Execute (onChange);
			}
		}
		
		//それ単品を更新
		if (widget) {
			if (sprite)
				sprite.spriteName = deactiveSprite;
			if (label)
				label.text = deactiveText;
			widget.color = deactiveColor;

			if( col && !parent ){
				col.enabled = deactiveCollider;
			}
		}

		//再帰処理
		if( (_recersive)){
			UICompactToggle[] ccs = GetComponentsInChildren<UICompactToggle>(true);
			foreach(var cc in ccs){
				if( cc == this ){
					continue;
				}
				cc.Deactive( false, _callback ); //orgはfalse
			}
		}
	}
	#endregion

	#region スクリプト用
	/// <summary>
	/// Unlike the actived setter, Toggle always reapplies the state, because the value always
	/// changes.
	/// </summary>
	public void Toggle(bool _recersive = true, bool _callback = true){
		_initialized = true;
		_actived = !_actived;
		if (_actived) {
			Active (_recersive, _callback);
		} else {
			Deactive (_recersive, _callback);
		}
	}
	void OnClick(){
		if (toggleOnClick) Toggle ();
	}
	/// <summary>
	/// Checkbox mode keeps the collider on in both states, so the toggle can be turned on and off
	/// by clicking.
	/// </summary>
	public void SetCollisionCheckboxMode(){
		activeCollider = true;
		deactiveCollider = true;
	}
	/// <summary>
	/// Toggle mode disables the collider once the toggle is active, so a click can turn it on but
	/// not off.
	/// </summary>
	public void SetCollisionToggleMode(){
		activeCollider = false;
		deactiveCollider = true;
	}
	/// <summary>
	/// Button mode is clickable only while the toggle is active.
	/// </summary>
	public void SetCollisionButtonMode(){
		activeCollider = true;
		deactiveCollider = false;
	}
	#endregion
}
