/*
 * The option top menu screen. Awake registers the instance and computes a spread-out rest position
 * for each object in pObjectList. While the screen's in-effect runs and bEnableRotation is set,
 * Update swings those positions about the z axis from 90 degrees down to 0. The notice and present
 * buttons first make an APIAgent request whose success handler, named by string, opens a popup
 * through OpenDialog, which pairs with CloseDialog around the shared PopupObject and the
 * ListViewDialogBarrier.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenOptionTop : GUIScreen 
{
	public const float fROTATION_ANIMSPD = 5.0f;

	public static GUIScreenOptionTop instance;
	
	public bool bEnableRotation = false;

	private GameObject PopupObject;

	public List<GameObject> pObjectList = new List<GameObject>();

	private float fRotAngle = 40.0f;

	private List<Vector3> pObjectPos = new List<Vector3>();

	//初期化処理（起動時１回のみ）.
	protected override void Awake ()
	{
		instance = this;

		base.Awake ();

		//ポジションとスケールを求めておく
		fRotAngle = 90.0f;
		// maxY becomes the highest local y among the objects, starting from 0.
		float maxY = 0.0f;
		for(int n= 0;n< pObjectList.Count;n++)
		{
			Vector3 pos = pObjectList[n].transform.localPosition;
			if( maxY < pos.y )
			{
				maxY = pos.y;
			}
		}
		for(int n= 0;n< pObjectList.Count;n++)
		{
			Vector3 newpos = pObjectList[n].transform.localPosition;
			newpos.x = 0.0f;
			newpos.z = 0.0f;
			// Only y is kept, scaled so that the topmost object moves up by half of
			// VerticalSpaceSize and the others in proportion. With maxY 200 and VerticalSpaceSize
			// 100, y 200 becomes 250 and y 100 becomes 150.
			newpos = (newpos / maxY) * GUIMain.VerticalSpaceSize * 0.5f;

			Vector3 oldpos= pObjectList[n].transform.localPosition;
			oldpos += newpos;

			pObjectPos.Add( oldpos );
		}


	}
	
	//表示.
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	// 毎フレーム更新.
	public void Update()
	{
		if( screenInEffect == ScreenChangeEffect.None )
		{
			return;
		}
		if( bEnableRotation == false )
		{
			return;
		}

		//画面Inアニメーションが終わるまで回転します
		if( effectInTime <= 0.0f )
		{
			Debug.Log("--[TORTADOR] effectIntime <= 0, Can not do Rotation Animation!!!");
		}
		else
		{
			if( fRotAngle > 0.0f )
			{
				// Each step is scaled by effectInTime: with 0.35 the angle drops 5 degrees per
				// frame and reaches 0 from 90 after 18 frames. Mathf.Max keeps it from going below
				// 0.
				fRotAngle -= fROTATION_ANIMSPD * (0.35f / effectInTime);
			}
			fRotAngle = Mathf.Max( 0.0f, fRotAngle );
			Quaternion q = Quaternion.AngleAxis(fRotAngle, Vector3.forward);
			for(int n= 0;n< pObjectPos.Count;n++)
			{
				// The rest positions are rotated about the z axis and written as local positions.
				Vector3 rotpos = q * pObjectPos[n];
				Vector3 oldpos = pObjectList[n].transform.position;
				pObjectList[n].transform.localPosition = rotpos;
			}
		}
	}
	
	//非表示.
	public override void HideGUI()
	{
		base.HideGUI();
	}
	//リストを開く
	private void OpenDialog( string InPathName ){
		PopupObject = GUIManager.LoadCommonGUI(InPathName, gameObject.transform.parent.gameObject);
		GUICommonMultiViewAppend apd = PopupObject.GetComponent<GUICommonMultiViewAppend>();
		if (apd != null)
		{
			apd.CloseSendMessageObject = gameObject;
			// The string names the CloseDialog method below, so renaming that method means
			// changing this string too.
			apd.CloseSendMessage = "CloseDialog";
		}

		GUIViewHelpList apdHelpList = PopupObject.GetComponent<GUIViewHelpList>();
		if (apdHelpList != null)
		{
			apdHelpList.CloseSendMessageObject = gameObject;
			apdHelpList.CloseSendMessage = "CloseDialog";
		}

		GUIManager.ShowGUI("ListViewDialogBarrier");
	}

	//「お知らせ」
	public void btnEventPushOption1(){
		// The handlers are passed by name, so renaming GetInformationListSuccess or
		// GetInformationListError means changing this call as well.
		MessageDialog.dialogStr = "お知らせ";

		//お知らせ情報の取得
		APIAgent.Instance.Access(509
		                         , this , "GetInformationListSuccess" , "GetInformationListError");

	}

	//お知らせ情報取得成功
	private void GetInformationListSuccess()
	{
		OpenDialog ("OptionMessage/GUIViewNews");
	}

	//お知らせ情報取得失敗
	private void GetInformationListError()
	{
	}


	//「プレゼントボックス」
	public void btnEventPushOption2(){
		MessageDialog.dialogStr = "プレゼントボックス";

		//プレゼント情報の取得
		APIAgent.Instance.Access(510
		                         , this , "GetPresentListSuccess" , "GetPresentListError");
	}

	//プレゼント情報取得成功
	private void GetPresentListSuccess()
	{
		OpenDialog ("PresentBox/GUIViewPresentBox");
	}

	//プレゼント情報取得失敗
	private void GetPresentListError()
	{
	}

	private void CloseDialog()
	{
		if(PopupObject != null)
		{
			// Cleared after the destroy, so a later CloseDialog only hides the barrier.
			Object.Destroy(PopupObject);
			PopupObject = null;
		}

		GUIManager.HideGUI("ListViewDialogBarrier");
	}

	//「友達・モンエグ招待」
	public void btnEventPushOption3(){
		GUIMain.ShowCommonDialog(null, "FriendInviteDialog");
	}

	//「ヘルプ」
	public void btnEventPushOption4(){
		OpenDialog ("Help/GUIViewHelp");
	}

	//「サポート」
	public void btnEventPushOption5(){
		GUIMain.ShowCommonDialog(null, "UISupportDialog");
	}

	//「各種設定」
	public void btnEventPushOption6(){
		GUIMain.ShowCommonDialog(null, "UISettingNewDialog");
	}

	//「推奨アプリ」
	public void btnEventPushOption7(){
		GUIMain.ConnectReqScreen("UIUserFave", 1809, null, false);
	}

	//「コード入力」
	public void btnEventPushOption8()
	{
		string url = APIAgent.Instance.GetUrlForCodeInput();
		Debug.Log("OPEN : "+url);
		
		// The static URL and title are set before the dialog opens.
		CMDWebWindow.url = url;
		CMDWebWindow.title = "コード入力";
		
		GUIMain.ShowCommonDialog(null, "CMDWebWindow");
	}

	//「モンスターエッグ公式サイト」
	public void btn_OfficialSite(){
		NpURLController.OpenUrl( "http://official-site.example" );
	}

	//「TOPへ戻る」
	public void btn_Top(){
		GUIMain.ReqScreen ("UITopTitle");
	}
}
