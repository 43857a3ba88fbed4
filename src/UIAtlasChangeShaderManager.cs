/*
 * Points every UISprite atlas and every bitmap-font UILabel under the given roots at clones whose
 * materials use another shader, and later puts the originals back. Clones are shared by key, which
 * is the atlas or font name, so all components that use one atlas get one clone. Change first
 * calls Free, which restores the recorded originals through RevertReference and then destroys the
 * clones. OnDestroy calls Free as well.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIAtlasChangeShaderManager : MonoBehaviour
{
	public Shader _shader;

	private List<UIAtlasChangeShaderItem> items;

	private List<GameObject> rootObjects;
	
	void OnDestroy()
	{
		Free();
	}

	public void Change (List<GameObject>roots = null,bool isReflexvive = true,Shader shader = null)
	{
		Free ();
		
		if(shader == null) {
			if (_shader == null) {
				Debug.LogWarning ("no assgin shader");
				return;
			}
			shader = _shader;
		}

		items = new List<UIAtlasChangeShaderItem> ();
		// The roots are copied so RevertReference reaches the same objects later, even if the
		// caller changes its own list.
		rootObjects = roots != null ? new List<GameObject> (roots) : new List<GameObject> { gameObject };
		if(roots != null) {
			foreach(GameObject obj in roots){
				ChangeRoot(obj, isReflexvive, shader);
			}
		}else{
			ChangeRoot(gameObject, isReflexvive, shader);
		}
	}
	private void ChangeRoot(GameObject root, bool isReflexvive, Shader shader){
		if(isReflexvive){
			// The recursive walk calls GetComponentsInChildren at every level, so deeper
			// components are visited several times. The lookup by key keeps them all on one clone.
			ChangeReflexvive(shader, root.transform);
		}else{
			ChangeUISprite (shader, root.transform);
			ChangeUILabel (shader, root.transform);
		}
	}

	private void ChangeReflexvive(Shader shader, Transform tran){
		foreach (Transform child in tran) {
			ChangeReflexvive(shader, child);
		}

		ChangeUISprite (shader, tran);
		ChangeUILabel (shader, tran);
	}
	private void ChangeUISprite (Shader shader, Transform tm)
	{
		UISprite[] sprites = tm.gameObject.GetComponentsInChildren<UISprite> (true);
		foreach (UISprite sprite in sprites) {
			string key = GetKey(sprite);		
			GameObject go = GetGameObject (key);
			if (go == null) {	
				// A new clone gets a copy of the sprite's material with the shader swapped, and
				// this happens once per key.
				go = Instantiate (sprite.atlas.gameObject) as GameObject;
				UIAtlasChangeShaderItem item = new UIAtlasChangeShaderItem (go, key, sprite.atlas);
				items.Add (item);
				Material mat = new Material(sprite.material);
				mat.shader = shader;
				go.GetComponent<UIAtlas>().spriteMaterial = mat;
			}

			UIAtlas atlas = go.GetComponent<UIAtlas>();
			// The clone is renamed to the key, since Instantiate gives it a different name. As a
			// result, GetKey on an already switched sprite returns the same key, so later visits
			// and RevertReference find its item.
			atlas.name = key;
			sprite.atlas = atlas;
		}
	}

	private void ChangeUILabel (Shader shader, Transform tm)
	{
		UILabel[] labels = tm.gameObject.GetComponentsInChildren<UILabel> (true);
		foreach (UILabel label in labels) {
			if (label.bitmapFont == null) continue;
			string key = GetKey(label);		
			GameObject go = GetGameObject (key);
			if (go == null) {
				go = Instantiate (label.bitmapFont.gameObject) as GameObject;
				UIAtlasChangeShaderItem item = new UIAtlasChangeShaderItem (go, key, label.bitmapFont);
				items.Add (item);
			}

			UIFont font = go.GetComponent<UIFont> ();
			// Unlike the sprite path, a new material is created on every visit, including repeat
			// visits of the same label.
			Material mat = new Material(label.material);
			mat.shader = shader;
			font.material = mat;
			font.name = key;
			label.bitmapFont = font;
		}
	}

	private string GetKey(UISprite sprite){
		return sprite.atlas.name;
	}
	private string GetKey(UILabel label){
		return label.bitmapFont.name;
	}

	private GameObject GetGameObject (string _name)
	{
		UIAtlasChangeShaderItem item = GetItem (_name);
		if (item != null) {
			return item.Object;
		}
		return null;
	}

	/// <summary>
	/// Linear search over items; the first item whose key matches wins.
	/// </summary>
	private UIAtlasChangeShaderItem GetItem(string _name){
		foreach (UIAtlasChangeShaderItem item in items) {
			if (item.IsEqualKey(_name)) {
				return item;
			}
		}
		return null;
	}

	public void Free ()
	{
		// A null list means nothing is switched, so repeated Free calls do nothing.
		if(items == null) return;
		
		// References are restored before the clones are destroyed, so no component is left
		// pointing at a destroyed object.
		RevertReference ();

		foreach (UIAtlasChangeShaderItem item in items) {
			GameObject go = item.Object;
			if (go != null) {
				UIAtlas clonedAtlas = go.GetComponent<UIAtlas> ();
				if (clonedAtlas != null && clonedAtlas.spriteMaterial != null) {
					Destroy (clonedAtlas.spriteMaterial);
				}
				Destroy (go);
			}
		}
		items = null;
		rootObjects = null;
	}

	private T[] CollectFromRoots<T> () where T : Component {
		List<T> found = new List<T> ();
		// Roots destroyed since Change compare equal to null in Unity and are skipped.
		foreach (GameObject root in rootObjects) {
			if (root != null) {
				found.AddRange (root.GetComponentsInChildren<T> (true));
			}
		}
		return found.ToArray ();
	}

	/// <summary>
	/// Walks the roots given to Change, inactive children included. It restores the atlas or font
	/// recorded when each clone was made.
	/// </summary>
	private void RevertReference(){
		UISprite[] sprites = CollectFromRoots<UISprite> ();
		foreach (UISprite sprite in sprites) {
			string key = GetKey(sprite);		
			
			UIAtlasChangeShaderItem item = GetItem (key);
			if (item != null) {
				UIAtlas atlas = item.Atlas;
				if (atlas == null) {
					Debug.LogError ("no exist key as atlas : " + key);

				}else{
					sprite.atlas = atlas;
				}
			}else{
				Debug.LogWarning("not found item by key name = " + key + " : " + sprite.name);
			}
		}
		UILabel[] labels = CollectFromRoots<UILabel> ();
		foreach (UILabel label in labels) {
			if (label.bitmapFont == null) continue;
			string key = GetKey(label);		
			UIAtlasChangeShaderItem item = GetItem (key);
			if (item != null) {
				UIFont font = item.Font;
				if (font == null) {
					Debug.LogError ("no exist key as atlas : " + key);
				}else{
					label.bitmapFont = font;
				}
			}else{
				Debug.LogWarning("not found item by key name = " + key + " : " + label.name);
			}
		}
	}
}
