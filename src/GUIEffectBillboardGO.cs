/*
 * Turns the object to face the same way as cam every frame while isBillboard is set. It also
 * forwards touches to a named handler: "ListStageSelected" goes to the stage screen with stageId,
 * and any other name goes to caller through SendMessage.
 */
using UnityEngine;

public class GUIEffectBillboardGO : MonoBehaviour {

	public Camera cam;
	public bool isBillboard = true;

	// 親へのリファレンス.
	public GameObject caller;
	public string callmethod = string.Empty;

	// ボタンの状態
	public bool isList;
	public bool isDetail;

	public int callvalue;

	public int stageId;

	Transform _tf;

	void Start () {
		_tf = transform;
		isList = false;
		isDetail = false;
	}

	void Update () {
		if(isBillboard)
		{
			// 回転方向とカメラを一致させる.
			_tf.transform.rotation = cam.transform.rotation;
		}
	}

	public void OnTouch()
	{
		isList = false;
		if (callmethod.Length > 0) 
		{
			// "DetailButton" is ignored here: no sound plays, no handler is called and isList
			// stays false.
			if(callmethod=="DetailButton")
			{
				return;
			}
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3 );
			// 親の同名関数を呼ぶ.
			isList = true;
			if(callmethod=="ListStageSelected")
			{
				GUIScreenStageCommon.ListStageSelected(stageId,false);
			}else{
				caller.SendMessage (callmethod);
			}
		}
	}

	public void OnTouchStart()
	{
		isDetail = false;
		if (callmethod.Length > 0) 
		{
			isDetail = true;
		}
	}
	
	public void OnTouchRelease()
	{
		// This fires only when OnTouchStart armed isDetail with a non-empty callmethod. Both flags
		// are cleared afterwards in every case.
		if (callmethod.Length > 0 && isDetail == true) 
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3 );
			// 親の同名関数を呼ぶ.
			if(callmethod=="ListStageSelected")
			{
				GUIScreenStageCommon.ListStageSelected(stageId,false);
			}else{
				caller.SendMessage (callmethod);
			}
		}
		isList = false;
		isDetail = false;
	}
}
