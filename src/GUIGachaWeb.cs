using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class GUIGachaWeb : GUIScreen
{
	[SerializeField]
	private GUIGachaWebHeader cHeader;
	[SerializeField]
	private GameObject goWebHeader;

	public static GUIGachaWeb instance;
	public static string GachaUrl = string.Empty;
	public static int GachaPlayId;
	public static bool IsResult = false;
	private static bool IsOpen = false;

	public exSprite exsbBG;
	public exSpriteBorder exsbWindow; //ウインドウフレーム
	public exSpriteBorder exsbWindowResult; //ウインドウフレーム
	private bool BlockEventCallback = false;
	private int gachaCategory;
	private float blockTime = 0.0f;
	private bool webRetry = true;

	protected override void Awake()
	{
#if DEVELOP_BUILD || DEBUG_BUILD
		Debug.Log("url:" + GachaUrl);
#endif

		base.Awake();
		instance = this;

		if (this.goWebHeader != null)
		{
			this.cHeader = this.goWebHeader.GetComponent<GUIGachaWebHeader>();
		}
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;

		NpWebViewController.RemoveAllChache();
		NpWebViewController.CloseWebView();
		NpWebViewController.WebViewDestory();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		this.BlockEventCallback = false;

		if (IsResult)
		{
			if (this.goWebHeader != null)
			{
				this.goWebHeader.SetActive(false);
			}

			this.Open();
		}
		else
		{
			if (this.goWebHeader != null)
			{
				this.goWebHeader.SetActive(true);
				this.cHeader.SetUIRare(true);
			}

			this.Open();
		}
	}


	//毎フレーム更新で呼ばれる
	protected override void Update()
	{
		base.Update();
		NpWebViewController.UpdateCheck();
	}

	/// <summary>
	/// Webを閉じる
	/// </summary>
	public void Close()
	{
		NpWebViewController.RemoveAllChache();
		NpWebViewController.CloseWebView();
		NpWebViewController.WebViewDestory();
	}

	/// <summary>
	/// Web開く
	/// </summary>
	public void Open(string newURL = "")
	{
		if (IsOpen)
		{
			this.Close();
			IsOpen = false;
		}

		if (newURL != string.Empty)
		{
			GachaUrl = newURL;
		}

		string URL = GachaUrl;
#if DEVELOP_BUILD || DEBUG_BUILD
		Debug.Log("url:" + URL);
#endif

		NpWebViewController.WebViewInit();

		/// WebView矩形　座標＆サイズ指定
		Rect webrect;
		if (IsResult && this.exsbWindowResult != null)
		{
			webrect = this.exsbWindowResult.boundingRect;
		}
		else
		{
			webrect = this.exsbWindow.boundingRect;
		}
		Debug.Log("web view rect1" + webrect);

		float x = 0;
		float y = 0;
		float width = 0;
		float height = 0;
		Camera guiCamera = Singleton<GUIManager>.Instance.camera;
		float scaleVertical = (float)Screen.height / (float)guiCamera.pixelHeight; //スケール算出
		float scaleHorizontal = (float)Screen.width / (float)guiCamera.pixelWidth; //スケール算出

		webrect.xMin += 0;
		webrect.xMax += 0;
		if (IsResult && this.exsbWindowResult != null)
		{
			webrect.y -= this.exsbWindowResult.gameObject.transform.localPosition.y;
		}
		else
		{
			webrect.y -= this.exsbWindow.gameObject.transform.localPosition.y;
		}
		webrect.yMin -= GUIMain.VerticalSpaceSize;
		webrect.yMax += GUIMain.VerticalSpaceSize;
		Debug.Log("rect2" + webrect);

		Vector3 sPoint = guiCamera.WorldToScreenPoint(new Vector3(webrect.xMin, webrect.yMin, 0));
		Vector3 logoSize = guiCamera.WorldToScreenPoint(new Vector3(webrect.xMax, webrect.yMax, 0));
		x = sPoint.x * scaleHorizontal;
		y = (sPoint.y) * scaleVertical;
		width = (logoSize.x - sPoint.x) * scaleHorizontal;
		height = (logoSize.y - sPoint.y) * scaleVertical;


		Debug.Log("WebViewRectSize(" + x + "," + y + "," + width + "," + height + ")");
		NpWebViewController.WebViewRectSize(x, y, width, height);

		/// ヘッダ作成
		string header_string = NpOAuthController.genereateOAuthRequestHeaderString("GET", URL, null);

		/// Web取得
		NpWebViewController.OpenWebView(URL, header_string, null, this.WebEventCallback);

		NpWebViewController.IsBoundWebView(true);
		NpWebViewController.IsScrollWebView(true);

		IsOpen = true;
	}

	//Webイベントコールバック
	public void WebEventCallback(string webEvent)
	{
		Debug.Log("GUI GachaWeb: WebEvent:" + webEvent);

		if (webEvent == null || webEvent.Length < 1)
		{
			Debug.Log("WebView Low String:" + webEvent);
			return;
		}

		if (this.BlockEventCallback)
		{
			Debug.Log("WebView Blocked");
			return;
		}

		if (this.blockTime > Time.time)
		{
			Debug.Log("WebView BlockTime:" + this.blockTime + "/" + Time.time);
			return;
		}

		//Json変換
		if (webEvent.Equals("success"))
		{
			Debug.Log("WebView Success");
			this.webRetry = false;
			return;
		}

		Dictionary<string, string> jsonData = JsonReader.Deserialize<Dictionary<string, string>>(webEvent);
		if (jsonData == null)
		{
			Debug.Log("WebView JsonData Error");
			return;
		}

		//Se指定あり
		if (jsonData.ContainsKey("Se"))
		{
			GameSoundManager.Instance.playSE((GameSoundManager._SOUND_SE)int.Parse(jsonData["Se"]));
		}

		if (!jsonData.ContainsKey("Tag"))
		{
			Debug.Log("WebView Not Tag");
			return;
		}

		switch (jsonData["Tag"])
		{
			case "Error":
				//Err
				if (!jsonData.ContainsKey("Code"))
				{
					Debug.Log("Error Param None");
					break;
				}
				string code = jsonData["Code"];
				Debug.Log("Code:" + code);

				// コードから分岐
				this.StartCoroutine("WebRetry");
				break;
			case "ErrorDialog":
				if (!jsonData.ContainsKey("Msg"))
				{
					Debug.Log("Error Param None");
					break;
				}

				NpWebViewController.IsHiddenWebView(true);
				this.BlockEventCallback = true;
				CMDConnectAlert.SetAlertText(string.Empty, jsonData["Msg"], string.Empty, CMDConnectAlert.BUTTON_TYPE.CLOSE);
				GUIMain.ShowCommonDialog((int x) =>
				{
					this.BlockEventCallback = false;
					NpWebViewController.IsHiddenWebView(false);
				}, "CMDConnectAlert");
				break;
			case "Link":
				//リンク
				if (!jsonData.ContainsKey("Url"))
				{
					Debug.Log("Error Param None");
					break;
				}
				this.webRetry = true;

				Debug.Log("Link");
				float waitTime = 3.0f;
				if (jsonData.ContainsKey("Time"))
				{
					waitTime = float.Parse(jsonData["Time"]);
				}
				this.blockTime = Time.time + waitTime;

				GachaUrl = APIAgent.Instance.GetUrlBasePath() + jsonData["Url"];

				/// ヘッダ作成
				string header_string = NpOAuthController.genereateOAuthRequestHeaderString("GET", GachaUrl, null);

				/// Web取得
				NpWebViewController.OpenWebView(GachaUrl, header_string, null, null);
				break;
			case "Dialog":
				//ダイアログ表示
				if (!jsonData.ContainsKey("Url"))
				{
					Debug.Log("Error Param None");
					break;
				}

				string url = APIAgent.Instance.GetUrlBasePath() + jsonData["Url"];
				string title = string.Empty;
				if (jsonData.ContainsKey("Title"))
				{
					title = jsonData["Title"];
				}

				Debug.Log("Dialog Url=" + url + ", Title=" + title + ",");
				OpenWebDialog(url, title);
				break;
			case "MoveWorldSelect":
				//ステージ選択へ
				NpWebViewController.IsHiddenWebView(true);
				GUIMain.ConnectReqScreenWorldSelect();
				this.BlockEventCallback = true;
				break;
			case "MoveShop":
				//ストアへ
				NpWebViewController.IsHiddenWebView(true);
				GUIMain.ConnectReqScreen("UIShop", 1700, null);
				this.BlockEventCallback = true;
				break;
			case "MoveMonsterTop":
				NpWebViewController.IsHiddenWebView(true);
				GUIMain.ReqScreen("UIMonsterTop");
				this.BlockEventCallback = true;
				break;
			case "MoveOptionTop":
				NpWebViewController.IsHiddenWebView(true);
				GUIMain.ReqScreen("UIOptionTop");
				this.BlockEventCallback = true;
				break;
			case "MoveGacha":
				GUIGachaWeb.IsResult = false;
				GachaUrl = APIAgent.Instance.GetUrlForGachaTopView();
				if (this.goWebHeader != null)
				{
					this.goWebHeader.SetActive(true);
					this.cHeader.SetUIRare(true);
				}
				this.Open();
				break;
			case "DialogNikotama":
				OpenWebDialog(APIAgent.Instance.GetUrlForBannerNikotama(), "ニコタマとは");
				break;
			case "DialogGachaPt":
				OpenWebDialog(APIAgent.Instance.GetUrlForBannerGachaPt(), "ガチャpt手に入れるには");
				break;
			case "DialogMaterialMonster":
				OpenWebDialog(APIAgent.Instance.GetUrlForBannerMaterialMonster(), "強化合成素材モンスターとは");
				break;
			case "DialogStarPiece":
				OpenWebDialog(APIAgent.Instance.GetUrlForBannerStarPiece(), "スターピースの集め方");
				break;
			case "DialogSRWinner":
				OpenWebDialog(APIAgent.Instance.GetUrlForSRWinner(), "SR獲得者一覧");
				break;
			case "PlayGacha":
				if (!jsonData.ContainsKey("Id") || !jsonData.ContainsKey("Num") || !jsonData.ContainsKey("Category"))
				{
					Debug.Log("Error Param None");
					break;
				}
				this.gachaCategory = int.Parse(jsonData["Category"]);
				int gid = int.Parse(jsonData["Id"]);
				int num = int.Parse(jsonData["Num"]);
				int price = int.Parse(jsonData["Price"]);
				int priceType = int.Parse(jsonData["PriceType"]);
				//Category=1ノーマルガチャ/2レアガチャ/3ワールドガチャ/4特別ガチャ
				Debug.Log("## Gacha request. Category = " + this.gachaCategory + ", Id = " + gid + ", Num = " + num + ",");
				bool _isConfirm = true;
				if (jsonData.ContainsKey("NoCheck"))
				{
					_isConfirm = false;
				}
				if (_isConfirm)
				{
					this.requestGachaGetList(gid, num, price, priceType);
				}
				else
				{
					//確認なし
					this.requestGachaGetList(gid, num, price, priceType);
				}
				break;
		}
	}

	private void OpenGachaConfirmDialog(int _category, GachaList _gl, int num, int price, int priceType)
	{
		string str_dialog = string.Empty;
		userData fd = masterDataManager.Instance.userDataInfo;

		if (_category == 1)
		{
			str_dialog = CMDConfirmNormalGachaS.isName; //ノーマル
			CMDConfirmNormalGachaS.SetAllFonts(_gl.Price, num, fd.FriendPoint, "ノーマルガチャ");
		}
		else
		{
			str_dialog = "CMDConfirmRareGacha2"; //レアガチャ
			int charge = _gl.Price * num;
			CMDConfirmRareGacha.SetAllFonts(charge, fd.Magicstone, "レアガチャ");
		}

		NpWebViewController.IsHiddenWebView(true);
		BlockEventCallback = true;
		Debug.Log("## Show Gacha Confirm " + str_dialog + ", themeId=" + _gl.GachaThemeId + ", num=" + num + ",");
		GUIMain.ShowCommonDialog((int x) =>
			{
				Debug.Log("## TEST: " + x);
				if (x == 0)
				{
					requestGachaGetList(_gl.GachaThemeId, num, price, priceType);
				}
				else
				{
					NpWebViewController.IsHiddenWebView(false);
					this.BlockEventCallback = false;
				}
			}, str_dialog);
	}

	private IEnumerator WebRetry()
	{
		if (this.retrying)
		{
			yield break;
		}
		Debug.Log("WebRetry()");
		this.retrying = true;
		while (this.webRetry)
		{
			//5秒待って再度表示
			yield return new WaitForSeconds(5.0f);

			Debug.Log("WebRetry_ReLoad!()");

			string header_string = NpOAuthController.genereateOAuthRequestHeaderString("GET", GachaUrl, null);
			NpWebViewController.OpenWebView(GachaUrl, header_string, null, null);
		}
		this.retrying = false;
	}

	private bool retrying = false;

	private void requestGachaGetList(int id, int num, int price, int priceType)
	{
		this.Close();

		APIAccessParameter app = new APIAccessParameter();
		app.m_nGachaId = id;
		app.m_nGachaPlayNum = num;
		app.m_nGachaPrice = price;
		app.m_nGachaPriceType = priceType;
		Debug.Log("=========================== GACHA_ID =" + id + "  ====GACHA_NUM = " + num);
		APIAgent.Instance.Access(APIAccessId.GACHA_PLAY, this, "gachaPlaySuccess", "gachaPlayError", app);
	}

	private void gachaPlaySuccess()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		List<int> monsterIDs = new List<int>();
		List<int> monsterRares = new List<int>();
		List<int> rareDouble = new List<int>();
		List<Vector2> monsterOffsets = new List<Vector2>();
		GUIScreenAnimation.rareExtra = false;
		bool isRareDouble;
		bool isRareSR = false;

		for (int i = 0; i < masterDataManager.Instance.gachaData.gachaResults.Length; ++i)
		{
			isRareDouble = false;
			isRareSR = false;
			for (int j = 0; j < masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems.Length; ++j)
			{
				Debug.Log("GACHA[" + i + "][" + j + "]" + masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].UserMonsterId);
				Debug.Log("GACHA[" + i + "][" + j + "]" + masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterMasterId);

				if (j > 0)
				{
					isRareDouble = true;
				}

				if (j == 0)
				{
					int MID = masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterMasterId;
					monsterIDs.Add(MID);
					int rare = MonsterManager.GetMonsterParamByMID(MID).rarity;
					monsterRares.Add(rare);

					var offset = new Vector2(masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterOfsX, masterDataManager.Instance.gachaData.gachaResults[i].GachaResultItems[j].MonsterOfsY);
					monsterOffsets.Add(offset);

					if (MonsterManager.GetMonsterParamByMID(MID).race == 9)
					{
						isRareSR = true;
					}
				}
			}
			if (isRareDouble)
			{
				rareDouble.Add(1);
			}
			else if (isRareSR)
			{
				rareDouble.Add(3);
			}
			else
			{
				rareDouble.Add(0);
			}
		}

		GUIScreenAnimation.monsterIDs = monsterIDs;
		GUIScreenAnimation.monsterRares = monsterRares;
		GUIScreenAnimation.rareDouble = rareDouble;
		GUIScreenAnimation.monsterOffsets = monsterOffsets;

		switch ((GachaData.GACHA_CATEGORY)this.gachaCategory)
		{
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
				GUIMain.ReqScreen("UIGatchaAnimation");
				break;
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
			case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
				GUIMain.ReqScreen("UIGatchaRareAnimation");
				break;
		}
	}

	private void gachaPlayError()
	{
		this.Open();
		BlockEventCallback = false;
	}

	/// <summary>
	/// ALERT を開く
	/// </summary>
	public void OpenWebDialog(string _url, string _title)
	{
		this.Close();

		CMDWebWindow.SetAlertText(string.Empty);
		CMDWebWindow.SetButtonFonts("閉じる");
		CMDWebWindow.title = _title;
		CMDWebWindow.url = _url;
		GUIMain.ShowCommonDialog((int i) =>
			{
				this.Open();
			}, CMDWebWindow.isName);
	}

}
