/*
 * Holds serialized debug settings (an action kind from DebugBehavior, a dialog name and three
 * integers), but its touch handler only forwards to the base collider.
 */
using UnityEngine;

public class GUIDebug : GUICollider {
	
	[SerializeField]
	DebugBehavior	debugBehavior_;
	[SerializeField]
	string 			dialogName_;
	[SerializeField]
	int 			num_;
	[SerializeField]
	int 			num1_;
	[SerializeField]
	int 			num2_;
	
	public enum DebugBehavior
	{
		None = 0,
		ShowDialog,
		ShowQuestDialog,
		QuestRemunerationDialog,
		FishingPointOpenDialog,
		ItemBrokenDialog,
		StampDialog,
		ClearMemory,
		AddMoney,
		ShowPause,
		HidePause,
		GoSkyLand,
	}
	
	[SerializeField]
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		base.OnTouchEnded(touch, pos, flag);
	}	
}
