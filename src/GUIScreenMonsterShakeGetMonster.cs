/*
 * A screen that exposes its latest awakened instance statically, forwards show, hide and update
 * unchanged to GUIScreen, and requests the user-select screen from a private handler.
 */
using UnityEngine;

public class GUIScreenMonsterShakeGetMonster : GUIScreen
{
    public static GUIScreenMonsterShakeGetMonster instance;

    //// 変数定義 ////
	
	// モンスター画像

    [SerializeField]
    private GameObject monsterImage;
	
	protected override void Awake()
	{
		// Each Awake overwrites the static reference, so only the most recently awakened screen
		// stays reachable.
		instance = this;
		base.Awake();
	}
	
	// 画面を表示
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	// 画面を非表示
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	// 更新
	protected override void Update()
	{
		base.Update();
	}
	
	
	private void pushBtn()
	{
		GUIMain.ReqScreen("UIMonsterShakeUserSelect", true);
	}


}
