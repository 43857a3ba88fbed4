/*
 * Provides a list row for one colosseum stair entry. Assigning CSData stores it and runs ShowGUI,
 * which does only base work. Awake caches the row's border sprite and the stair-number font.
 * ChangeSpriteBorder swaps the border image. The touch overrides record positions and pass events
 * to the base only while the collider is active.
 */
using UnityEngine;


public class GUIListPartsPvPLevel : GUIListPartLR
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
	/// Only direct children of "StairNumPlate" are searched. If several are named STAIR_NUM_TEXT,
	/// the last one wins.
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
	
	protected override void InitChild( Transform tran )
	{
		base.InitChild(tran);
	}

	/// <summary>
	/// The component is looked up on every call. Nothing happens when the row has no
	/// exSpriteBorder.
	/// </summary>
	public void ChangeSpriteBorder( string sprName )
	{
		exSpriteBorder WrapSprBdr = this.gameObject.GetComponent<exSpriteBorder>();
		if ( null != WrapSprBdr )
		{
			Ex2DUtil.ChangeSpriteExSpriteBorder( WrapSprBdr, sprName );
		}
	}

	
	
	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	private Vector2 nowPostion;
	private Vector2 beganPostion;
	/// <summary>
	/// The begin and current positions are kept so OnTouchEnded can measure the drag distance.
	/// </summary>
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
