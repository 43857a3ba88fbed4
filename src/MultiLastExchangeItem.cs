/*
 * Wraps the final exchange item's AssetData array; GetItem returns the first entry, so it needs at
 * least one item, and the default array is empty.
 */
using UnityEngine;

public class MultiLastExchangeItem
{
	public AssetData[]					items;
	
	
	public MultiLastExchangeItem ()
	{
		items = new AssetData[0];
	}
	
	public void DumpLog()
	{
		Debug.Log( DumpLogStr() );
	}
	
	/// <summary> ログ文字列 </summary>
	public string DumpLogStr()
	{
		string log = "MultiLastExchangeItem\n";
		log += "# items num = " + items.Length;
		for( int i=0; i<items.Length; ++i ) { log += items[i].DumpLogStr( i ); }
		return log;
	}
	
	public AssetData GetItem()
	{
		return items[0];
	}
}
