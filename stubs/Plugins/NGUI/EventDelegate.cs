// Stand-in of the NGUI library: EventDelegate, a callback (a delegate, or a method named on a target with one argument) kept in lists and run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;
	object[] mParameters;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
	{
		mTarget = target;
		mMethodName = methodName;
		mParameters = parameters;
	}

	public bool Execute()
	{
		if (mCallback != null) {
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) {
			return false;
		}
		int count = mParameters != null ? mParameters.Length : 0;
		for (Type type = mTarget.GetType(); type != null; type = type.BaseType) {
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				ParameterInfo[] pi = m.GetParameters();
				if (m.Name != mMethodName || pi.Length != count) {
					continue;
				}
				object[] args = new object[count];
				for (int i = 0; i < count; ++i) {
					object a = mParameters[i];
					Type want = pi[i].ParameterType;
					args[i] = a == null || want.IsInstanceOfType(a) ? a : want.IsEnum ? Enum.ToObject(want, a) : Convert.ChangeType(a, want);
				}
				m.Invoke(mTarget, args);
				return true;
			}
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) {
			return;
		}
		// a callback may change the list, so it runs over a copy
		foreach (EventDelegate del in list.ToArray()) {
			if (del == null) {
				continue;
			}
			del.Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		list.Add(ev);
	}

	// the list then holds this callback alone
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}
