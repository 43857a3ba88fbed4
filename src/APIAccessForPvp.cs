/**
 * @file andAPIAccessForPvp.cs
 * @brief PVP関連機能アクセス処理
 */
using UnityEngine;

//----------------------------------------------------------------------
//
//---------------------------------------------------------------------------
public class APIAccessForPvp : MonoBehaviour {
}
