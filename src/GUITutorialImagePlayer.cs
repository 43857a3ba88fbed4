/*
 * Shows a tutorial's child images one at a time, in hierarchy order. Awake collects the children
 * and shows only the first. Each touch after a release moves to the next image. After the last
 * image it reports 0 through onComplete and destroys its own object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルの絵を 1 枚ずつ見せる。子が 1 枚ずつの絵で、画面に触るたびに次の絵へ進み、
/// 最後の絵の次で onComplete(0) を呼んで自分を破棄する。
/// </summary>
public class GUITutorialImagePlayer : MonoBehaviour
{
	public event Action<int> onComplete;

	private List<GameObject> pages = new List<GameObject>();
	private int page = 0;
	private bool touchReleased = false;

	private void Awake()
	{
		foreach (Transform child in transform) {
			pages.Add(child.gameObject);
		}
		ShowPage();
	}

	private void ShowPage()
	{
		for (int i = 0; i < pages.Count; i++) {
			pages[i].SetActive(i == page);
		}
	}

	private void Update()
	{
		// 開いた時に触れていた指では進めない。
		if (!GUIManager.someOneTouch) {
			touchReleased = true;
			return;
		}
		if (!touchReleased) {
			return;
		}
		page++;
		if (page < pages.Count) {
			ShowPage();
			return;
		}
		if (onComplete != null) {
			onComplete(0);
		}
		Destroy(gameObject);
	}
}
