/*
 * Treats the x and y local scale of an attached child object as a sprite's width and height;
 * SetTextureObject must attach that child before either property is read or set.
 */
using UnityEngine;

public class exFakeSprite : MonoBehaviour {

	public float width {
		get {
			return map.transform.localScale.x;
		}
		set {
			map.transform.localScale = new Vector3( value, map.transform.localScale.y, map.transform.localScale.z );
		}
	}
	public float height {
		get {
			return map.transform.localScale.y;
		}
		set {
			map.transform.localScale = new Vector3( map.transform.localScale.x, value, map.transform.localScale.z );
		}
	}
	
	GameObject map;

	void OnDestroy()
	{
	}

	public void SetTextureObject( GameObject map_tex )
	{
		map = map_tex;
		map_tex.transform.parent = this.transform;
		map_tex.transform.localPosition = Vector3.zero;
	}
}
