/*
 * Groups a serialized list of GameObjectBinder components into one handle, so text, active state
 * and component lookups are applied to each bound object in list order. Every member skips null
 * entries, so empty slots in the serialized list are tolerated. Lookups that want a single result
 * return the first match, and the string indexer reaches child bindings kept in objectBindingList.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectBinding
{
	// UI周り
	private static readonly System.Type gameStringsFontClass = System.Type.GetType("GameStringsFont");
	private static readonly System.Type gameSpriteImageClass = System.Type.GetType("GameSpriteImage");

	[SerializeField]
	private List<GameObjectBinder> gameObjectBinder = new List<GameObjectBinder>();

	// バインディングリスト
	private Dictionary<string, ObjectBinding> objectBindingList = new Dictionary<string, ObjectBinding> ();
	private static ObjectBinding defaultObj = null;

	/// <summary>
	/// 自分以下の子供でバインドされているobjectBindingを参照
	/// </summary>
	public ObjectBinding this[string key]{
		// A missing key returns the shared defaultObj instead of throwing KeyNotFoundException.
		get{
			if (objectBindingList.ContainsKey (key)) {
				return objectBindingList [key];
			}
			return defaultObj;
		}	
	}

	/// <summary>
	/// バインド中のGameStringsFontにテキストを設定します
	/// </summary>
	public string text
	{
		set {
			gameObjectBinder.ForEach(x =>
			                         {
				if(x!=null){
					// Only binders that are GameStringsFont instances get the text; other binders
					// are left as they are.
					GameStringsFont obj = (object)x as GameStringsFont;
					if(obj != null){
						obj.text = value;
					}
				}
			});
		}
	}
	
	/// <summary>
	/// そのバインディングを持つObjectのアクティブ状態を設定します
	/// </summary>
	public void SetActive(bool flag)
	{
		gameObjectBinder.ForEach(x =>{
			if(x!=null){
				x.gameObject.SetActive(flag);
			}
		});
	}

	/// <summary>
	/// そのバインディングを持つObjectを返します
	/// </summary>
	public GameObject[] gameObjects{
		get{
			List<GameObject> go = new List<GameObject>();
			gameObjectBinder.ForEach(x =>{
				if(x!=null){
					go.Add(x.gameObject);
				}
			});
			return go.ToArray();
		}
	}

	/// <summary>
	/// そのバインディング中のGameObjectからコンポーネントを返します
	/// </summary>
	public T GetComponent<T>()  where T : Component
	{
		// A null or empty list gives null, the same result as when no bound object has a T.
		if (this.gameObjectBinder == null || this.gameObjectBinder.Count <= 0){
			return null;
		}

		foreach(var v in this.gameObjectBinder){
			// Like the other members, this loop skips null entries.
			if(v == null){
				continue;
			}
			T component = v.GetComponent<T>();
			if(component != null){
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// そのバインディング中のGameObjectからコンポーネントを返します
	/// </summary>
	public T[] GetComponents<T>()  where T : Component
	{
		// An empty list returns null, but a list holding only null entries returns an empty array,
		// so callers have to handle both.
		if (this.gameObjectBinder == null || this.gameObjectBinder.Count <= 0){
			return null;
		}
		
		List<T> components = new List<T>();
		foreach(var v in this.gameObjectBinder){
			if(v == null){
				continue;
			}
			var com = v.GetComponents<T>();
			foreach(var c in com){
				components.Add(c);
			}
		}
		return components.ToArray();
	}

	/// <summary>
	/// そのバインディングを持つObjectを返します
	/// </summary>
	public GameObject gameObject{
		get{
			foreach(var v in gameObjectBinder){
				if(v !=null){
					return v.gameObject;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// バインドするobjectがGameStringsFontかどうかの判定を返す
	/// </summary>
	public bool IsGameStringsFonts ()
	{
		foreach(var binder in gameObjectBinder){
			// GetType() is compared for equality, so only the exact type matches and subclasses do
			// not count.
			if(binder != null && binder.GetType() == gameStringsFontClass){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// バインドするobjectがGameSpriteImageかどうかの判定を返す
	/// </summary>
	public bool IsGameSpriteImage ()
	{
		foreach(var binder in gameObjectBinder){
			if(binder != null && binder.GetType() == gameSpriteImageClass){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// バインディングスクリプトを追加する
	/// </summary>
	public void AddBindingScript(GameObjectBinder gs,string[] keys = null)
	{
		// The Contains check keeps each binder in the list at most once, so adding one twice does
		// not apply changes to it twice.
		if ( !gameObjectBinder.Contains(gs)){
			gameObjectBinder.Add(gs);
		}
		if (keys != null && keys.Length > 0) {
		}
	}

	/// <summary>
	/// バインディングスクリプトを除外する
	/// </summary>
	public void RemoveBindingScript(GameObjectBinder gs,string[] keys = null)
	{
		// List.Remove drops only the first matching entry and does nothing if gs is not bound.
		gameObjectBinder.Remove(gs);
		if (keys != null && keys.Length > 0) {
		}
	}
}
