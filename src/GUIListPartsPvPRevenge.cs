/*
 * Provides a list row for one colosseum stair entry, built like the level row. Its ShowGUI also
 * wires each direct child named "RevengeButton" to a handler that rebuilds the battle top screen.
 * Assigning CSData runs ShowGUI, so the wiring is refreshed on every data change. The touch
 * overrides record positions and defer to the base while the collider is active.
 */
using UnityEngine;


public class GUIListPartsPvPRevenge : GUIListPartLR
{
	public ColosseumStairData CSData
	{
	    get
	    {
	        return csdt;
	    }
	    set 
		{
	        this.csdt = value;
	        ShowGUI();
	    }
	}
	private ColosseumStairData csdt=null;
	
	
	private exSpriteBorder csdtBase;
	private exSpriteFont sprfStairNum;
	/// <summary>
	/// STAIR_NUM_TEXT is searched only one level below "StairNumPlate". The last match wins.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.csdtBase = this.gameObject.GetComponent<exSpriteBorder>();
		foreach ( Transform tran in transform )
		{
			if( tran.name == "StairNumPlate" )
			{
				foreach ( Transform child in tran )
				{
					if(child.name == "STAIR_NUM_TEXT")
					{
						this.sprfStairNum = (exSpriteFont)child.gameObject.GetComponent<exSpriteFont>();
					}
				}
			}
		}
	}
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	protected override void InitChild( Transform tran )
	{
		base.InitChild(tran);
	}

	public void ChangeSpriteBorder( string sprName )
	{
		exSpriteBorder WrapSprBdr = this.gameObject.GetComponent<exSpriteBorder>();
		if ( null != WrapSprBdr )
		{
			Ex2DUtil.ChangeSpriteExSpriteBorder( WrapSprBdr, sprName );
		}
	}
	
	/// <summary>
	/// This runs on every CSData assignment, so it must stay repeatable without stacking handlers.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		foreach ( Transform tran in transform )
		{
			if( tran.name == "RevengeButton" )
			{
				GUICollider collider = (GUICollider)(tran.GetComponent< GUICollider >());
				if ( collider != null )
				{
					// Removing before adding leaves exactly one subscription per collider, however
					// often ShowGUI runs.
					collider.onTouchEnded -= OnRevengeTouchEnded;
					collider.onTouchEnded += OnRevengeTouchEnded;
				}
			}
		}
	}

	/// <summary>
	/// Only a touch ending with flag true acts. The screen is disposed first, so GoScreen builds a
	/// fresh "UIBattleTop" instead of reusing one.
	/// </summary>
	private void OnRevengeTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if(flag == true)
		{
			GUIMain.DisposeScreen("UIBattleTop");
			GUIMain.GoScreen("UIBattleTop", true);
		}
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider) return;
		
		nowPostion = pos;
		beganPostion = pos;
		
		// Call Base
		base.OnTouchBegan(touch, pos);
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider) return;
		
		// 現在のタッチ位置を記録
		nowPostion = pos;
		
		// Call Base
		base.OnTouchMoved(touch, pos);
	}
	
	/// <summary>
	/// The begin-to-end distance is computed, but releases under 20 units trigger nothing here.
	/// </summary>
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if ( !activeCollider ) return;
		
		nowPostion = pos;
		
		// Call Base
		base.OnTouchEnded( touch, pos, flag );
		
		// タップしたかどうかを判定するための、タッチ開始位置と終了位置の距離を計算する
		Vector2 kyori	= beganPostion - pos;
		float distance	= kyori.magnitude;
		
		if ( 20.0f > distance )
		{
		}
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	private void OnClickedEdit()
	{
	}
}
