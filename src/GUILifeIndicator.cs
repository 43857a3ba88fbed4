/*
 * Draws the player's stamina as a gauge and numbers and shows the recovery timer. Awake registers
 * the static instance and draws the current values; each Update shows the recovery window while
 * stamina is below its maximum and, when stamina has changed, animates the gauge from the old to
 * the new value over two seconds.
 */
using System;
using UnityEngine;

/// <summary>
/// バイタルインジケータ制御
/// </summary>
public class GUILifeIndicator : GameBehaviour
{
	private enum USE_FONT {
		DEFAULT,
		LIMIT,
	};

	private		USE_FONT		useFont		= USE_FONT.DEFAULT;
	private		USE_FONT		_useFont	= USE_FONT.DEFAULT;

	/**
	 * ライフUI描画情報
	 */
	#region Field
	[SerializeField]private GameStringsFont gsfLifeMax							= null;
	[SerializeField]private GameStringsFont	gsfLifeCurrent						= null;
	[SerializeField]private exSpriteBorderGaugeBar	gaugeLife						= null;
	[SerializeField]private GameObject			goRecoverWindow					= null;
	[SerializeField]private GameStringsFont	gsfTimeLeft							= null;

	public static GUILifeIndicator			instance							= null;
	private			int				oldStamina			= -1;
	#endregion
	private	void Awake()
	{
		instance		= this;
		userData ud	= masterDataManager.Instance.userDataInfo;
		oldStamina		= ud.Stamina;
		LifeUpdate( ud.Stamina, ud.StaminaMax );
		useFont = USE_FONT.DEFAULT;
		_useFont = USE_FONT.DEFAULT;
	}

	void OnDestroy()
	{
		instance			= null;
	}

	private void Update() {
		UpdatePlayerStatus();
	}

	/// <summary>
	/// プレイヤーステータスバーの表示を更新
	/// </summary>
	private void UpdatePlayerStatus() {
		userData ud = masterDataManager.Instance.userDataInfo;
		bool	recovery = ud.StaminaMax <= ud.Stamina;
	
		if( goRecoverWindow != null )
		{
			goRecoverWindow.SetActive( !recovery );
			gsfTimeLeft.gameObject.SetActive( !recovery );
			gsfTimeLeft.text			= masterDataManager.Instance.userDataInfo.TimeForRecoveryRestText;
		}


		if( oldStamina != ud.Stamina )
		{
			// A running gauge tween is stopped first, and oldStamina is updated right after
			// starting, so each change starts one tween.
			iTween.Stop (gaugeLife.gameObject);
			iTween.ValueTo(gaugeLife.gameObject,iTween.Hash("from",(float)oldStamina,
					"to",(float)ud.Stamina,
					"time",2.0,
					"onupdate", (Action<float>)((a)=>
					{
						  LifeUpdate( a, ud.StaminaMax );
					} ),
					"oncomplete",(Action<object>)((a)=>
					{
						  // Completion redraws with ud's values so the numbers end on the stored
						  // stamina.
						  LifeUpdate( ud.Stamina, ud.StaminaMax );
					} )
				));
			oldStamina	= ud.Stamina;
		}
	}

	/// <summary>
	/// ライフ表示を更新
	/// </summary>
	/// <param name="stamina">現在のライフ</param>
	/// <param name="staminaMax">最大ライフ</param>
	private void LifeUpdate(float stamina, float staminaMax) {
		// The bar takes the fraction of the maximum: 30 of 60 gives 0.5, and stamina above the
		// maximum gives more than 1.
		gaugeLife.barValue = stamina / staminaMax;
		gsfLifeMax.text = "/" + ((int)staminaMax).ToString();
		gsfLifeCurrent.text = ((int)stamina).ToString();

		//最大値以上は色を変える
		if( stamina > staminaMax )
		{
			useFont = USE_FONT.LIMIT;
			// The font color is set only when the state differs from the last call, green above
			// the maximum.
			if( useFont != _useFont )
			{
				gsfLifeCurrent.color = Color.green;
			}
		}else{
			useFont = USE_FONT.DEFAULT;
			if( useFont != _useFont )
			{
				gsfLifeCurrent.color = new Color( 255.0f, 144.0f, 0.0f );
			}
		}
		_useFont = useFont;
	}

	/// <summary>
	/// (回復画面に移動)ボタンが押された時の処理
	/// </summary>
	private void Btn_RecoverLife()
	{
		_Btn_RecoverLife();
	}

	public static void _Btn_RecoverLife()
	{
		// Outside the UIMultiPlay screen the common LifeNaviDialog is shown; on it the dialog is
		// requested from RsGUIManager.
		if (GUIMain.GetGUIScreenName () != "UIMultiPlay") {
			GUIMain.ShowCommonDialog (null, "LifeNaviDialog", true);
		} else {
			RsGUIManager.ReqDialog ("UILifeNaviDialog", false);
		}
	}

}
