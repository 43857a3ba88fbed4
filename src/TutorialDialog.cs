/*
 * Holds a tutorial popup back until three conditions hold: the expected screen has been reported,
 * every required tutorial number is in the trigger list, and at least one optional number is in
 * it. Awake registers the dialog, reads its tutorial number from its name, and parses the two
 * comma lists. UpdateScreen and UpdateTrigger set the flags, and UpdateTutorial activates the
 * object once all three flags hold. The next Update then locates the finger target, spawns the
 * finger animation and shows the dialog. Closing unhooks the target, restores its position,
 * destroys the finger and sets close, so later notifications are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
TutorialDialog
**/

[AddComponentMenu("GUI/TutorialDialog")]
public class TutorialDialog : CommonDialog
{
//////////////////////////////
// definition variable
//////////////////////////////

//////////////////////////////
// definition inspector member
//////////////////////////////
	public bool close = false;
	/// <summary>
	/// showTutorial is set when the conditions are met and is consumed by the next Update.
	/// useTutorial stays true while the popup is up, so a touch can dismiss it.
	/// </summary>
	bool showTutorial = false;
	bool useTutorial = false;
	int tutorialNum;
	// 画面依存
	public string dependingScreen;
	bool screenTrigger = false;
	// チュートリアル番号依存
	public string dependingTUAnd;
	bool dependingAnd = false;
	public string dependingTUOr;
	bool dependingOr = false;
	
	// 指ありの時。
	public GUIMain.TUFingerDirection fingerDirection;
	public string fingerObjectName;
	public GameObject fingerObject;
	GUICollider dependingCollider;
	bool haveNoticeObject = false;
	GameObject noticeObject;
	Vector3 noticeObjectFirstPosition;
	public bool tutorialBarrier = true;
	Action<Touch, Vector2, bool> touchEnded;
	GameObject fingetAnimeObject;

	// チュートリアルの中身
	List<int> dependingTutorialAnd = new List<int>();
	List<int> dependingTutorialOr = new List<int>();

//////////////////////////////
// definition member
//////////////////////////////

//////////////////////////////
// definition enum
//////////////////////////////

//////////////////////////////
// definition class
//////////////////////////////

//////////////////////////////
// definition message
//////////////////////////////

//////////////////////////////
// definition dependence live cycle
//////////////////////////////
	protected override void Awake ()
	{
		base.Awake();
		showTutorial = false;
		useTutorial = false;
		GUIManager.AddTutorialDialog(this);
		// Reads three characters starting at index 2: a name like "XX007abc" gives 7, and a
		// non-numeric slice gives -1. A name shorter than five characters throws here.
		if(!int.TryParse(name.Substring(2, 3), out tutorialNum)) tutorialNum = -1;

		// "3,5" gives [3, 5]. Blank or non-numeric entries are skipped, so an empty field leaves
		// the list empty.
		string[] temp = dependingTUAnd.Split(',');
		if(temp.Length > 0)
		{
			foreach(string str in temp)
			{
				int num;
				if(int.TryParse(str, out num))
				{
					dependingTutorialAnd.Add(num);
				}
			}
		}
		temp = dependingTUOr.Split(',');
		if(temp.Length > 0)
		{
			foreach(string str in temp)
			{
				int num;
				if(int.TryParse(str, out num))
				{
					dependingTutorialOr.Add(num);
				}
			}
		}
		// An empty list means there is no requirement, so its flag starts true. A non-empty list
		// starts false until UpdateTrigger sees a matching list.
		if(dependingTutorialAnd.Count > 0) dependingAnd = false;
		else dependingAnd = true;
		if(dependingTutorialOr.Count > 0) dependingOr = false;
		else dependingOr = true;
	}

	// ダイアログを表示するとき
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show (f, sizeX, sizeY, aT);
		if(tutorialBarrier) GUIManager.ShowGUI("TutorialDialogBarrier");
	}
	public override void HideGUI()
	{
		base.HideGUI();
		if(tutorialBarrier) GUIManager.HideGUI("TutorialDialogBarrier");
		close = true;
	}
	
	// 画面の変更を通知する。
	public void UpdateScreen(string screen)
	{
		if(close) return;
		// A null or empty dependingScreen matches any screen. Nothing here resets screenTrigger
		// once it is set.
		if(dependingScreen == null ||
			dependingScreen == string.Empty ||
			screen == dependingScreen)
		{
			screenTrigger = true;
		}
		UpdateTutorial();
	}
	
	// トリガーの変更を通知する。
	public void UpdateTrigger(List<int> tList)
	{
		if(close) return;
		// The And flag starts true and is cleared by any missing number. With And [3, 5] and tList
		// [3, 4], 5 is missing, so it becomes false. With Or [4, 9], the 4 matches, so the Or flag
		// is set and the method returns early.
		dependingAnd = true;
		dependingOr = false;
		if(dependingTutorialAnd.Count > 0)
		{
			foreach(int tNum in dependingTutorialAnd)
			{
				bool found = false;
				foreach(int tnum in tList)
				{
					if(tNum == tnum) found = true;
				}
				if(!found) dependingAnd = false;
			}
		}
		if(dependingTutorialOr.Count > 0)
		{
			foreach(int tNum in dependingTutorialOr)
			{
				foreach(int tnum in tList)
				{
					if(tnum == tNum)
					{
						dependingOr = true;
						UpdateTutorial();
						return;
					}
				}
			}
		}
		else
		{
			dependingOr = true;
		}
		UpdateTutorial();
	}
	
	// トリガーが揃ったかどうか
	public void UpdateTutorial()
	{
		if(close) return;
		// All three flags must hold. Activation only queues the display, which Update performs on
		// its next frame.
		if(screenTrigger && dependingAnd && dependingOr)
		{
			gameObject.SetActiveRecursively(true);
			showTutorial = true;
			useTutorial = false;
		}
	}
	// チュートリアルの依存先指定のオブジェクトの取得と設定
	private bool CheckDependingCollider()
	{
		// A non-empty fingerObjectName overrides the inspector fingerObject with the first active
		// collider of that name. The method returns whether a target was found and set up.
		haveNoticeObject = false;
		fingetAnimeObject = null;
		if(fingerObjectName != null && fingerObjectName != string.Empty)
		{
			fingerObject = GUIManager.GetColliderFirstActive(fingerObjectName);
		}
		if(fingerObject != null)
		{
			dependingCollider = fingerObject.GetComponent<GUICollider>();
			if(dependingCollider == null)
			{
				dependingCollider = fingerObject.GetComponentInChildren<GUICollider>();
			}
			if(dependingCollider != null)
			{
				// A touch that ends on the target with the flag true closes the dialog with result
				// 0 and no animation.
				touchEnded = delegate(Touch touch, Vector2 pos, bool flag) {
					if(flag)
					{
						returnVal = 0;
						ClosePanel(false);
					}
				};
				dependingCollider.onTouchEnded += touchEnded;
				// When the collider has a fosterParent, that object is moved instead of the
				// collider's own object.
				if(dependingCollider.fosterParent == null)
				{
					noticeObject = dependingCollider.gameObject;
				}
				else
				{
					noticeObject = dependingCollider.fosterParent;
				}
				noticeObjectFirstPosition = noticeObject.transform.position;
				// Keeps x and y but sets a fixed depth of -1200. ClosePanel puts the saved
				// position back.
				noticeObject.transform.position = new Vector3(noticeObjectFirstPosition.x,noticeObjectFirstPosition.y,-1200.0f);
				
				// 指のアニメの場所を指定。
				Vector3 FingerPos = dependingCollider.gameObject.transform.position;
				BoxCollider fc = dependingCollider.gameObject.collider as BoxCollider;
				if(fc != null)
				{
					// The finger starts at the box centre and moves half the box toward the side
					// it points from. For example, with a width of 200 and direction Right, x
					// moves 100 to the left.
					FingerPos += fc.center;
					if(fingerDirection == global::GUIMain.TUFingerDirection.Right)
					{
						FingerPos.x -= fc.size.x/2.0f;
					}
					else if(fingerDirection == global::GUIMain.TUFingerDirection.Left)
					{
						FingerPos.x += fc.size.x/2.0f;
					}
					else if(fingerDirection == global::GUIMain.TUFingerDirection.Up)
					{
						FingerPos.y -= fc.size.y/2.0f;
					}
					else if(fingerDirection == global::GUIMain.TUFingerDirection.Down)
					{
						FingerPos.y += fc.size.y/2.0f;
					}
				}
				// The finger prefab is picked by the enum's integer value, so the order of
				// tUFingerIcon must match the order of TUFingerDirection.
				fingetAnimeObject = Instantiate(GUIMain.self.tUFingerIcon[(int)fingerDirection]) as GameObject;
				fingetAnimeObject.transform.position = FingerPos;

				haveNoticeObject = true;
			}
		}
		return haveNoticeObject;
	}

	public override void ClosePanel(bool anmation=true)
	{
		base.ClosePanel(anmation);
		// Unhooking stops the target from closing this dialog again after it is gone.
		if(dependingCollider != null && touchEnded != null)
		{
			dependingCollider.onTouchEnded -= touchEnded;
		}
		if(haveNoticeObject && noticeObject != null)
		{
			noticeObject.transform.position = noticeObjectFirstPosition;
		}
		// 指のアニメを削除
		if(fingetAnimeObject != null)
		{
			fingetAnimeObject.SetActiveRecursively(false);
			Destroy(fingetAnimeObject);
			fingetAnimeObject = null;
		}
		// Once close is set, UpdateScreen, UpdateTrigger, UpdateTutorial and Update all return
		// early.
		close = true;
	}
	
	protected override void Update()
	{
		base.Update();
		if(close) return;
		if(showTutorial)
		{
			CheckDependingCollider();
			GUIMain.ShowTutorialDialog(null, name);
			showTutorial = false;
			useTutorial = true;
		}
		// Outside permanentMode, any touch anywhere dismisses the popup by passing a blank touch
		// with the flag true to OnTouchEnded.
		if(!permanentMode && useTutorial && GUIManager.someOneTouch)
		{
			OnTouchEnded(new Touch(), new Vector2(), true);
			showTutorial = false;
			useTutorial = false;
		}
	}

//////////////////////////////
// definition event
//////////////////////////////
	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

}
