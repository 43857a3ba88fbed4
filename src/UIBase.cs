using UnityEngine;
using System;

/// <summary>
/// UIBase
/// UnityGUI基本構成Object
/// </summary>
[RequireComponent(typeof(UIHideTween))]
public class UIBase : MonoBehaviour {
	#region Parts
	private UIHideTween _uiHideTween;
	protected bool isForcus;
	private UIPanel _uiPanel; 	public UIPanel uiPanel{
		get{ if( _uiPanel == null ){ _uiPanel = this.gameObject.GetComponent<UIPanel>(); } return _uiPanel ; }
	}
	#endregion

	#region SortOrder
	/// <summary>
	/// Written as an int into sortingOrder of the child panels; Auto takes the parent panel's order.
	/// </summary>
	public PanelSortOrder panelSortOrder = PanelSortOrder.Auto;
	public enum PanelSortOrder{
		None = 0,
		
		Auto = -1,	// As parent Panel. if not found, set 0.

		/// <summary>
		/// None and BackGround share 0, and ScreenBarrier and Dialog share 3.
		/// </summary>
		BackGround = 0,	//UIBackground			//*only backgrouond should use.
		Screen = 1,	//Screen is bottom... if Screen Barrier is here?
		Face = 2,	// CharactorNum...
		ScreenBarrier = 3,	//DialogBarrier
		Dialog = 3, //Watch out to overcome other Panels.	// Not Same with Faces...
		DialogBarrier = 4,
		Overlay = 5,	//Top Layer is Overlay.
	}

	/// <summary>
	/// SortOrderをプリセットから設定
	/// </summary>
	/// <param name="_preset">Preset</param>
	public void SetPanelSortOrderPreset( PanelSortOrder _preset ){
		panelSortOrder = _preset;
		int order = (int)this.panelSortOrder;
		if( this.panelSortOrder == PanelSortOrder.Auto ){
			UIPanel parentPanel = transform.parent != null ? transform.parent.GetComponentInParent<UIPanel>() : null;
			order = parentPanel != null ? parentPanel.sortingOrder : 0;
		}

		// Inactive child panels are not returned here and keep their old order.
		foreach( var panel in GetComponentsInChildren<UIPanel>() ){
			panel.renderQueue = UIPanel.RenderQueue.Automatic;
			panel.sortingOrder = order;
		}
	}
	#endregion

	#region Animation
	/// <summary>
	/// Applies the inspector preset before the first frame.
	/// </summary>
	protected virtual void Awake () {
		SetPanelSortOrderPreset (panelSortOrder);
	}

	protected virtual bool enableShowAnim{ get{ return true; } }
	protected virtual bool enableHideAnim{ get{ return true; } }
	protected virtual bool recersive{ get{ return false; } }

	private UIHideTween uiHideTween{
		get{ _uiHideTween = _uiHideTween ?? this.GetComponent<UIHideTween>(); return _uiHideTween; }
	}

	/// <summary>
	/// Order: EventOnShow, then the tween, then focus; animation runs only if both the subclass and
	/// the caller allow it.
	/// </summary>
	public virtual void Show(bool _anim = false){
		if( this.EventOnShow != null ){ EventOnShow(this); }
		if( uiHideTween ){ uiHideTween.Show( enableShowAnim && _anim, recersive ); }
		OnForcus (true);
	}
	public virtual void Hide(bool _anim = false){
		if( this.EventOnHide != null ){ EventOnHide(this); }
		if( uiHideTween ){ uiHideTween.Hide( enableHideAnim && _anim, recersive ); }
		OnForcus (false);
	}

	protected virtual void OnShown(){
		if( this.EventOnShown != null ){ EventOnShown(this); }
	}
	/// <summary>
	/// The object is deactivated before EventOnHidden is raised, so handlers see it inactive.
	/// </summary>
	protected virtual void OnHidden(){
		this.gameObject.SetActive(false);
		if( this.EventOnHidden != null ){ EventOnHidden(this); }
	}

	protected virtual void OnEnable(){}
	protected virtual void OnDisable(){}

	#region Foreach
	public event Action<UIBase> EventOnShow;
	public event Action<UIBase> EventOnShown;
	public event Action<UIBase> EventOnHide;
	public event Action<UIBase> EventOnHidden;
	#endregion

	#region Forcus
	public bool IsForcus{ get{ return isForcus; } }
	/// <summary>
	/// Returns true only on a real change, so overrides act on transitions and not on repeats.
	/// </summary>
	public virtual bool OnForcus(bool _isFocusIn){
		if( isForcus != _isFocusIn ){
			isForcus = _isFocusIn ;
			return true;
		}
		return false;
	}
	#endregion
	#endregion
}
