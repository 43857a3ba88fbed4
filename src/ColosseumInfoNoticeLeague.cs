/*
 * Wraps an array of league notice items, starting as an empty array.
 */
using UnityEngine;

public class ColosseumInfoNoticeLeague
{
	private ColosseumInfoNoticeLeagueItem[] items;

	public ColosseumInfoNoticeLeague()
	{
		items = new ColosseumInfoNoticeLeagueItem[0];
	}

	public ColosseumInfoNoticeLeagueItem[] Items {
		get { return items; }
		set { items = value; }
	}

	public void DumpLog()
	{
	}
}
