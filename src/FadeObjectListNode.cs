/*
 * Holds a target GameObject and a float wait time; marked serializable so Unity can show it in
 * Inspector lists.
 */
using UnityEngine;

[System.Serializable]
public class FadeObjectListNode
{
	///////////////////////////////////////////////////////////////
	// public
	
	public GameObject	TargetObject;
	public float		AfterWaitTime;

	///////////////////////////////////////////////////////////////
};
