/*
 * Exposes the most recently awakened screen through a static field; showing and hiding defer to
 * the base screen.
 */
using UnityEngine;
	
public class GUIScreenRegulation : GUIScreen {
	public static GUIScreenRegulation instance;
	public GUIScreenRegulation() {
	}
	protected override void Awake() {
		// Assigned before base.Awake runs, so the field is already set during base setup.
		instance = this;
		base.Awake();
	}
	public override void ShowGUI() {
		base.ShowGUI();
	}
	public override void HideGUI() {
		base.HideGUI();
	}
}
