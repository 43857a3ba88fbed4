/*
 * Keeps cookbook page state in static fields, so list parts can read or clear it without a
 * reference to the screen. The Get methods return those shared arrays and the list as they are,
 * and the back key clears both flags and returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenCookbookPage : GUIBehavior<GUIScreenCookbookPage>
{
	 		public static int[] scrollcode;
	 		public static int[] listindex;
			public static int[] rareCounts;
			
			public static List<MonsterParameter> monster;
			public static bool startFlag = false;
			public static bool detailload = false;

	
	

	// ListPart用のControlメソッド--図鑑
	public List<MonsterParameter> GetListData(){
		
		return monster;
	
	}
	public int[] GetListCount(){
		
		return rareCounts;
	
	}
	public int[] GetListIndex(){
		
		return listindex;
	
	}
	public int[] GetScrollCode(){
		
		return scrollcode;
	
	}

	public override bool OnBackKeyPress(){
			startFlag = false;
			detailload = false;
			return false;
	}
}
