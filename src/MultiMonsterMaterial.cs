/*
 * Holds material monster assets, empty by default; DumpLogStr joins a header with the id and count
 * to each asset's log text, and Dump logs the result.
 */
using UnityEngine;

public class MultiMonsterMaterial
{
	public AssetData[]				assets;					// モンスター素材アイテム
	
	public MultiMonsterMaterial ()
	{
		assets = new AssetData[0];
	}
	
	public void Dump( int id )
	{
		Debug.Log( DumpLogStr( id ) );
	}
	
	public string DumpLogStr( int id )
	{
		string log = "## MultiMonsterMaterial[" + id + "]\n";
		log += "# assets : " + assets.Length + "\n";
		for( int i=0; i<assets.Length; ++i )
		{ log += assets[i].DumpLogStr(i); }
		return log;
	}
}
