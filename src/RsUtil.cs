using System.Collections.Generic;

/// <summary>
/// 汎用処理. A List used as a first-in first-out queue (UIMultiRoomDialog keeps its permit
/// requests in one, and reads its Count).
/// </summary>
public static class RsUtil
{
	public static void Enqueue<T>(List<T> queue, T item)
	{
		queue.Add(item);
	}

	/// <summary>
	/// Takes the oldest entry out; an empty queue gives default(T).
	/// </summary>
	public static T Dequeue<T>(List<T> queue)
	{
		if (queue == null || queue.Count <= 0) {
			return default(T);
		}
		T item = queue[0];
		queue.RemoveAt(0);
		return item;
	}
}
