/*
 * Holds colosseum information: a notice, the ids of action and auto skills listed as invalid, the
 * league points needed next, and an unknown defense history. DumpLog does nothing.
 */
using UnityEngine;

public class ColosseumInfo
{
	private ColosseumInfoNotice notice;
	private int[] invalidActionSkillIds;
	private int[] invalidAutoSkillIds;
	/// <summary>
	/// This array is not set in the constructor, so it stays null until assigned, unlike the two
	/// skill id arrays.
	/// </summary>
	private int[] nextNeedLeaguePoints;
	private ColosseumLeagueUnknownHistory unknownLeagueHistoryDefense;

	public ColosseumInfo()
	{
		notice = new ColosseumInfoNotice();
		invalidActionSkillIds = new int[0];
		invalidAutoSkillIds = new int[0];
		unknownLeagueHistoryDefense = new ColosseumLeagueUnknownHistory();
	}

	public ColosseumInfoNotice Notice {
		get { return notice; }
		set { notice = value; }
	}

	public int[] InvalidActionSkillIds {
		get { return invalidActionSkillIds; }
		set { invalidActionSkillIds = value; }
	}

	public int[] InvalidAutoSkillIds {
		get { return invalidAutoSkillIds; }
		set { invalidAutoSkillIds = value; }
	}

	public int[] NextNeedLeaguePoints {
		get { return nextNeedLeaguePoints; }
		set { nextNeedLeaguePoints = value; }
	}

	public ColosseumLeagueUnknownHistory UnknownLeagueHistoryDefense {
		get { return unknownLeagueHistoryDefense; }
		set { unknownLeagueHistoryDefense = value; }
	}

	public void DumpLog()
	{
	}
}
