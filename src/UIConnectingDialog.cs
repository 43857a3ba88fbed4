/*
 * Shows a spinning star and a row of dots that fill up one at a time while the dialog is open. Its
 * back button handler is empty, so the back button leaves it open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIConnectingDialog : UIDialog {
	
	[SerializeField]
	private GameObject goStar;

	[SerializeField]
	private List<GameObject> goDotlist;

	//通信終了を検知する
	bool isClose = false;

	//ドットを出す間隔の計測
	float dotTimer = 0;
	//ドット数の計測
	int   dotCnt = 0;

	[SerializeField]
	float rotationSpeed = 10.0f;

	public UIConnectingDialog () {
	}
	
	protected override void Awake () {
		base.Awake();
	}
	
	// Update is called once per frame
	void Update () {
		//星のくるくる処理
        goStar.transform.localRotation = 
			Quaternion.Euler(
				new Vector3(
						goStar.transform.localRotation.eulerAngles.x, 
						goStar.transform.localRotation.eulerAngles.y,
						(goStar.transform.localRotation.eulerAngles.z - rotationSpeed)%360
						)
				);

		//ドットのパチパチ処理
		dotTimer += Time.deltaTime;
		if(0.5f < dotTimer)
		{
			// The modulo has Count+1 steps, so with three dots activeIndex runs 0, 1, 2, 3. That
			// shows zero to three dots and then wraps back to none.
			int activeIndex = dotCnt%(goDotlist.Count+1);
			int idx = 0;
			foreach(GameObject go in goDotlist)
			{
				if( activeIndex > idx )
				{
					go.SetActive(true);
				}else{
					go.SetActive(false);
				}

				idx++;
			}

			dotTimer = 0;
			dotCnt++;
		} 
	}

	/// <summary>
	/// Raises the click_ back button event.
	/// 
	/// BackButton対応
	/// 通信ダイアログなどは遷移をしてはいけないので基底を殺す
	/// </summary>
	public override void OnClick_BackButton()
	{

	}
}
