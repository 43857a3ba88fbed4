/*
 * Tracks a promotion deadline countdown on the client. FixtimeForPromotionDeadline must run after
 * PromitionDeadlineSec is set: it records an absolute end point on Unity's realtime clock and an
 * initial remaining time. UpdateOnClient then recomputes the remaining time from that end point on
 * each call. timeForPromotionDeadlineRestText treats the remaining value as seconds and formats it
 * as hh:mm:ss.
 */
using UnityEngine;
using System;

public class ColosseumLeaguePromotionLimit
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int					PromitionDeadlineSec { get { return this.promitionDeadlineSec; } set { this.promitionDeadlineSec = value; } }
	public int					TimeForPromotionDeadline { get { return this.timeForPromotionDeadline; } set { this.timeForPromotionDeadline = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int					promitionDeadlineSec;			// 昇格期限(残り秒)
	/// <summary>
	/// Absolute end time in whole seconds of Time.realtimeSinceStartup; 0 means no countdown is
	/// running.
	/// </summary>
	private int					timeForPromotionDeadlineFull;
	private int					timeForPromotionDeadline;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeaguePromotionLimit()
	{
		this.promitionDeadlineSec		= 0;
		this.timeForPromotionDeadlineFull = 0;
		this.timeForPromotionDeadline	= 0;
	}

	/// <summary>
	/// Splits the value into hours, minutes and seconds, each clamped at zero and padded to two
	/// digits; for example 3725 gives 01:02:05. Hours are not capped, so 360000 gives 100:00:00,
	/// and any negative value gives 00:00:00.
	/// </summary>
	public String timeForPromotionDeadlineRestText
	{
		get
		{
			int	work = this.timeForPromotionDeadline;
			String	h;
			String	m;
			String	s;
	
			int	restHour	= (int)(work/3600);
			if ( restHour < 0 ) restHour = 0;
			work	-= restHour * 3600;
	
			int	restMinute	= (int)(work/60);
			if ( restMinute < 0 ) restMinute = 0;
			work	-= restMinute * 60;
	
			int	restSecond	= (int)(work);
			if ( restSecond < 0 ) restSecond = 0;
	
			h	= restHour.ToString( "00" );
			m	= restMinute.ToString( "00" );
			s	= restSecond.ToString( "00" );	
			return h + ":" + m + ":" + s;
		}
	}
	public void FixtimeForPromotionDeadline()
	{
		if ( PromitionDeadlineSec <= 0 )
		{
			this.timeForPromotionDeadlineFull = 0;
			TimeForPromotionDeadline = 0;
		}
		else
		{
			// The cast drops the fraction of the realtime clock before the remaining seconds are
			// added; for example 12.7 seconds since startup plus 600 gives an end point of 612.
			this.timeForPromotionDeadlineFull = (int)Time.realtimeSinceStartup + PromitionDeadlineSec;
			TimeForPromotionDeadline = CalcUser.CalcPromotionDeadlineRestTime( PromitionDeadlineSec );
		}
	}
	public void UpdateOnClient( float deltaTime )
	{
		// Does nothing until FixtimeForPromotionDeadline has set a positive end point. Once the
		// end point passes, both values drop to 0 and later calls stop updating.
		if( this.timeForPromotionDeadlineFull > 0 )
		{
			int timeForPromotionDeadlineFull_sec = this.timeForPromotionDeadlineFull - (int)Time.realtimeSinceStartup;
	
			if ( timeForPromotionDeadlineFull_sec <= 0)
			{
				this.timeForPromotionDeadline = 0;
				this.timeForPromotionDeadlineFull = 0;
			}
			else
			{
				this.timeForPromotionDeadline = CalcUser.CalcPromotionDeadlineRestTime( timeForPromotionDeadlineFull_sec );
			}
		}
	}
	//====================================================================================
	/*!
	@brief	デバッグプリント
	@param	なし
	@retval	戻り値	なし
	*/
	public void DumpLog()
	{
	}
}
