/*
 * Unity takes only one log callback, so this fans it out: Add stores each distinct StopProc and
 * registers CallbackLog again, and CallbackLog passes every log message, stack trace and type to
 * all stored procs in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ログコールバック登録クラス
/// <para>Unity のログコールバックは一つしか登録できないため、ここで受けて登録された全てのコールバックへ配る</para>
/// </summary>
public class RegisterCallbackController
{
	public delegate void StopProc(string log, string stack, LogType type);

	private static List<StopProc> procs = new List<StopProc>();

	/// <summary>
	/// ログコールバックを Unity に登録する
	/// </summary>
	public static void Initialize()
	{
		Application.RegisterLogCallback(new Application.LogCallback(CallbackLog));
	}

	/// <summary>
	/// ログを受け取るコールバックを追加する
	/// </summary>
	public static void Add(StopProc proc)
	{
		// A proc added twice is stored once, so it gets each message only once.
		if (!procs.Contains(proc)) {
			procs.Add(proc);
		}
		Initialize();
	}

	private static void CallbackLog(string log, string stack, LogType type)
	{
		// Loops over a copy so a proc can call Add while being notified without breaking the loop.
		foreach (StopProc proc in procs.ToArray()) {
			proc(log, stack, type);
		}
	}
}
