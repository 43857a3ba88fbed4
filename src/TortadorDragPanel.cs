/*
 * Moves three page GameObjects side by side along x as a swipeable panel. The owner must call Init
 * to record each panel's home x and then call Update every frame. While the panels are idle,
 * dragging the mouse moves all three by the horizontal mouse delta, each clamped to within
 * DragLimit of its home. When the button is released, the panels animate to the next page, the
 * previous page or back to rest, depending on how far the current panel moved and how long the
 * button was held. When an animation ends, ResetPanel snaps every panel back to its home x. The
 * reach-end flag then reports which animation finished, for that frame only.
 */
using UnityEngine;

/// <summary>
/// TOP画面用パネル
/// NowPanel,NextPanel,PrevPanelを移動させます
/// </summary>
public class TortadorDragPanel
{
	/// <summary>
	/// If the button is released before this many frames, any movement at all counts as a swipe.
	/// Once the hold reaches this cap, a release needs to pass FixLimit.
	/// </summary>
	const int sHOLD_LENGTH				= 20;										//OriginalHit状態にするためのメッシュボタン長押し検知フレームの長さ
	/// <summary>
	/// Also the default FixLimit, and the threshold above which GetPanelSpeedByDistance stops
	/// halving.
	/// </summary>
	const float fDISTANCE_LIMIT_FOR_GETSPEED = 200;									//リミットを超えると移動方法が変化。倍率をかける。

	/// <summary>
	/// アニメーションタイプ
	/// </summary>
	public enum eANIM_TYPE
	{
		/// <summary>
		/// Animate compares m_sAnimType with 0, 1 and 2, so these members must keep this order.
		/// </summary>
		NEXT,
		PREV,
		FIX,
	}

	public GameObject PanelNow;														//画面移動させるオブジェクト（今表示されているオブジェクト）
	public GameObject PanelPrev;													//画面移動させるオブジェクト（前のオブジェクト）
	public GameObject PanelNext;													//画面移動させるオブジェクト（次のオブジェクト）

	/// <summary>
	/// Home x positions, set in Init. Drag clamping, swipe decisions and ResetPanel all measure
	/// from them.
	/// </summary>
	private float m_fPAGE_XPOS_NOW;
	private float m_fPAGE_XPOS_NEXT;
	private float m_fPAGE_XPOS_PREV;
	/// <summary>
	/// Defaults to 250. FixLimit is meant to stay below it, and Update only logs a warning when it
	/// does not.
	/// </summary>
	private float m_fParam_DragLimit;												//ドラッグできる距離リミット
	private float m_fParam_FixLimit;												//これを越えないと画面遷移しない固定リミット
	private float m_fParam_SpeedPerDistance;										//残り距離によって変化する速度の倍率

	/// <summary>
	/// Holds an eANIM_TYPE as an int.
	/// </summary>
	private int m_sAnimType;														//アニメーションタイプ
	private bool m_bIsAnimPlaying;													//アニメーションの動作状態
	/// <summary>
	/// -1 on most frames. It is 0, 1 or 2 only in the frame where the NEXT, PREV or FIX animation
	/// finishes.
	/// </summary>
	private int m_sIsAnimReachEnd;													//アニメーションが次位置まで到達したかどうか

	/// <summary>
	/// When one of these is false, a swipe in that direction plays FIX instead.
	/// </summary>
	private bool m_bEnableNext;
	private bool m_bEnablePrev;

	private Vector3 m_vMousePosPrev;												//マウスの位置情報（１フレーム前）
	private Vector3 m_vMouseDragVec;												//マウスの移動方向
	/// <summary>
	/// Reset to 0 on each press, then increased by one every frame up to sHOLD_LENGTH.
	/// </summary>
	private int m_sMouseHoldCount;													//長押し状態をチェックするためのカウンタ
	private bool m_bMouseHoldStart;                                                 //マウス長押し状態をチェック

	/// <summary>
	/// 初期化
	/// </summary>
	public TortadorDragPanel ()
	{
		m_vMouseDragVec			= new Vector3 ();
		m_vMousePosPrev			= new Vector3 ();

		m_fPAGE_XPOS_NOW		= 0.0f;
		m_fPAGE_XPOS_NEXT		= 0.0f;
		m_fPAGE_XPOS_PREV		= 0.0f;

		m_fParam_DragLimit		= 250.0f;
		m_fParam_FixLimit		= fDISTANCE_LIMIT_FOR_GETSPEED;
		m_fParam_SpeedPerDistance = 0.3f;

		m_sAnimType				= 0;
		m_sIsAnimReachEnd		= 0;
		m_bIsAnimPlaying		= false;

		m_bEnableNext           = true;
		m_bEnablePrev           = true;

		m_vMousePosPrev			= Input.mousePosition;
		m_vMouseDragVec.Set (0, 0, 0);
		m_sMouseHoldCount		= 0;
		m_bMouseHoldStart		= false;
	}


	/// <summary>
	/// PanelNow,PrevPanel,NextPanelを移動させます・Updateに置いてください
	/// </summary>
	public void Update()
	{
		//設定が不正ならアラート
		if (m_fParam_FixLimit > m_fParam_DragLimit)
		{
			// Only logs the warning and then carries on.
			Debug.Log ("--[TORTADOR_DRAG_PANEL] FixLimit Muste be < DragLimit_n Fix: " + m_fParam_FixLimit + " Drag: " + m_fParam_DragLimit);
		}

		// Reset before Animate so that the flag is set only in the frame where an animation
		// finishes.
		m_sIsAnimReachEnd	= -1;

		// Animate runs before the mouse state below is refreshed, so the drag it applies is the
		// delta stored in the previous Update.
		Animate ();

		if( Input.GetMouseButtonDown( 0 ) )
		{
			m_vMouseDragVec.Set (0, 0, 0);
			m_vMousePosPrev		= Input.mousePosition;
			m_sMouseHoldCount	= 0;
			m_bMouseHoldStart	= true;
		}
		if( Input.GetMouseButton(0))
		{
			// A delta for one frame, set to zero whenever the button is not held, so the panels
			// stop as soon as the drag stops.
			m_vMouseDragVec = Input.mousePosition - m_vMousePosPrev;
			m_vMousePosPrev = Input.mousePosition;
		}
		else
		{
			m_vMouseDragVec.Set(0, 0, 0);
			m_vMousePosPrev = Input.mousePosition;
		}
        if ( m_bMouseHoldStart )
		{
			m_sMouseHoldCount ++;
			m_sMouseHoldCount = System.Math.Min( m_sMouseHoldCount, sHOLD_LENGTH );
		}
	}

	/// <summary>
	/// 移動速度を取得
	/// </summary>
	/// <returns>The panel speed by distance.</returns>
	/// <param name="fDistance">F distance.</param>
	private float GetPanelSpeedByDistance(float fDistance)
	{
		// Halves distances up to 200, then applies the speed-per-distance multiplier (default 30%):
		// 100 gives 15, 400 gives 120, and anything below 2 is raised to 2.
		float fPanelSpeed = fDistance;
		//リミットを超えると移動方法が変化。倍率をかける。
		if (fPanelSpeed <= fDISTANCE_LIMIT_FOR_GETSPEED)
		{
			// For example, 100 is halved to 50 here, while 400 is left as it is.
			fPanelSpeed *= 0.5f;
		}
		//残り距離に倍率を掛けて最終結果を決定。
		float fSpeed = fPanelSpeed * m_fParam_SpeedPerDistance;

		//最終的な速度に技術的な最小速度を指定
		if (fSpeed <= 2)
		{
			fSpeed = 2.0f;
		}

		return fSpeed;
	}

	/// <summary>
	/// オブジェクトをアニメーション
	/// </summary>
	private void Animate ()
	{
		// Until Init has set all three panels, nothing moves.
		if( PanelNow  == null
			|| PanelNext == null
			|| PanelPrev == null )
		{
			Debug.Log ("--[TORTADOR_DRAG_PANEL] ListPages are null!!");
			return;
		}

		//アニメーションしていない状態のとき
		if (!m_bIsAnimPlaying)
		{
			Vector3 temp_panel_now  = PanelNow.transform.position;
			Vector3 temp_panel_next = PanelNext.transform.position;
			Vector3 temp_panel_prev = PanelPrev.transform.position;

			//タップを感知し画面遷移を判定
			if (Input.GetMouseButtonUp(0))
			{
				//タップのまま移動しているかどうかを確認
				//例・・・タップしてドラッグし、指を離して終了。みたいな場合NG
				//連続動作中はドラッグし続けていないと連続動作は中止
				if (m_sMouseHoldCount < sHOLD_LENGTH)
				{
					// The panel is exactly at home when neither test matches, and then no
					// animation is triggered.
					if (temp_panel_now.x < m_fPAGE_XPOS_NOW)
					{
						if (m_bEnableNext)
						{
							TriggerAnim(eANIM_TYPE.NEXT);
						}
						else
						{
							TriggerAnim (eANIM_TYPE.FIX);
						}
					}
					if (temp_panel_now.x > m_fPAGE_XPOS_NOW)
					{
						if (m_bEnablePrev)
						{
							TriggerAnim(eANIM_TYPE.PREV);
						}
						else
						{
							TriggerAnim (eANIM_TYPE.FIX);
						}
					}
				}
				//ドラッグし続けて移動していて、ドラッグ終了仕掛けた時で一定以下の移動なら元に戻し、一定以上ならドラッグ方向に移動
				else
				{
					// Worked example: with home 0 and FixLimit 200, a release at x = -150 plays
					// FIX, and a release at x = -220 plays NEXT if it is enabled.
					if((temp_panel_now.x <= m_fPAGE_XPOS_NOW + m_fParam_FixLimit && temp_panel_now.x >= m_fPAGE_XPOS_NOW - m_fParam_FixLimit))
					{
						TriggerAnim (eANIM_TYPE.FIX);
					}
					else
					{
						if (temp_panel_now.x < m_fPAGE_XPOS_NOW)
						{
							if (m_bEnableNext)
							{
								TriggerAnim(eANIM_TYPE.NEXT);
							}
							else
							{
								TriggerAnim (eANIM_TYPE.FIX);
							}
						}
						if (temp_panel_now.x > m_fPAGE_XPOS_NOW)
						{
							if (m_bEnablePrev)
							{
								TriggerAnim(eANIM_TYPE.PREV);
							}
							else
							{
								TriggerAnim (eANIM_TYPE.FIX);
							}
						}
					}
				}
			}
			else {

				// All three panels move by the same delta and are clamped by the same margin
				// around their own homes, so they stay evenly spaced.
				temp_panel_now.x	+= m_vMouseDragVec.x;
				temp_panel_next.x	+= m_vMouseDragVec.x;
				temp_panel_prev.x	+= m_vMouseDragVec.x;

				//設定したドラッグリミット拡張値まで右移動
				if( temp_panel_now.x >= m_fPAGE_XPOS_NOW + m_fParam_DragLimit)
				{
					temp_panel_now.x = m_fPAGE_XPOS_NOW + m_fParam_DragLimit;
				}
				//設定したドラッグリミット拡張値まで左移動
				if (temp_panel_now.x <= m_fPAGE_XPOS_NOW - m_fParam_DragLimit)
				{
					temp_panel_now.x = m_fPAGE_XPOS_NOW - m_fParam_DragLimit;
				}
				//設定したドラッグリミット拡張値まで右移動
				if( temp_panel_next.x >= m_fPAGE_XPOS_NEXT + m_fParam_DragLimit)
				{
					temp_panel_next.x = m_fPAGE_XPOS_NEXT + m_fParam_DragLimit;
				}
				//設定したドラッグリミット拡張値まで左移動
				if (temp_panel_next.x <= m_fPAGE_XPOS_NEXT - m_fParam_DragLimit)
				{
					temp_panel_next.x = m_fPAGE_XPOS_NEXT - m_fParam_DragLimit;
				}
				//設定したドラッグリミット拡張値まで右移動
				if( temp_panel_prev.x >= m_fPAGE_XPOS_PREV + m_fParam_DragLimit)
				{
					temp_panel_prev.x = m_fPAGE_XPOS_PREV + m_fParam_DragLimit;
				}
				//設定したドラッグリミット拡張値まで左移動
				if (temp_panel_prev.x <= m_fPAGE_XPOS_PREV - m_fParam_DragLimit)
				{
					temp_panel_prev.x = m_fPAGE_XPOS_PREV - m_fParam_DragLimit;
				}
				//適応させて最終ポジションに移動
				PanelNow.transform.position = temp_panel_now;
				PanelNext.transform.position = temp_panel_next;
				PanelPrev.transform.position = temp_panel_prev;
			}
		}
		//アニメーション遷移中の状態
		else {
			
			//パネル遷移状態
			//ここのとき全オブジェクトのヒット判定はない
			//落とす場合は慣性移動
			Vector3 temp_panel_now  = PanelNow.transform.position;
			Vector3 temp_panel_next = PanelNext.transform.position;
			Vector3 temp_panel_prev = PanelPrev.transform.position;

			if (m_sAnimType == 0)
			{
				//残り距離によってスピードを調整
				float fPanelSpeed = GetPanelSpeedByDistance (temp_panel_next.x - m_fPAGE_XPOS_NOW);

				//今見えているPageを一度左移動
				temp_panel_now.x -= fPanelSpeed;
				//次のを持ってきて真ん中で固定
				temp_panel_next.x -= fPanelSpeed;
				//左にあったPageを取り出す
				temp_panel_prev.x -= fPanelSpeed;

				//最終ポジションにやってきたとき
				//Pageを次の状態にし、座標をリセット
				if (temp_panel_next.x <= m_fPAGE_XPOS_NOW)
				{
					// Overshooting does not matter, because ResetPanel puts every panel back at
					// its home x.
					m_sIsAnimReachEnd = 0;
					ResetPanel();
					return;
				}
			}
			else if (m_sAnimType == 1)
			{
				//残り距離によってスピードを調整
				float fPanelSpeed = GetPanelSpeedByDistance (m_fPAGE_XPOS_NOW - temp_panel_prev.x);

				//今見えているPageを一度右移動
				temp_panel_now.x += fPanelSpeed;
				//左にあったPageを持ってきて真ん中で固定
				temp_panel_prev.x += fPanelSpeed;
				//右にあったPageを取り出す
				temp_panel_next.x += fPanelSpeed;

				//最終ポジションにやってきたとき
				//Pageを次の状態にし、座標をリセット
				if (temp_panel_prev.x >= m_fPAGE_XPOS_NOW)
				{
					m_sIsAnimReachEnd = 1;
					ResetPanel();
					return;
				}
			}
			else if( m_sAnimType == 2)
			{
				//残り距離を計算
				float fDistance = m_fPAGE_XPOS_NOW - temp_panel_now.x;

				//移動方向を決定
				float fDirection = Mathf.Sign(fDistance);

				//残り距離かかる速度を計算
				fDistance = Mathf.Abs(fDistance);
				float fPanelSpeed = GetPanelSpeedByDistance (fDistance);

				//Pageを移動させる
				temp_panel_now.x	+= fPanelSpeed * fDirection;
				temp_panel_next.x	+= fPanelSpeed * fDirection;
				temp_panel_prev.x	+= fPanelSpeed * fDirection;

				//元の位置付近まで戻ったら固定状態にする
				if (Mathf.Abs(temp_panel_now.x - m_fPAGE_XPOS_NOW) <= 3.0f)
				{
					m_sIsAnimReachEnd = 2;
					ResetPanel();
					return;
				}
			}

			//移動する値を最終位置に代入
			PanelNow.transform.position = temp_panel_now;
			PanelNext.transform.position = temp_panel_next;
			PanelPrev.transform.position = temp_panel_prev;	
		}
	}

	/// <summary>
	/// 設定項目を変更
	/// </summary>
	/// <param name="fDragLimit">ドラッグリミット</param>
	/// <param name="fFixLimit">固定リミット</param>
	/// <param name="fSpeedPerDist">残り距離に掛けるパメーター</param>
	public void SetParameter(float fDragLimit, float fFixLimit, float fSpeedPerDist)
	{
		// Stores the values without checking them. A FixLimit larger than DragLimit is only
		// reported by the log in Update.
		m_fParam_DragLimit = fDragLimit;
		m_fParam_FixLimit = fFixLimit;
		m_fParam_SpeedPerDistance = fSpeedPerDist;
	}
	/// <summary>
	/// パネルの移動アニメーションの設定
	/// </summary>
	/// <param name="bEnableNext"></param>
	/// <param name="bEnablePrev"></param>
	public void SetEnableAnim(bool bEnableNext, bool bEnablePrev)
	{
		// Read only when the button is released.
		m_bEnableNext = bEnableNext;
		m_bEnablePrev = bEnablePrev;
	}

	/// <summary>
	/// パネルの移動アニメーションをリセット。
	/// （基本的にPageListManager）にて使用
	/// </summary>
	public void ResetPanel ()
	{
		if( PanelNow  == null
			|| PanelNext == null
			|| PanelPrev == null )
		{
			Debug.Log ("--[TORTADOR_DRAG_PANEL] ListPages are null!!");
			return;
		}

		//ポジション　リセット
		Vector3 temp_panel_now = PanelNow.transform.position;
		Vector3 temp_panel_next = PanelNext.transform.position;
		Vector3 temp_panel_prev = PanelPrev.transform.position;
		// Only x is restored, and y and z keep their current values.
		temp_panel_now.x = m_fPAGE_XPOS_NOW;
		temp_panel_next.x = m_fPAGE_XPOS_NEXT;
		temp_panel_prev.x = m_fPAGE_XPOS_PREV;
		PanelNow.transform.position = temp_panel_now;
		PanelNext.transform.position = temp_panel_next;
		PanelPrev.transform.position = temp_panel_prev;

		//アニメーション　end
		m_bIsAnimPlaying = false;
	}


	/// <summary>
	/// アニメーションを実行
	/// </summary>
	/// <param name="eAnimType">実行したいアニメーションタイプ</param>
	public void TriggerAnim (eANIM_TYPE eAnimType)
	{
		//アニメーション　start
		m_bIsAnimPlaying = true;
		// While an animation is playing, drag input is ignored. A call during an animation
		// switches the type without restarting from home.
		m_sAnimType = (int)eAnimType;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="pNow">Now page.</param>
	/// <param name="pNext">Next page.</param>
	/// <param name="pPrev">Prev page.</param>
	public void Init (GameObject pNow, GameObject pNext, GameObject pPrev)
	{
		PanelNow = pNow;
		PanelNext = pNext;
		PanelPrev = pPrev;
		// Home positions are taken from wherever the panels are at this moment, so Init should be
		// called while they are at rest.
		m_fPAGE_XPOS_NOW = PanelNow.transform.position.x;
		m_fPAGE_XPOS_NEXT = PanelNext.transform.position.x;
		m_fPAGE_XPOS_PREV = PanelPrev.transform.position.x;
	}

	/// <summary>
	/// 現在状態の取得
	/// </summary>
	/// <returns>現在状態</returns>
	public int GetReachEndFlag ()
	{
		// Read in the same frame as the Update that set it, because the next Update puts it back
		// to -1.
		return m_sIsAnimReachEnd;
	}
}
