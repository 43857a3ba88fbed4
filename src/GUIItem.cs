/*
 * Gives name-based access to the text of child GUIItem objects. GetGUIItemsDictionary gathers
 * every GUIItem under a transform keyed by GameObject name, and the text setter writes to
 * whichever text component Awake cached.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class ItemsDictionary
{
	private Dictionary<string,GUIItem> item = new Dictionary<string,GUIItem>();
	
	public void Add(string s, GUIItem it)
	{
		this.item.Add(s, it);
	}
	
	public GUIItem this[string s]{
		get {
			if(this.item.ContainsKey(s))
			{
				return this.item[s];
			}
			// A missing name returns the GUIManager's nullItem rather than throwing.
			return Singleton<GUIManager>.Instance.nullItem;
		}
		set {
			this.item[s] = value;
		}
	}
}

[ExecuteInEditMode]
[AddComponentMenu("ex2D Helper/GUI Item")]
public class GUIItem : GameBehaviour
{
	protected exSpriteFont spriteFont;
	protected TextMesh textMesh;

	public static ItemsDictionary GetGUIItemsDictionary(Transform tran)
	{
		Debug.Log("GetGUIItemsDictionary(Transform tran)");
		ItemsDictionary dictionary = new ItemsDictionary();
		// Finds components on tran and its active descendants; each name must be unique, as Add
		// throws on a repeated key.
		GUIItem[] items = tran.GetComponentsInChildren<GUIItem>();
		foreach(GUIItem item in items){
			if(item != null)
			{
				Debug.Log("add="+item.name);
				dictionary.Add(item.name,item);
			}
		}
		return dictionary;
	}
	
	public string text{
		set {
			string str = value;
			// exSpriteFont takes priority over TextMesh; with neither, the value is dropped.
			if(this.spriteFont != null)
			{
				this.spriteFont.text = str;
			}
			else if (this.textMesh != null)
			{
				this.textMesh.text = str;
			}
		}
	}
	
	protected void Awake()
	{
		this.spriteFont = GetComponent<exSpriteFont>();
		this.textMesh = GetComponent<TextMesh>();
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
}
