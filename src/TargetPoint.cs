/*
 * Hold Inspector-set target data: a GameObject with the Euler rotation to use when facing it, or a
 * GameObject with a method name and an int argument to pass it.
 */
using System;
using UnityEngine;


//*************************************************
/// <summary>
/// ターゲットのオブジェクト/コンポーネントパラメータ格納クラス.
/// </summary>

[System.Serializable]
public class TargetPointParam
{
	public GameObject	TargetObject;	///< ターゲットとなるGameObject.
	public Vector3		EulerRotation;	///< ターゲットに向ける時の回転.

	
}

[System.Serializable]
public class TargetPointInfo
{
	public GameObject	TargetObject;	// ターゲットとなるGameObject.
	public string		FunctionName;	// 呼び出したい関数名.
	public int			RecieveParam;	// 関数に与えるパラメータ.

}
