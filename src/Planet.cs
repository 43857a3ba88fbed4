/*
 * Plain data holder pairing an earth GameObject with a _PLANET_STATE value, both read and written
 * through properties; nothing here acts on the state.
 */
using UnityEngine;

public class Planet {
	public enum _PLANET_STATE
	{
		_NONE,
		_ROTATION,	//ただ回転しているだけ。
		_TARGET_ROTATION,
		_TARGET_ZOOMIN,
		_TARGET_ZOOMIN_REVERSE,
		_ROTATION_FOR_TUTORIAL,	//ただ回転しているだけ(チュートリアル部分)
		_TIME_ROTATION_1,	//時間制限(ローテーション1回 7週)
		_TIME_ROTATION_2,	//時間制限(ローテーション2回 3週)
		_TIME_ROTATION_END,	//時間制限(ローテーション終了)
	};

	private _PLANET_STATE state;
	private GameObject earthObj;

	public Planet(GameObject _earthObj,_PLANET_STATE _state)
	{
		earthObj = _earthObj;
		state = _state;
	}
	public _PLANET_STATE State {
		get {
			return state;}
		set {
			state = value;}
	}

	public GameObject EarthObj {
		get {
			return earthObj;}
		set {
			earthObj = value;}
	}
	public void SetActive(bool active)
	{
		// Requires EarthObj to be non-null.
		EarthObj.SetActive(active);
	}
}
