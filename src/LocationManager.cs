using UnityEngine;

/// <summary>
/// 位置情報(GPS)の取得. getLocationData starts the device's location service and reports
/// through SystemData: LocationState goes _CONNECTED while waiting, then _FINISH with
/// Latitude / Longitude, _GPS_OFF when the user has location off or the service fails, or
/// _TIME_OUT_ERR when no fix comes in time. The shake screens poll that state every frame.
/// </summary>
public class LocationManager : DeviceSingleton<LocationManager>
{
	public const float TIME_OUT_SEC = 20.0f;				// 取得待ちの上限
	public const float DESIRED_ACCURACY_METERS = 100.0f;
	public const float UPDATE_DISTANCE_METERS = 100.0f;

	private bool isWaiting;
	private float waitTime;

	public void getLocationData()
	{
		SystemData systemData = masterDataManager.Instance.systemData;
		if (!Input.location.isEnabledByUser) {
			isWaiting = false;
			systemData.LocationState = SystemData._LOCATION_STATE._GPS_OFF;
			return;
		}
		Input.location.Start(DESIRED_ACCURACY_METERS, UPDATE_DISTANCE_METERS);
		isWaiting = true;
		waitTime = 0.0f;
		systemData.LocationState = SystemData._LOCATION_STATE._CONNECTED;
	}

	public void stopLocation()
	{
		isWaiting = false;
		Input.location.Stop();
	}

	private void Update()
	{
		if (!isWaiting) {
			return;
		}
		SystemData systemData = masterDataManager.Instance.systemData;
		switch (Input.location.status) {
		case LocationServiceStatus.Running:
			systemData.Latitude = Input.location.lastData.latitude;
			systemData.Longitude = Input.location.lastData.longitude;
			systemData.LocationState = SystemData._LOCATION_STATE._FINISH;
			isWaiting = false;
			break;
		case LocationServiceStatus.Failed:
		case LocationServiceStatus.Stopped:
			systemData.LocationState = SystemData._LOCATION_STATE._GPS_OFF;
			isWaiting = false;
			break;
		default:
			waitTime += Time.deltaTime;
			if (waitTime >= TIME_OUT_SEC) {
				Input.location.Stop();
				systemData.LocationState = SystemData._LOCATION_STATE._TIME_OUT_ERR;
				isWaiting = false;
			}
			break;
		}
	}
}
