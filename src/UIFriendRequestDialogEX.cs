/*
 * On Awake, records itself in a static instance field and loads the friend-request screen as a
 * child. OnDestroy clears the static field. The other overrides only forward to the base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// フレンド申請用のUI
/// </summary>
public class UIFriendRequestDialogEX : CommonDialog
{
	public static UIFriendRequestDialogEX s_Instance = null;

	public static List<userFriendData> s_FriendList;
	GameObject m_pGoScreen = null;

	protected override void Awake()
	{
		base.Awake();
		s_Instance = this;
		CallUIScreen();
	}

	void OnDestroy()
	{
        base.OnDestroy();
        s_Instance = null;
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	// ダイアログを表示するとき
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}

	protected override void Update()
	{
		base.Update();
	}


	private void CallUIScreen()
	{
		// Any screen loaded before is destroyed first, so only one copy is ever attached.
		if (m_pGoScreen != null)
		{
			GameObject.Destroy(m_pGoScreen);
		}

		m_pGoScreen = GUIManager.LoadCommonGUI("FriendList/FriendRequestDialogEX", gameObject);
	}
}
