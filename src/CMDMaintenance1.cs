/*
 * Shows a maintenance notice as one line of text taken from the static MaintenanceWord, which
 * callers set before Show runs. Awake shows or hides the corner close button based on
 * MaintenanceClose and writes the user ID into a hidden label. Show opens the window, closes any
 * open FakeDialog panel, removes the loading indicator and fills in the message. While the object
 * is enabled, touch handlers reveal the ID label when a touch that began on the ID collider is
 * held for more than five seconds.
 */
using System;
using UnityEngine;

public class CMDMaintenance1 : CommonDialog
{
	public static bool MaintenanceClose;
	public static string MaintenanceWord;
	public static string MaintenanceUrl = string.Empty;

	[SerializeField]
	private exSpriteBorder	exsbWindow;

	[SerializeField]
	private GameObject goMaintenanceFont;	//	メッセージ.
	[SerializeField]
	private GameObject goCloseButton;		//	隅の閉じるボタン.

	[SerializeField]
	private BoxCollider colIDButton;
	[SerializeField]
	private exSpriteFont IDFont;

	private float	defaultHeight;
	private float 	startTimestamp;
	
	protected override void Awake()
	{
		base.Awake();

		//	MaintenanceCloseによって、隅の閉じるボタンを表示するかしないか変更.
		if (MaintenanceClose) {
			goCloseButton.SetActive(true);
		} else {
			goCloseButton.SetActive(false);
		}

		defaultHeight = exsbWindow.height;
		// The ID is written here but stays hidden until the long press in On_TouchDown activates
		// its object.
		IDFont.text = APIAgent.Instance.userId.ToString();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	//通信エラー用のメンテナンス画面
	public override void Show (Action<int> f , float sizeX , float sizeY , float aT)
	{
		// aT is not passed on; the base always gets 0f, 0f and true for its last three arguments.
		base.Show (f , sizeX , sizeY , 0f , 0f , true);
		
		if(FakeDialog.s_Instance != null)
		{
			FakeDialog.s_Instance.ClosePanel(true);
		}
		
		NpIndicatorViewController.RemoveIndicator();

		// 1行のmessageで共通処理.
		goMaintenanceFont.GetComponent<GameStringsFont>().text = MaintenanceWord;

		// The button is turned on here whatever MaintenanceClose chose in Awake.
		goCloseButton.SetActive(true);
	}

	protected override void Update()
	{
		base.Update();
	}

	private void OpenWeb()
	{
		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる" , string.Empty , "CANCEL" , string.Empty);
		CMDWebWindow.title = "メンテナンス詳細";
		
		Debug.Log ("title:" + CMDWebWindow.title);
		Debug.Log ("url:" + MaintenanceUrl);
		CMDWebWindow.url = MaintenanceUrl;
		GUIMain.ShowCommonDialog(null , "CMDWebWindow" , true);
	}

	void setDelegate()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	void OnEnable()
	{
		setDelegate();
	}

	void OnDisable()
	{
		deleteDelegate();
	}

	void OnDestroy()
	{
		deleteDelegate();
	}
	
	void On_TouchStart (Gesture gesture)
	{
		Vector3 vPosition = (Vector3)gesture.position;
		Ray ray = Singleton<GUIMain>.Instance.camera.ScreenPointToRay(vPosition);
		RaycastHit hit;
		bool  isCollider = colIDButton.Raycast(ray , out hit ,float.MaxValue);
		// Zero means no press is being timed, so a touch that starts off the collider cancels any
		// earlier one.
		startTimestamp = 0;
		if(isCollider)
		{
			startTimestamp = Time.time;
		}
	}
	
	void On_TouchDown (Gesture gesture)
	{
		if(startTimestamp > 0f)
		{
			float elapsedTime = Time.time - startTimestamp;
			// For example, a press that starts at Time.time 10 shows the label on the first
			// TouchDown after time 15.
			if(elapsedTime > 5f)
			{
				IDFont.gameObject.SetActive(true);
			}
		}
	}
	
	void On_TouchUp (Gesture gesture)
	{
		startTimestamp = 0;
	}
}
