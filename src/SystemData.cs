/*
 * Keeps device-level values: the last latitude and longitude, the state of the location lookup,
 * and whether a shake was detected. It only stores what callers set and derives nothing.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	システム用データ保存クラス
*/

public class SystemData
{
	public enum _LOCATION_STATE{
		/// <summary>
		/// _NONE is -1, so the real states count up from 0 starting with _CONNECTED; the
		/// constructor uses _NONE as the starting state.
		/// </summary>
		_NONE = -1,
		_CONNECTED,				//!< 位置情報接続済み
		_FINISH,				//!< 位置情報取得完了
		_GPS_OFF,				//!< GPSが無効になっている
		_TIME_OUT_ERR,			//!< タイムアウトエラー
	}
	

	/// <summary>
	/// Both coordinates start at 0.0 before any location is set; LocationState shows how far the
	/// lookup has got.
	/// </summary>
	private float latitude;		//!<緯度
	private float longitude;	//!<経度
	
	private _LOCATION_STATE locationState;	//!<位置情報の状態
	
	private bool shakeFlg;		//!<シェイクを認識したか
	
	public SystemData()
	{
		latitude 	= 0.0f;
		longitude 	= 0.0f;
		locationState = _LOCATION_STATE._NONE;
		shakeFlg = false;
	}
	
	public float Latitude
	{
		get { return latitude; }
		set { latitude = value; }
	}
	public float Longitude
	{
		get { return longitude; }
		set { longitude = value; }
	}
	
	public _LOCATION_STATE LocationState
	{
		get { return locationState; }
		set { locationState = value; }
	}
	
	public bool ShakeFlg
	{
		get { return shakeFlg; }
		set { shakeFlg = value; }
	}
}
