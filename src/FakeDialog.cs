/*
 * Covers the screen with a spinning star and cycling dots that fade in when shown. Awake and
 * OnDestroy keep s_Instance pointing at the live dialog, and Update counts frames so the dialog
 * closes itself after sDuration frames.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


/// <summary>
/// 
/// Fake用Dialog。
/// サーバー側で処理が行われてる場合に表示する。
/// 
/// </summary>
public class FakeDialog : CommonDialog
{
	[SerializeField] private GameObject goStar;
	[SerializeField] private List<GameObject> goDotlist;
	[SerializeField] private float rotationSpeed = 10;
	bool isClose;
	float dotTimer;
	int dotCnt;
	public static FakeDialog s_Instance;
	//フェイクのカウントをクリアする
	public int m_sCounter;
	private bool m_bPlay = true;

	/// <summary>
	/// Measured in Update calls, not seconds, so the real wait depends on frame rate.
	/// </summary>
	public static int sDuration = 1000000;

	protected override void Awake( )
	{
		base.Awake( );
		m_sCounter = 0;
		m_bPlay = true;
		s_Instance = this;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		s_Instance = null;
	}


	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	/// <summary>
	/// Ignores the passed timing and sound arguments, showing with zero times and no sound, then
	/// fades alpha from 0 to 1 over one second.
	/// </summary>
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT, float cT, bool se)
	{
		Util.DeleteITween(gameObject);
		base.Show(f, sizeX, sizeY, 0, 0, false);

		Util.ChangeAlpha(gameObject, 0, true);
		
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0, "to", 1, "islocal", true, "time", 1f, "easeType", "linear",
			"onupdate", (Action<float>)((float a) =>
			{
				Util.ChangeAlpha(gameObject, a, true);
			})
			));
		isClose = false;
	}

	protected override void Update()
	{
		base.Update();
		UpdateStar ();

		if( m_bPlay )
		{
			++m_sCounter;

			if( sDuration <= m_sCounter )
			{
				m_bPlay = false ;

				ClosePanel( true );
			}
		}
	}

	void UpdateStar(){
		// Turns the star by rotationSpeed degrees each frame, so its spin speed follows the frame
		// rate.
		goStar.transform.localRotation = Quaternion.Euler(new Vector3(goStar.transform.localRotation.eulerAngles.x,goStar.transform.localRotation.eulerAngles.y, (goStar.transform.localRotation.eulerAngles.z-rotationSpeed) % 360));
		dotTimer += Time.deltaTime;
		if (dotTimer > 0.5f) {
			// Every half second shows dotCnt modulo (count + 1) dots from the start of the list:
			// with three dots the visible count cycles 0, 1, 2, 3, 0.
			int max = dotCnt % (goDotlist.Count+1);
			int cnt = 0;
			foreach(GameObject obj in goDotlist){
				if (max > cnt) {
					obj.SetActive (true);
				}
				else{
					obj.SetActive (false);
				}
				cnt++;
			}
			dotTimer = 0;
			dotCnt++;
		}

	}
}
