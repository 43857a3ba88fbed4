using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using UnityEngine;

public class Misc
{
	//////////////////////////////
	public static int[] DuplicateData(int[] aData)
	{
		// Element-wise copy. A null array throws.
		int[] aNewData = new int[aData.Length];
		for(int i = 0; i < aData.Length; i++)
		{
			aNewData[i] = aData[i];
		}
		
		return aNewData;
	}
	
	public static int[][] DuplicateData(int[][] aaData)
	{
		// Each row is copied, so editing the copy never changes the source; a null row throws.
		int[][] aaNewData = new int[aaData.Length][];
		
		for(int i = 0; i < aaData.Length; i++)
		{
			aaNewData[i] = DuplicateData(aaData[i]);
		}
		
		return aaNewData;
	}
	
	//////////////////////////////
	
	/// <summary>
	/// Adjusts the duplicated return code.
	/// </summary>
	/// <returns>The duplicated return code.</returns>
	/// <param name='str'>String.</param>
	public static string AdjustDuplicatedReturnCode(string str)
	{
		// Replace does not overlap matches, so one pass only halves runs: four newlines become
		// two, and three become two.
		return str.Replace(s_oStrDuplicatedReturnCode, s_oStrReturnCode);
	}

	/// <summary>
	/// Adjusts the return key word.
	/// </summary>
	/// <returns>The return key word.</returns>
	/// <param name='str'>String.</param>
	public static string AdjustReturnKeyWord(string str)
	{
		// Real newlines go first so that only the '|' and full-width '｜' markers become breaks.
		// Running this after the marker replacement would strip the new breaks as well.
		str = str.Replace(s_oStrReturnCode, string.Empty);
		
		str = str.Replace(s_oStrReturnKeyWord, s_oStrReturnCode);
		str = str.Replace(s_oStrReturnkeyWordW, s_oStrReturnCode);
		
		return str;
	}
	
	/// <summary>
	/// Inserts line feeds so that no line is wider than the given number of characters.
	/// </summary>
	/// <returns>The wrapped string.</returns>
	/// <param name='_str'>String.</param>
	/// <param name='_lineChar'>調整する文字の最大数</param>
	/// <param name='_maxChar'>処理する最大文字数 (0以下なら無制限)</param>
	public static string AdjustReturnLineFeed(string _str, int _lineChar = 20, int _maxChar = -1)
	{
		// Width units: a character of 2 or more UTF-8 bytes counts 2, a 1-byte character 1.5. A
		// break goes in before a character once the width reaches _lineChar*2. Example with
		// _lineChar 20, limit 40: 20 wide characters per line, or 27 ASCII (26 give 39, 27 give
		// 40.5).
		float total_width = 0;
		string work = string.Empty;
		System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
		
		for(int lp = 0; lp < _str.Length; lp++){
			// _maxChar counts source characters, newlines included; 0 or below means no limit.
			if(0 < _maxChar && _maxChar <= lp){
				break;
			}
			// Existing newlines are kept and restart the width count; no break is ever added after
			// the last character.
			if(_str[lp] == '\n'){
				total_width = 0;
				work += s_oStrReturnCode;
			}else{
				if(total_width >= _lineChar*2){
					total_width = 0;
					work += s_oStrReturnCode;
				}
				work += _str[lp];
				
				// 文字数取得
				if(enc.GetByteCount(string.Empty + _str[lp]) >= 2) {
					total_width += 2;
				}else{
					// 半角
					total_width += 1.5f;
				}
			}
		}
		
		return work;
	}
	
	/// <summary>
	/// Autos the line feed.
	/// </summary>
	/// <param name="pIn">引数1 in.</param>
	/// <param name="pOut">引数2 out.</param>
	/// <param name="sCHECKLINE">調整する文字の最大数 CH eC kLINE.</param>
	/// <param name="sLIMIT">処理する最大文字数</param>
	public static void AutoLineFeed(string pIn, out string pOut, int sCHECKLINE, int sLIMIT = 50) {
		float total_width = 0;
		string work = string.Empty;
		
		for(int lp = 0; lp < pIn.Length; lp++){
			/// Max Character 50
			if(lp >= sLIMIT){
				MonoBehaviour.print("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}
			/// 改行文字は飛ばす
			if(pIn[lp] == '\n'){
				total_width = 0;
			}else{
				if(total_width >= sCHECKLINE*2){
					total_width = 0;
					work += "\n";
				}
				
				// 文字数取得
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
				int byteCount = enc.GetByteCount("" + pIn[lp]);
				if(byteCount >= 2) {
					total_width += 2;
				}else{
					// 半角
					total_width += 1.5f;
				}
				work += pIn[lp];
			}
		}
		
		pOut = work;
	}
	
	/// <summary>
	/// Adjusts the delete return key word.
	/// </summary>
	/// <returns>The delete return key word.</returns>
	/// <param name='str'>String.</param>
	public static string AdjustDeleteReturnKeyWord(string str)
	{
		str = str.Replace(s_oStrReturnCode, string.Empty);
		
		str = str.Replace(s_oStrReturnKeyWord, string.Empty);
		str = str.Replace(s_oStrReturnkeyWordW, string.Empty);
		
		return str;
	}
	
	/// <summary>
	/// Decodes the unicode.
	/// </summary>
	/// <returns>The unicode.</returns>
	/// <param name='str'>String.</param>
	public static string DecodeUnicode(string str)
	{
		return Regex.Unescape(str);
	}
	
	/// <summary>
	/// Adjusts the keyward color.
	/// </summary>
	/// <returns>The keyward color.</returns>
	/// <param name='str'>String.</param>
	/// <param name='type'>Type.</param>
	/// <param name='color'>Color.</param>
	public static string AdjustKeywardColor(string str, int type, string color)
	{
		string strChangeStart = string.Empty;
		string strChangeEnd = string.Empty;
		
		// Any other type leaves both parts empty, so the { } markers are simply removed. The
		// colour is given as hex without '#'.
		switch(type){
			case TEXT_TYPE_NGUI:
				strChangeStart = "[" + color + "]";
				strChangeEnd = "[-]";
				break;
			case TEXT_TYPE_TEXT_MESH:
				strChangeStart = "<color=#" + color + ">";
				strChangeEnd = "</color>";
				break;
		}
		
		str = str.Replace(s_oStrColorChangeStart, strChangeStart);
		str = str.Replace(s_oStrColorChangeEnd, strChangeEnd);
		
		return str;
	}
	
	/// <summary>
	/// Adjusts the keyward color.
	/// </summary>
	/// <returns>The keyward color.</returns>
	/// <param name='str'>String.</param>
	public static string AdjustKeywardColorForNgui(string str, string color = "FF0000") {
		return(AdjustKeywardColor(str, TEXT_TYPE_NGUI, color));
	}
	
	/// <summary>
	/// Adjusts the keyward color.
	/// </summary>
	/// <returns>The keyward color.</returns>
	/// <param name='str'>String.</param>
	public static string AdjustKeywardColorForTextMesh(string str, string color = "FF0000") {
		return(AdjustKeywardColor(str, TEXT_TYPE_TEXT_MESH, color));
	}
	
	/// <summary>
	/// Adjusts the description for skill icon.
	/// </summary>
	/// <returns>The description for skill icon.</returns>
	/// <param name='str'>String.</param>
	/// <param name='iconId'>Icon identifier.</param>
	public static string AdjusDescriptionForSkillIcon(string str, out int iconId)
	{
		int posStart = str.IndexOf(s_oStrSkillIconStart);
		int posEnd = str.IndexOf(s_oStrSkillIconEnd);
		
		iconId = 0;
		
		// Applies only when the text starts with '[' and the first ']' anywhere is at index 2 or
		// later. Example: "[12]Fire" gives iconId 12 and the rest padded with five full-width and
		// two half-width spaces. A non-numeric tag leaves the text as is and iconId 0.
		if(posStart == 0 && posEnd >= 2)
		{
			string strSkillIconId = str.Substring(1, posEnd - 1);
			
			int id = 0;
			if(int.TryParse(strSkillIconId, out id))
			{
				str = "　　　　　  " + str.Substring(posEnd + 1);
				
				iconId = id;
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// Adjusts the description for monster attribute.
	/// </summary>
	/// <returns>The description for monster attribute.</returns>
	/// <param name='str'>String.</param>
	/// <param name='iconId'>Icon identifier.</param>
	public static string AdjusDescriptionForMonsterAttribute(string str, out int iconId)
	{
		int posStart = str.IndexOf(s_oStrSkillIconStart);
		int posEnd = str.IndexOf(s_oStrSkillIconEnd);
        Debug.Log("AdjusDescriptionForMonsterAttribute - posStart : " + posStart);
        Debug.Log("AdjusDescriptionForMonsterAttribute - posEnd : " + posEnd);

		iconId = 0;
		
		// Same tag rule as the skill icon version, but the tag is removed with no padding.
		if(posStart == 0 && posEnd >= 2)
		{
			string strSkillIconId = str.Substring(1, posEnd - 1);
			
			int id = 0;
			if(int.TryParse(strSkillIconId, out id))
			{
				str = "" + str.Substring(posEnd + 1);
				
				iconId = id;
			}
		}
		
		return str;
	}
	
	public static string AdjustCommaForNumberString(string str)
	{
		string retstr = string.Empty;
		int cntThreeDigit = 0;
		
		char[] tmpl = str.ToCharArray();
		
		//1の位から順に3桁毎にコンマを挿入する
		for( int i = tmpl.Length - 1; i >= 0; i--)
		{
			//数値か？である
			if(tmpl[i] >= '0' && tmpl[i] <= '9')
			{
				//3桁ごとにコンマを足す
				if(cntThreeDigit >= 3){
					retstr = "," + retstr;
					cntThreeDigit = 1;
				}else{
					cntThreeDigit ++;
				}
			}else{
				//数値が途切れたら、カウントをリセット
				cntThreeDigit = 0;
			}
			
			retstr = tmpl[i] + retstr;
		}
		
		return retstr;
	}	
	
	
	public static string EncodeForJsonString(string str) {
		// Swaps '"' and '\' for full-width look-alikes. Decoding turns every full-width look-alike
		// back, including ones that were in the text to begin with.
		foreach( KeyValuePair<string, string> keyValue in s_oDictEncodeList )
		{
			str = str.Replace(keyValue.Key, keyValue.Value);
		}
		
		return str;
	}
	
	public static string DecodeForJsonString(string str) {
		foreach( KeyValuePair<string, string> keyValue in s_oDictEncodeList )
		{
			str = str.Replace(keyValue.Value, keyValue.Key);
		}
		
		return str;
	}
	
	#region Constant

	private const int TEXT_TYPE_NGUI     = 0;
	private const int TEXT_TYPE_TEXT_MESH = 1;
	
	private static string s_oStrColorChangeStart = "{";
	private static string s_oStrColorChangeEnd = "}";
	private static string s_oStrSkillIconStart = "[";
	private static string s_oStrSkillIconEnd = "]";
	private static string s_oStrReturnCode = "\n";
	private static string s_oStrReturnKeyWord = "|";
	private static string s_oStrReturnkeyWordW = "｜";
	
	private static string s_oStrDuplicatedReturnCode = "\n\n";
	
	private static Dictionary<string, string> s_oDictEncodeList = new Dictionary<string, string>
																	{
																		{"\"", "”"},
																		{"\\", "＼"},
																	};
	
	#endregion
}
