/*
 * Pairs a game object and a string key with either an atlas or a font, leaving the other null, so
 * callers can find entries by key.
 */
using UnityEngine;

public class UIAtlasChangeShaderItem
{
	private GameObject go;
	private string name;
	private UIAtlas atlas;
	private UIFont font;

	public UIAtlasChangeShaderItem(GameObject _go,string _name,UIAtlas _atlas)
	{
		go = _go;
		name = _name;
		atlas = _atlas;
		font = null;
	}
	
	public UIAtlasChangeShaderItem(GameObject _go,string _name,UIFont _font)
	{
		go = _go;
		name = _name;
		atlas = null;
		font = _font;
	}
	
	/// <summary>
	/// Uses string ==, so matching is ordinal and case-sensitive, and two null keys match.
	/// </summary>
	public bool IsEqualKey(string _name)
	{
		return (name == _name) ? true : false;
	}

	public GameObject Object
	{
		get { return go; }
	}
	
	public UIAtlas Atlas
	{
		get { return atlas; }
	}
	
	public UIFont Font
	{
		get { return font; }
	}
	
}
