// Stand-in of the NGUI library: UIGrid, which lays its children out in cells, and UIScrollView, UICenterOnChild and UIWrapContent, which move a list of children.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	// the active children in their order under the grid
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i) {
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) {
				list.Add(child);
			}
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	// puts child i in its cell: along the line, then to the next line after maxPerLine
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i) {
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = list[i].localPosition;
			if (arrangement == Arrangement.Horizontal) {
				pos.x = along * cellWidth;
				pos.y = -line * cellHeight;
			} else {
				pos.x = line * cellWidth;
				pos.y = -along * cellHeight;
			}
			list[i].localPosition = pos;
		}
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow) {
			Reposition();
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	// back to the start of the list
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	// moves this list so that target comes to the centre of the list's parent, and tells onCenter
	public void CenterOn(Transform target)
	{
		if (target == null) {
			return;
		}
		Transform list = transform;
		Vector3 offset = list.parent != null ? list.parent.InverseTransformPoint(target.position) : target.position;
		list.localPosition -= new Vector3(offset.x, offset.y, 0f);
		if (onCenter != null) {
			onCenter(target.gameObject);
		}
	}
}

public class UIWrapContent : MonoBehaviour
{
	// orders the children by name and lays them out again
	public void SortAlphabetically()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i) {
			list.Add(transform.GetChild(i));
		}
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; ++i) {
			list[i].SetSiblingIndex(i);
		}
	}
}
