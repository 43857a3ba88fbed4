/*
 * Maps monster rarity numbers to display labels, from 1 "N" up to 7 "LR", with 0 giving an empty
 * label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// モンスターのレアリティの文字列を管理するクラス
/// </summary>
[System.Serializable]
public static class MonsterRarityText {

    private static List<String> m_array;


    static MonsterRarityText()
    {
        //レアリティの文字列の管理
        List<String> ls = new List<string>();
        ls.Add( string.Empty ); // 0は何にも無いはず
        ls.Add("N");//1
        ls.Add("NN");//2
        ls.Add("R");//3
        ls.Add("RR");//4
        ls.Add("SR");//5
        ls.Add("SSR");//6
        ls.Add("LR");//7
        m_array = ls;
    }

    /// <summary>
    /// _rarityを渡すと指定したRarityテキストを返す
    /// </summary>
    public static string GetText(int _rarity)
	{
		// Values below 0 or above 7 return an empty string, the same as 0.
		if (_rarity < 0 || m_array.Count <= _rarity)
		{
			return string.Empty;
		}
		return m_array[_rarity];
	}
}
