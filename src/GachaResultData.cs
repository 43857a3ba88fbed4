/*
 * Wraps the monsters from one draw; the array starts empty rather than null, so it can be iterated
 * at once.
 */
using UnityEngine;

public class GachaResultData {
    
	private GachaResultItem[] gachaResultItems;
	
	public GachaResultData(){
		gachaResultItems = new GachaResultItem[0];
	}
	
	public GachaResultItem[] GachaResultItems{ get{return gachaResultItems;} set{gachaResultItems = value;} }
	
	public void DumpLog(int id) {
	}
}
