/*
 * Keeps one tab of a list selected and restyles the tabs. SelectTab accepts an index, a collider
 * or the tab object, ignores a repeat of the current tab and records the new one. Only when a
 * callback object and a method name are both set does it restyle every tab and send that method
 * name to the callback object, passing the chosen tab. The first and last tabs use left and right
 * sprites; the others use middle ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUITripleTab : MonoBehaviour
{
	/// <summary>
	/// 管理しているタブのリスト管理
	/// </summary>
	[SerializeField] private List<GameObject> goTabList;
	/// <summary>
	/// 開始時に選択してるタブID
	/// </summary>
	public int startTabId = 0;
	/// <summary>
	/// 初期化時に表示しているタブを覚えておく
	/// </summary>
	private GameObject selectGo = null;
	/// <summary>
	/// 呼び出し先クラスを保持する
	/// </summary>
	[SerializeField]
	public GameObject CallBackClass = null;
	/// <summary>
	/// 呼び出し時の名前を保持する
	/// </summary>
	[SerializeField]
    public string MethodToInvoke = null;

	// 参照取得
	public List<GameObject> TabList
	{
		get{return goTabList;}
	}

	public GameObject SelectGameObject
	{
		get{return selectGo;}
	}

	// 開始時の初期化
	private void Start()
	{
		// selectGo is still null here, so the start tab always passes the repeat check and the
		// callback fires on the first frame.
		SelectTab(goTabList[startTabId]);
	}

	// TabIDで選択
	public void SelectTab( int tabId )
	{
		SelectTab( goTabList[ tabId ] );
	}

	// クラスの古い判定用
	public void SelectTab( GUICollider col )
	{
		SelectTab( col.gameObject );
	}

	// タブを選択状態にする
    public void SelectTab(GameObject goSend)
    {
		Debug.Log("SelectTab START 1");

		// Reselecting the current tab does nothing, so the callback is not sent twice. selectGo is
		// updated even when styling and the callback are skipped.
		if(null != selectGo && selectGo.Equals( goSend ) )
		{
			return;
		}

		// 選択したデータを保持しておく
		selectGo = goSend;
		
		// 呼び出し先がnullの場合は処理をスキップ
		if( this.MethodToInvoke != null && null != this.CallBackClass )
		{
			// 汎用でタブの絵を切り替える
            for (int i = 0; i < goTabList.Count; i++)
            {
                GameObject item = goTabList[i];
				exSpriteBorder border = item.GetComponent<exSpriteBorder>();

				// The pressed tab gets an off sprite, shows its children named ...Press and hides
				// ...Release; every other tab gets on sprites and the reverse.
				if( item == goSend )
                {//押された
                    // With a single tab, index 0 is both first and last and takes the left sprite.
                    if (i == 0)
					{//左
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_off_left");
					}
					else if( goTabList.Count - 1 == i)
					{//右
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_off_right");
					}
					else
					{//中
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_off_middle");
					}

					foreach (Transform child in item.transform)
					{
	                    if (child.name.EndsWith("Press"))
	                    {//Press
							child.gameObject.SetActive(true);
	                    }
	                    else if (child.name.EndsWith("Release"))
	                    {//離されている
							child.gameObject.SetActive(false);
	                    }
	                }
				}
				else
                {//押されてない側
                    if (i == 0)
					{//左
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_on_left");
					}
					else if( goTabList.Count - 1 == i)
					{//右
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_on_right");
					}
					else
					{//中
						Ex2DUtil.ChangeSpriteExSpriteBorder(border, "CommonUI01_btn_sw_on_middle");
					}

					foreach (Transform child in item.transform)
					{
	                    if (child.name.EndsWith("Press"))
	                    {
							child.gameObject.SetActive(false);
	                    }
	                    else if (child.name.EndsWith("Release"))
	                    {
							child.gameObject.SetActive(true);
	                    }
	                }
				}
			}

            // 表示処理
            // 選択したタブのオブジェクトをメソッド処理の引数として使用する
			Debug.Log("SelectTab START 2");
			// RequireReceiver makes Unity report an error if nothing on CallBackClass handles this
			// method.
			this.CallBackClass.SendMessage( MethodToInvoke, goSend, SendMessageOptions.RequireReceiver );
		}
	}

    /// <summary>
    /// Turns touch off for every tab; this and EnableCollider expect each tab to carry a
    /// GUICollider.
    /// </summary>
    public void DisableCollider()
    {
        foreach (GameObject item in goTabList)
        {
            GUICollider col = item.GetComponent<GUICollider>();
            col.activeCollider = false;
        }
    }

    public void EnableCollider()
    {
        foreach (GameObject item in goTabList)
        {
            GUICollider col = item.GetComponent<GUICollider>();
            col.activeCollider = true;
        }
    }
}
