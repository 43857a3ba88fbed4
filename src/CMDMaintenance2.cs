/*
 * Shows a maintenance notice split into title, middle and bottom lines, cut from the static
 * MaintenanceWord at two "_____" separators. Awake shows or hides the close button based on
 * MaintenanceClose and writes the user ID into a hidden label. Show opens the window, closes any
 * open FakeDialog panel and the loading indicator, then splits the text. The long-press handlers
 * are subscribed and removed with the object's enable state and reveal the ID after a five-second
 * hold on the ID collider.
 */
using System;
using UnityEngine;

public class CMDMaintenance2 : CommonDialog
{
	public static bool MaintenanceClose;
	public static string MaintenanceUrl = string.Empty;
	public static string MaintenanceWord = string.Empty;

	[SerializeField]
	private exSpriteBorder	exsbWindow;

	[SerializeField]
	private GameObject goMaintenanceFontTitle;	//	メッセージ上段.
	[SerializeField]
	private GameObject goMaintenanceFont;		//	メッセージ中段.
	[SerializeField]
	private GameObject goMaintenanceFontBottom;	//	メッセージ下段.
	[SerializeField]
	private GameObject goCloseButton;			//	隅の閉じるボタン.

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
		IDFont.text = APIAgent.Instance.userId.ToString();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	//通信エラー用のメンテナンス画面
	public override void Show (Action<int> f , float sizeX , float sizeY , float aT)
	{
		base.Show (f , sizeX , sizeY , 0f , 0f , true);
		
		if(FakeDialog.s_Instance != null)
		{
			FakeDialog.s_Instance.ClosePanel(true);
		}
		
		NpIndicatorViewController.RemoveIndicator();

		// 3行のTextを「_____」で区切る.
		string str;
		string strTitle;
		string strBottom;
		// The text must contain the separator at least twice; with fewer, IndexOf returns -1 and a
		// Substring call gets a negative index and throws.
		int stringsIndex = MaintenanceWord.IndexOf("_____");
		strTitle = MaintenanceWord.Substring(0, stringsIndex);
		// The second search starts just past the first separator, because the separator is five
		// characters long.
		int stringsIndex2 = MaintenanceWord.IndexOf("_____", stringsIndex+5);
		// For "A_____B_____C", the first index is 1, so the title is "A"; the second search from 6
		// finds 7; the middle is Substring(6, 1) = "B" and the bottom is Substring(12) = "C".
		str = MaintenanceWord.Substring(stringsIndex+5, (stringsIndex2)-(stringsIndex+5));
		strBottom = MaintenanceWord.Substring(stringsIndex2+5);
	
		goMaintenanceFont.GetComponent<GameStringsFont>().text = str;
		goMaintenanceFontTitle.GetComponent<GameStringsFont>().text = strTitle;
		goMaintenanceFontBottom.GetComponent<GameStringsFont>().text = strBottom;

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
		// EasyTouch events are static, so the handlers are added in OnEnable and removed in
		// OnDisable and OnDestroy. This stops a disabled or destroyed dialog from still receiving
		// touches.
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
		// Zero means no press is being timed; any touch that starts off the ID collider clears it.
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
			// The label only appears while the touch is still held, because On_TouchUp resets the
			// timestamp to zero.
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
