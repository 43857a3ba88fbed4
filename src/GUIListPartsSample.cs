/*
 * Provides a card row that can be dragged. OnTouchBegan records the time and position.
 * OnTouchMoved starts a drag either after a 0.25 s hold plus movement, or at once on a mostly
 * horizontal move. During a drag, Update keeps a translucent clone under the finger. OnTouchEnded
 * and OnDestroy remove the clone and clear the drag flags. FlashDropCard and LeaveCardSelect move
 * one shared flash object onto and off this row.
 */
using UnityEngine;
using System;

public class GUIListPartsSample : GUIListPart
{
	private GameObject dragCard;
    public GameObject cardCursor = null;
    public GameObject cardSelectFlash;

	//ドラッグ用変数
    private bool dragFlag = false;
    /// <summary>
    /// This flag is static, so it is shared by every instance. While one row drags, no other row
    /// starts a drag or forwards moves to its base.
    /// </summary>
    static bool dragMode = false;

	//タッチ時の座標・時間
    private float touchTime;
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	/// <summary>
	/// This is null when the collider is missing or is not a BoxCollider.
	/// </summary>
	private BoxCollider boxCollider { get { return collider as BoxCollider; } }	// 自分の当たり
	
	protected override void InitChild( Transform tran )
	{
		base.InitChild(tran);
	}
	
	/// <summary>
	///カードが置かれたときに呼び出す点滅処理 
	/// </summary>
	public void FlashDropCard()
	{
		//自分を新しい親に設定
		cardSelectFlash.transform.parent = this.transform;
		// The flash object is reparented to whichever row calls this, so it shows on one row at a
		// time. LeaveCardSelect detaches it again.
		cardSelectFlash.transform.localPosition = new Vector3( 0 , 0, -10 );
		cardSelectFlash.transform.localScale = new Vector3( 1, 1, 1 );
		
		//アニメーションの再生
	    cardSelectFlash.animation.Rewind();
	    cardSelectFlash.animation.Play();
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		if ( null != cardCursor )
		{
			cardCursor.SetActive( false );
		}
	}

    public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		if ( !activeCollider ) return;
		
		// touchTime is the start of the 0.25 s hold window in OnTouchMoved. dragFlag marks whether
		// this row owns the current drag.
		this.touchTime = Time.time;
		this.dragFlag = false;
		
		// 現在のタッチ位置を記録
		nowPostion = pos;
		beganPostion = pos;
		
		// Call Base
		base.OnTouchBegan(touch, pos);
	}
	
	/// <summary>
	///ドラッグ中に呼び出す処理 
	/// </summary>
    private void ShowDragCard()
    {
		// The flash is detached first so the clone does not copy it.
		LeaveCardSelect();
		
		//クローン(ドラッグ用の見た目)作成
        dragCard = Instantiate(gameObject) as GameObject;
		
		//当たり判定を消しておく
        dragCard.collider.enabled = false;
		
		//透過度設定
		Util.SetSpriteColor( dragCard, new Color( 1.0f, 1.0f, 1.0f, 0.5f ) );
    }

    /// <summary>
	///タッチしていた時に呼び出す 
	/// </summary>
    public override void OnTouchMoved( Touch touch, Vector2 pos )
	{
		if ( !activeCollider ) return;
		
        if( dragMode != true && this.dragFlag != true )
		{
			// "miss" means horizontal travel over 20 units with dy/dx under √3, that is, within
			// 60° of horizontal. For dx 30, dy 10 the ratio is 0.33, so a drag starts at once. For
			// dx 30, dy 60 the ratio is 2, so it does not.
			float distanceX = System.Math.Abs( this.beganPostion.x - pos.x );
			float distanceY = System.Math.Abs( this.beganPostion.y - pos.y );
			
			bool miss = false;

			if ( distanceX > 20.0f )
			{
				if( ( distanceY / distanceX ) < Mathf.Sqrt( 3.0f ) )
				{
					miss = true;
				}
			}
			
			// Without a miss, the touch must be held past 0.25 s and TouchDistance must accept pos
			// before the clone appears.
			if ( this.touchTime + 0.25f < Time.time || miss == true )
			{
				//ベース座標から離れたらドラッグ用の見た目生成
				if( this.TouchDistance( pos ) || miss == true )
				{
					this.ShowDragCard();
					
					//ドラッグ中の変数をtrueへ
	                dragMode = true;
					this.dragFlag = true;
				}
			}
			
			// Call Base
			base.OnTouchMoved(touch, pos);
		}
		
		if ( dragMode == true )
		{
			
		}
		
		// 現在のタッチ位置を記録
		nowPostion = pos;
	
		//カーソル表示
        if ( dragMode == true )
		{
			if( cardCursor != null )
			{
	            cardCursor.SetActive( true );
			}
		}
	}
	
	/// <summary>
	/// タップ終了 
	/// </summary>
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		// This returns only if the collider is inactive and this row is not dragging. A drag in
		// progress still ends even after the collider is disabled.
		if ( !activeCollider && !this.dragFlag ) return;
		
        if( this.dragFlag == true )
		{
			// Call Base
			base.OnTouchEnded(touch, pos, false);
			
			// ドラッグ中の変数をfalseに
            dragMode = false;
			this.dragFlag = false;
		}
		else
		{
			// Call Base
			base.OnTouchEnded(touch, pos, flag);
			
			Vector2 kyori	= beganPostion - pos;
			float distance	= kyori.magnitude;
			
			if ( 20.0f > distance )
			{
			}
		}
		
        //ドラッグ終了時の処理
        if ( dragCard != null )
		{
            // The clone is destroyed whether or not the touch was a drag, and the reference is
            // cleared.
            Destroy(dragCard);
            dragCard = null;
        }
        
        //カーソル非表示
        if ( cardCursor != null )
		{
            cardCursor.SetActive( false );
        }
	}
	
    public override void UpdateShowCard()
	{
		if ( null != boxCollider )
		{
			Vector3 pos 	= this.transform.position;
			float lowerside	= pos.y - boxCollider.extents.y;
			float upperSide	= pos.y + boxCollider.extents.y;
		}
	}
	
	protected void Update()
	{
		// nowPostion converts at z 0. The clone's z is then forced to -1000.
		if ( dragMode && dragCard != null )
		{
			Camera cam	= GUIManager.Instance.camera;
			Vector3 pos	= cam.ScreenToWorldPoint( nowPostion );
			pos.z = -1000;
			dragCard.transform.position = pos;
		}
	}

	//カードのフラッシュを解除する処理
    private void LeaveCardSelect()
	{
        // The flash is detached only if it hangs under this row, so another row holding it is left
        // alone.
        if ( cardSelectFlash != null
		&&   cardSelectFlash.transform != null
		&&   cardSelectFlash.transform.parent == this.transform )
		{
            cardSelectFlash.transform.parent = null;
            cardSelectFlash.transform.localPosition = new Vector3( 0, 0, -10000 );
        }
    }
	
	protected override void OnDestroy()
	{
		//フラッシュを解除
		LeaveCardSelect();
		
		// The shared dragMode is cleared only if this row started the drag. A destroyed row
		// therefore cannot leave every row blocked.
		if ( this.dragFlag )
		{
			dragMode = false;
			this.dragFlag = false;
		}
		
		if ( dragCard != null )
		{
			Destroy(dragCard);
			dragCard = null;
		}
		
		base.OnDestroy();
	}
}
