/*
 * Builds one help category row: a title, an icon chosen by name, and a list of topic rows under
 * it. Build grows the row's border and collider to fit the topics, then places them, copying the
 * template part for every topic after the first. Each topic gets a touch handler that opens a web
 * dialog or the topic list screen.
 */
using System;
using System.Collections;

using UnityEngine;

public class GUIHelpBaseListPart : GUIListPart
{
	[SerializeField]
	private ObjectBinding HELPBASE_ICON;
	
	[SerializeField]
	private ObjectBinding HELPBASE_TEXT;
	
	[SerializeField]
	private GameObject helpTopicPart;

	/// <summary>
	/// 一項目の縦幅 
	/// </summary>
	[SerializeField]
	private float verticalMargin_;
	/// <summary>
	/// Any inspector value is replaced in Awake by the computed margin.
	/// </summary>
	public float verticalMargin {
		get {
			return verticalMargin_;
		}
	}
	private float verticalSize;

	/// <summary>
	/// ヘルプ項目のサムネイル取得用辞書保存領域
	/// </summary>
	private IDictionary dictionary;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		// 余白計算
		float top = base.gameObject.collider.bounds.min.y;
		float base_top = helpTopicPart.collider.bounds.min.y;
		verticalSize = helpTopicPart.collider.bounds.size.y;
		// The margin is half the gap between the bottom of this row's collider and the bottom of
		// the template topic's collider; verticalSize is the template's collider height.
		verticalMargin_ = (base_top - top) / 2;
	}
	
	public void Build(HelpIconTable[] iTable, IDictionary dic)
	{
		dictionary = dic;
		
		// The dictionary must hold string "title" and "icon" entries; "topic", if present, is a
		// list of dictionaries.
		HELPBASE_TEXT.text = (string)dic["title"];
		
		//アイコン取得
		Texture2D iconImage = null;
		// The first table entry whose iconName matches is used; with no match the material keeps
		// its current texture.
		foreach (HelpIconTable hit in iTable)
		{
			if (hit.iconName == (string)dic["icon"])
			{
				iconImage = hit.iconImage;
				break;
			}
		}
		
		GameObject hel = HELPBASE_ICON.gameObject;
		if (iconImage != null && hel != null && hel.renderer != null)
		{
			hel.renderer.material.mainTexture = iconImage;
		}
		
		// ヘルプ項目が登録されている場合は、把握領域を拡大し、テキストフィールドを追加する。
		IList topic = (IList)dic["topic"];
		if (topic != null)
		{
			// 領域拡大
			exSpriteBorder eSpriteBorder = GetComponent<exSpriteBorder>();
			if(eSpriteBorder != null)
			{
				BoxCollider eBoxCollider = collider as BoxCollider;
				// One topic already fits, so the row grows for each extra topic by one topic
				// height plus one margin; 3 topics with size 40 and margin 5 add 90.
				float add = verticalSize * (topic.Count - 1)+(verticalMargin*(topic.Count-1));
				eSpriteBorder.height += add;
				eSpriteBorder.Commit(); // colliderの座標が修正されないとクリックの判定領域が修正されない

				// タイトルなどの座標修正
				foreach(Transform t in transform)
				{
					Transform tr = t;
					Vector3 v = t.position;
					Util.SetY(tr, v.y + (add / 2));
				}
			}
			
			// ヘルプ項目の追加
			int ncount = 0;
			// Read after the shift above, so the first topic starts from the template's new
			// position.
			Vector3 basePoint = helpTopicPart.transform.position;
			foreach(IDictionary elm in topic)
			{
				// The first topic reuses the template object itself; later topics are copies of
				// it.
				GameObject sp = helpTopicPart;
				if (ncount > 0)
				{
					sp = (GameObject)GameObject.Instantiate(helpTopicPart);
				}
				sp.transform.parent= transform;
				// Topics step down by size plus margin; with 40 and 5 they sit at offsets 0, -45
				// and -90.
				sp.transform.position = new Vector3(basePoint.x, basePoint.y - (ncount * (verticalSize + verticalMargin)), basePoint.z);




				GUICollider ctl = sp.GetComponent<GUICollider>();
				if (ctl != null)
				{
					// A per-iteration copy of the index, so each handler keeps its own topic
					// number rather than the loop's final count.
					int tmp = ncount;

					// Keys are checked in order helpid, url, text; a topic with none of them gets
					// no handler.
					if (elm.Contains("helpid"))
					{
						//ヘルプタイプ
						int id = int.Parse(elm["helpid"] as string);
						string url = APIAgent.Instance.GetUrlForHelpDetail(id);//詳細画面URL
						string title = elm["title"] as string;
						
						//--- WebView クリック・タッチイベント設定
						ctl.onTouchEnded += (Touch tag, Vector2 pos, bool flag) => {
							if (flag){
							CMDWebWindow.SetAlertText(string.Empty);
							CMDWebWindow.SetButtonFonts("閉じる");
							CMDWebWindow.title = title;
							CMDWebWindow.url = url;
							GUIMain.ShowCommonDialog(null, CMDWebWindow.isName);
							}
						};
					}
					else if (elm.Contains("url"))
					{
						string url = elm["url"] as string;
						string title = elm["title"] as string;

						//--- WebView クリック・タッチイベント設定
						ctl.onTouchEnded += (Touch tag, Vector2 pos, bool flag) => {
							if (flag){
							CMDWebWindow.SetAlertText(string.Empty);
							CMDWebWindow.SetButtonFonts("閉じる");
							CMDWebWindow.title = title;
							CMDWebWindow.url = url;
							GUIMain.ShowCommonDialog(null, CMDWebWindow.isName);
							}
						};
					}
					else if (elm.Contains("text"))
					{
						//--- Screen クリック・タッチイベント設定
						ctl.onTouchEnded += (Touch tag, Vector2 pos, bool flag) => {
							if (flag)
							{
								// The topic list screen gets the index of the touched topic and
								// the whole category dictionary stored by Build.
								GUIScreenHelpTopicList.helpCursor = tmp;
								GUIScreenHelpTopicList.helpData = dictionary;
								GUIMain.AddMultiScreen("UIHelpTopicList");
							}
						};
					}
				}

				//--- テキスト設定
				foreach (Transform t in sp.transform)
				{
					// Only a direct child named HELPTOPIC_TEXT receives the topic title.
					if (t.name == "HELPTOPIC_TEXT")
					{
						GameStringsFont s = t.GetComponent<GameStringsFont>();
						if (s != null)
						{
							s.text = (string)elm["title"];
						}
					}
				}
				ncount++;
			}
		}
		
	}
}
