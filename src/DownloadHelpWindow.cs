/*
 * Cycles a title text and a sprite through a serialized list of entries on a fixed timer. Start
 * looks up the text and sprite components, then starts a coroutine that shows the next entry at
 * once and again every Interval seconds, forever.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class DownloadHelpWindowNode
{
	public string Title;
	public string SpriteName;
}

[Serializable]
public class DownloadHelpWindow : MonoBehaviour
{
	[SerializeField] GameObject TitleObject;
	GameStringsFont TitleFont;

	[SerializeField] GameObject SpriteObject;
	exSprite Sp;

	[SerializeField] DownloadHelpWindowNode[] FirstLists;

	[SerializeField] float Interval = 6.0f;

	/// <summary>
	/// Starts at -1 so the first advance lands on entry 0.
	/// </summary>
	int Index = -1;

	void Start()
	{
		if(TitleObject != null)
		{
			TitleFont = TitleObject.GetComponent<GameStringsFont>();
		}

		if(SpriteObject != null)
		{
			Sp = SpriteObject.GetComponent<exSprite>();
		}

		StartCoroutine("UpdateCoroutine");
	}

	IEnumerator UpdateCoroutine()
	{
		while(true)
		{
			UpdateHelpWindow(FirstLists);

			yield return new WaitForSeconds(Interval);
		}
	}

	// リストを常に切り替える
	void UpdateHelpWindow(DownloadHelpWindowNode[] InLists)
	{
		// Wraps around the list: with 3 entries, Index runs 0, 1, 2, 0, and so on. An empty array
		// makes this modulo throw.
		Index = (Index + 1) % InLists.Length;

		TitleFont.text = InLists[Index].Title;
		Ex2DUtil.ChangeSpriteExSprite(Sp, InLists[Index].SpriteName);
	}
}
