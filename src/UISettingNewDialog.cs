/*
 * On Awake, records itself in a static instance field and loads the settings screen under its own
 * object. OnDestroy clears that field again. The other overrides only forward.
 */
using UnityEngine;
using System;

/// <summary>
/// 設定画面用のUI
/// </summary>
public class UISettingNewDialog : CommonDialog
{
	public static UISettingNewDialog s_Instance = null;
	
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
		// Destroying any earlier screen first keeps a single settings screen attached.
		if (m_pGoScreen != null)
		{
			GameObject.Destroy(m_pGoScreen);
		}

		m_pGoScreen = GUIManager.LoadCommonGUI("Setting/UISettingNewEX", gameObject);
	}
}
