using System;
using UnityEngine;

/// <summary>
/// UIDialog
/// ダイアログ用OBJ
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIDialog : UIBase {
	public int commandValue { get; set; }
	public Action<int> callbackOnHidden { get; set; }

	// Ditect button tap the UIDialog's button or not
	public void SetCommandValue( int _value ) { commandValue = _value ;	}

	/// <summary>
	/// Returns true, so the hide tween receives true as its second argument.
	/// </summary>
	protected override bool recersive { get { return true; } }

	public override void Show( bool _anim = false ){
		base.Show( _anim );
		// Inactive buttons are included; a click stores that button's commandValue for
		// callbackOnHidden.
		foreach( var obj in GetComponentsInChildren<UIButtonTween>( true ) ){
			EventDelegate.Add( obj.CallbackOnClick, new EventDelegate( this, "SetCommandValue", obj.commandValue ) );
		}
	}

	/// <summary>
	/// The callback runs before base.OnHidden deactivates the object and raises EventOnHidden.
	/// </summary>
	protected override void OnHidden () {
		if( callbackOnHidden != null ){
			callbackOnHidden( this.commandValue );		// Dialog List remove when finish Hide().
		}

		base.OnHidden();
	}

	// default: system back button for Dialog
	public virtual void OnClick_BackButton(){
		RsGUIManager.BackDialog (true);
	}

	#region Action To Dialog
	/// <summary>
	/// Type for using Dialog Preset
	/// </summary>
	public enum CommandType{	OK = 0, 	YesNo, YesNoCancel,
	};
	#endregion
}
