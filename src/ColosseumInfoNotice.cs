/*
 * Groups the league and PvP notices, both created empty in the constructor so they are never null
 * at first.
 */
using UnityEngine;

public class ColosseumInfoNotice
{
	private ColosseumInfoNoticeLeague league;
	private ColosseumInfoNoticePvp pvp;

	public ColosseumInfoNotice()
	{
		league = new ColosseumInfoNoticeLeague();
		pvp = new ColosseumInfoNoticePvp();
	}

	public ColosseumInfoNoticeLeague League {
		get { return league; }
		set { league = value; }
	}

	public ColosseumInfoNoticePvp Pvp {
		get { return pvp; }
		set { pvp = value; }
	}

	public void DumpLog()
	{
	}
}
