/*
 * Keeps the arrow animation's fields but turns off its motion with empty overrides.
 */
using UnityEngine;

public class GUIEffectFingerAnimate : GUIEffectArrowAnimate {
	void Start () {
		_running = false;
		Init();
	}
	
	public override void Init () {
	}
	
	public override void doUpdate () {
	}
}
