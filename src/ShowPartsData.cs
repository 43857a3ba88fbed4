/*
 * Holds one GUI part's name, objects and local and original positions.
 */
using UnityEngine;

public class ShowPartsData {

	public string			partsName;
	public	GameObject		partsGO;
	public	bool			useLocalPos;
	public Vector3			localPos;
	public	Vector3			originalPos;
	public	GameObject		goParts;
}
