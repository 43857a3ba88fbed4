/*
 * A panel that blocks touches behind it and fades in and out through its UIHideTween, then
 * deactivates itself once the hide tween finishes.
 */
using UnityEngine;

/// <summary>
/// UIBarrier
/// 背景に敷いて触れないようにする。
/// 広告用のパネルを元に。
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIBarrier : UIBase {
	private UITexture _uiTexture;
	public UITexture uiTexture{
		get{
			if (_uiTexture == null) {
				_uiTexture = GetComponentInChildren<UITexture>();
			}
			return _uiTexture;
		}
	}

	private UIHideTween _hideTween;
	public UIHideTween hideTween{
		get{
			_hideTween = _hideTween ?? GetComponent<UIHideTween> (); 
			return _hideTween;
		}
	}
	
	#region API
	public float Alpha{
		// Values are clamped to 0..1. With no child UITexture the setter does nothing and the
		// getter reports 0.
		set{ if( uiTexture ){ uiTexture.alpha = Mathf.Clamp01(value) ; } }
		get{ return uiTexture ? uiTexture.alpha : 0f; }
	}

	public enum BARRIER_TYPE{
		Screen = 0,
		Dialog,
	}
	public BARRIER_TYPE BarrierType = BARRIER_TYPE.Screen;
	
	private void onupdate(float x){
		if (uiPanel != null) {
			uiPanel.alpha = x;
		}
	}
	private void setActive(bool active){
		gameObject.SetActive(active);
	}
	
	public void Show(int _depth = 0){
		Debug.Log ("[Barrier:g]<b>Show Barrier</b> <i>" + this.name + "</i>");
		// A depth of 0 keeps the panel's current depth.
		if(_depth != 0){
			uiPanel.depth = _depth;
		}
		gameObject.SetActive(true);
		hideTween.Show (true, false);
	}
	public void Hide(int _depth = 0){
		Debug.Log ("[Barrier:g]<b>Hide Barrier</b> <i>" + this.name + "</i>");
		hideTween.Hide (true, false);
	}
	#endregion
	
	#region LifeCycle
	protected override void Awake (){
		base.Awake ();
		
		this.Alpha = 0.5f; //parent's 0.5f
		hideTween.orgAlpha = 1f; //self

		// Because the object is deactivated on the hidden callback, Show must call SetActive(true)
		// before starting the tween.
		EventDelegate.Add (
			hideTween.CallbackOnHidden,
			() => {
				gameObject.SetActive(false);
			});
	}
	
	//settings for each types barrier
	public void SetBarrier(string _name, UIBase.PanelSortOrder _order){
		this.name = _name;
		SetPanelSortOrderPreset (_order);

		// A newly configured barrier starts inactive until Show is called.
		gameObject.SetActive(false);
	}
	#endregion

}
