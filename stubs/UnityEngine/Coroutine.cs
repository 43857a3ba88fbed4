// Stand-in of the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int lastFrame;
		float resumeTime;
		bool endOfFrame;
		object waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			root = routine;
			stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine) { return root == routine || stack.Contains(routine); }

		internal bool Ready(bool atEndOfFrame)
		{
			if (done) return false;
			if (!Object.Alive(owner)) { done = true; return false; }
			if (endOfFrame) return atEndOfFrame;
			if (atEndOfFrame || Time.frameCount <= lastFrame || Time.time < resumeTime) return false;
			if (waitingFor is Coroutine c) return c.done;
			if (waitingFor is WWW w) return w.isDone;
			if (waitingFor is AsyncOperation a) return a.isDone;
			return true;
		}

		// runs until the next yield; a yielded IEnumerator runs inside this one
		internal void Advance()
		{
			endOfFrame = false;
			waitingFor = null;
			resumeTime = 0f;
			while (!done)
			{
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e, owner);
					done = true;
					return;
				}
				if (done) return;
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				lastFrame = Time.frameCount;
				if (y is WaitForSeconds ws) resumeTime = Time.time + ws.seconds;
				else if (y is WaitForEndOfFrame) endOfFrame = true;
				else waitingFor = y;
				return;
			}
		}
	}
}
