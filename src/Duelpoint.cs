/*
 * Shows a number on a badge. Zero hides the badge. Any other value sets the text and chooses a
 * badge sprite by how many characters the number prints as.
 */
using UnityEngine;

/// <summary>
/// バッジ上の数値表示.
/// </summary>
public class Duelpoint : GameBehaviour
{
	private int num;

	[SerializeField]
	private exSpriteFont numFont;

	public int Num
	{
		set
		{
			SetNum(value);
		}
	}


	private void SetNum(int n)
	{
		if (n == 0)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		string str = n.ToString();
		string spName = string.Empty;
		// This counts characters, not digits. 7 gives badge_01, 42 gives badge_02 and 150 gives
		// badge_03, but -5 prints as "-5" and also gives badge_02.
		if (str.Length == 1)
		{
			spName = "CommonUI01_badge_01";
		}
		else
		if (str.Length == 2)
		{
			spName = "CommonUI01_badge_02";
		}
		else
		{
			spName = "CommonUI01_badge_03";
		}

		num = n;
		numFont.text = str;

		exSprite sp = gameObject.GetComponent<exSprite>();
		Ex2DUtil.ChangeSpriteExSprite(sp, spName);
	}
}
