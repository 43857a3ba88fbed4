using System;
using UnityEngine;

/// <summary>
/// Holds one talk entry: FUKIDASHI_TYPE, text, an int callback and counters.
/// </summary>
public class TalkData {
	public FUKIDASHI_TYPE 	fukidashi_type;
	public string 			text;
	public	Action<int>	action;
	public	int			seq;
	public	int			ct;
	public	int			curNum;
	public	int			ctDis;
}
