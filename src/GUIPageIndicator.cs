/*
 * Lays out one dot per page from a template child and highlights the current page's dot through
 * its colour and a slightly larger scale. SetUp rebuilds the row, and Refresh only restyles it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ページの数だけ点を並べ、今のページの点を明るくする ("Util/PageIndicator")。
/// 最初の子を点のひな形にして複製する。
/// </summary>
public class GUIPageIndicator : MonoBehaviour
{
	public Color activeColor = new Color(1f, 1f, 1f, 1f);
	public Color inactiveColor = new Color(0.4f, 0.4f, 0.4f, 1f);

	private List<GameObject> dots = new List<GameObject>();
	/// <summary>
	/// count 個の点を space の間隔で並べ (center なら中央揃え)、current を選ぶ。
	/// </summary>
	public void SetUp(int count, int current, bool center, float space)
	{
		// The first child is the template and is reused as dot 0, so it survives rebuilds while
		// the other dots from the last call are destroyed.
		GameObject template = transform.childCount > 0 ? transform.GetChild(0).gameObject : null;
		foreach (GameObject dot in dots) {
			if (dot != template) {
				Destroy(dot);
			}
		}
		dots.Clear();
		if (template == null) {
			template = new GameObject("Dot");
			template.transform.parent = transform;
		}
		float x = center ? -(count - 1) * space / 2f : 0f;
		for (int i = 0; i < count; i++) {
			// Copies take the template's components, so a sprite on the template appears on every
			// dot.
			GameObject dot = i == 0 ? template : Instantiate(template) as GameObject;
			dot.name = "Dot" + i;
			dot.transform.parent = transform;
			// With center, a count of 3 and a space of 20, x runs -20, 0 and 20.
			dot.transform.localPosition = new Vector3(x, 0f, template.transform.localPosition.z);
			dot.SetActive(true);
			dots.Add(dot);
			x += space;
		}
		if (count == 0) {
			// With no pages, the template is kept but hidden.
			template.SetActive(false);
		}
		Refresh(current);
	}

	/// <summary>
	/// current のページの点を明るく、他を暗くする。
	/// </summary>
	public void Refresh(int current)
	{
		for (int i = 0; i < dots.Count; i++) {
			exSprite sprite = dots[i].GetComponent<exSprite>();
			if (sprite != null) {
				// A current index outside 0 to count-1 leaves every dot dim.
				sprite.color = i == current ? activeColor : inactiveColor;
			}
			dots[i].transform.localScale = i == current ? new Vector3(1.2f, 1.2f, 1f) : new Vector3(1f, 1f, 1f);
		}
	}
}
