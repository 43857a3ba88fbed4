/*
 * Defines the close reasons; USER follows TIMEOUT and so equals 2.
 */
using UnityEngine;

public class APISocketCallbackSystemCommon
{
	public enum CLOSE_TYPE
	{
		TIMEOUT = 1,					// タイムアウト
		USER,							// ユーザーキャンセル
	}
}
