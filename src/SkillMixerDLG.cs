using UnityEngine;
using System;

/// <summary>
/// Hosts the skill mixer screen; the newest instance is stored in s_Instance for other code to
/// reach.
/// </summary>
public class SkillMixerDLG : CommonDialog
{
	public static SkillMixerDLG s_Instance = null;		// トップのインスタンス!!
	
	private GameObject m_pGoScreen = null;				// スクリーンの参照!!

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	
		//インスタンス代入!!
		s_Instance = this;
		//画面を表示!!
		CallUIScreen();
	}
	
	private void OnDestroy()
	{
		base.OnDestroy();
		
		//インスタンス破棄!!
		s_Instance = null;
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		

	}

	// 表示(f = witchTap)
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
	}
	
	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}

	//--------------------------------
	// スキルミキサー画面のスクリーンを呼び出す!!
	//--------------------------------
	void CallUIScreen(){
		//スクリーンがあるなら消す!!
		if( m_pGoScreen != null ) {
			// Removes any earlier screen so only one copy stays under this dialog.
			Destroy( m_pGoScreen );
		}
			
		// プレハブを適用させる!!
		m_pGoScreen = GUIManager.LoadCommonGUI( "SkillMixer/UISkillMixer_Mk2", gameObject );
		// Moves the screen 10 units toward the camera so it draws in front of the dialog's own
		// sprites.
		m_pGoScreen.transform.localPosition += new Vector3(0,0,-10);
	}
	
	/// <summary>
	/// Overrides implementation of <see cref="CommonDialog.ClosePanel"/>
	/// </summary>
	/// <param name="animation">
	/// Defines whether dialog should be animated when closing
	/// </param>
	public override void ClosePanel(bool animation)
	{						
		// 又型、 base clsoing shall be called!!
		base.ClosePanel(animation);
    }
}
