/*
 * Shows each friend's leader monster in the static list as an icon grid, four per row. The window
 * border grows by one row spacing for each extra row. InitChild keeps the icon parent, the two
 * move anchors, and the window border with its starting height. Show clears the old icons, resizes
 * the window and moves the anchors, then builds a fresh icon for each friend.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendSendRequestDialog : CommonDialog 
{
	public const float IntervalH = 102.0f;
	public const float IntervalV = 102.0f;
	public const float IconLineNum = 4.0f;
	public static List<userFriendData> frindDataList;

	private GameObject monsterIconParent;
    private exSpriteBorder exsbWindow;
    private float defaultWindowHeight;

	private GameObject	goMoveUp;
	private GameObject	goMoveDown;

	protected override void Awake()
	{
		base.Awake();

	}

	private void OnDestroy()
	{
		base.OnDestroy();
		frindDataList = null;
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		if (null == monsterIconParent && "MonsterBasePosition" == tran.name)
		{
			monsterIconParent = tran.gameObject;
		}
		else if (null == goMoveUp && "MoveUp" == tran.name)
		{
			goMoveUp = tran.gameObject;
		}
		else if(null == goMoveDown && "MoveDown" == tran.name)
		{
			goMoveDown = tran.gameObject;
		}
		
		// The border and its default height are taken once, on the first child visited, so every
		// resize starts from the starting height and does not add onto the last size.
		if(null == exsbWindow)
		{
			exsbWindow = this.gameObject.GetComponent<exSpriteBorder>();
			defaultWindowHeight = exsbWindow.height;
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if ( null != monsterIconParent )
		{
			foreach(Transform child in monsterIconParent.transform)
			{
				GameObject.Destroy(child.gameObject);
			}

			// Counts the rows beyond the first. For example, 1 to 4 friends give 0, 5 to 8 give 1,
			// and 9 give 2.
			int addLine = (frindDataList.Count - 1)  / 4;

			exsbWindow.height = defaultWindowHeight + (IntervalH * addLine);

			// Each anchor moves by half the added height, one up and one down. For example, 5
			// friends add 102 to the height and shift each anchor by 51.
			float moveY = IntervalH * addLine / 2;

			Util.SetLocalY(goMoveDown.transform, moveY * -1);
			Util.SetLocalY(goMoveUp.transform, moveY);


			int iIndex = 0;

			foreach(userFriendData data in frindDataList)
			{
				MonsterData md = new MonsterData();

				md = MonsterManager.ReplaceUserMonster( md, data.LeaderMonster);

				md.MonsterPrefab.transform.parent = monsterIconParent.transform;

				// The column is index mod 4 and the row is index / 4, truncated, both spaced 102.
				// For example, index 5 sits at (102, -102).
				Vector3 vPos = new Vector3((int)(iIndex % IconLineNum) * IntervalH, (int)(iIndex / IconLineNum) * IntervalV * -1, 0);
				
				md.MonsterPrefab.gameObject.transform.localPosition = vPos;

				md.MonsterPrefab.gameObject.transform.localScale = Vector3.one;

				// With its collider removed, the icon is for display only.
				GameObject.Destroy(md.MonsterPrefab.collider);

				iIndex++;

			}
		}


	}
}
