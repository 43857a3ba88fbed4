/*
 * Holds a scene object, its offset from the square's center, and a collider flag.
 */
using UnityEngine;

public class CMDShowObject
{
	public GameObject obj;			//オブジェクト
	public Vector3 ofsPos;			//正方形のセンターからのオフセット位置
	public bool colliderActive;		// 力技.
}
