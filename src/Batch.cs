/*
 * Shows a numeric badge: zero hides the object, and any other value shows it, writes the digits
 * into the font and swaps the badge sprite by digit count.
 */
using UnityEngine;

public class Batch : GameBehaviour
{
	int					        num					= 0;									// バッジ数	
	[SerializeField]exSpriteFont		        numFont;								// バッジ数テキスト
	
	public int Num
	{
		set{ SetNum(value); }
	}
	
	/// <summary>
	/// バッジ数を設定する
	/// </summary>
	void SetNum(int n)
	{
		if (n == 0)
		{
			this.gameObject.SetActive(false);
			return;
		}
		
		this.gameObject.SetActive(true);
		
		string numString = n.ToString();
		string badgeImg  = string.Empty;
		// The sprite depends on the length of the text: 7 gives _01, 42 or -5 gives _02 (the minus
		// sign counts), and 150 gives _03.
		if (numString.Length == 1)
			badgeImg = "CommonUI01_badge_01";
		else if (numString.Length == 2)
			badgeImg = "CommonUI01_badge_02";
		else
			badgeImg = "CommonUI01_badge_03";
		
		// num is only updated on nonzero input, because zero returns early.
		num = n;
		numFont.text = numString;
		exSprite		sprite = this.gameObject.GetComponent<exSprite>();
		Ex2DUtil.ChangeSpriteExSprite(sprite, badgeImg);
	}
}
