/*
 * Builds and closes an event banner window. Awake calls SetCommonUI, which loads the list panel
 * and part prefabs under this object, links the panel to this view, registers it as the first
 * multi-list view, hides the part prefab, and fills the panel through CreateItem. PushCancelButton
 * disables the panel, shrinks the window with iTween, destroys it once the tween ends, and runs
 * the callback stored by SetButtonAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventBannerView : GUICommonMultiView {
	
	private GameObject 				m_SelectListObj;		// セレクトリストプレハブ
	private GameObject				m_SelectPartsObj;		// パーツプレハブ
	
	// リストプレハブのUI
	private EventBannerSelectListPanel			m_SelectListPanel;
	
	// コールバック
	private Action					m_CloseCallback;
	
	// UI
	protected override void Awake ()
	{
		base.Awake ();
		
		SetCommonUI();
	}
	
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		
	}
	
//************************ ここからプライベート ************************
	
	/** 共通部分のUIを作る */
	private void SetCommonUI()
	{

		m_SelectListObj = GUIManager.LoadCommonGUI( "World/EventBanner/EventBannerSelectListPanel",gameObject );
		m_SelectPartsObj = GUIManager.LoadCommonGUI( "World/EventBanner/EventBannerParts",gameObject );
		
		m_SelectListPanel = m_SelectListObj.GetComponent<EventBannerSelectListPanel>();
		
		m_SelectListPanel.SetParentListView2( gameObject );
		
		foreach (Transform t in m_SelectPartsObj.transform) {
			if( t.gameObject.name == "PanelParts")
			{
				m_SelectListPanel.selectParts = t.gameObject;
			}
		}
		
		
		Util.SetLocalZ(gameObject.transform,-400);
		
		multilistViewObject[0] = m_SelectListObj;
		
		// パーツの非表示
		m_SelectPartsObj.SetActive(false);
		
		
		// Overwrites any PanelParts child picked in the loop above, so the panel ends up using the
		// whole parts object.
		m_SelectListPanel.selectParts = m_SelectPartsObj;
		
		CreateItem();
	}
	
	
	
	/** テストとしてアイテムデータを生成する */
	private void CreateItem()
	{
		List<EventBannerParts.BannerItem> list = new List<EventBannerParts.BannerItem>();
		for (int i = 0 ; i < 5 ; i ++)
		{
			EventBannerParts.BannerItem item = new EventBannerParts.BannerItem();
			// Even indices are open and odd ones are not, and Time runs 100000 to 100004, all
			// under EventBannerParts' 172800 cut, so every banner shows time only.
			if( i % 2 == 0)
			{
				item.OpenStatus = true;
			}
			else
			{
				item.OpenStatus = false;
			}
			item.Time = i + 100000;
			
			list.Add( item );
		}
			
		m_SelectListPanel.AllBuild( list ,0 );
	}
	
		
	/** ウィンドウを縮小して閉じる */
	private void PushCancelButton()
	{
		Hashtable args = new Hashtable ();
		float delayTime = 0;
		Vector3 scaleSmall = new Vector3 (0.01f, 0.01f, 1f);
		if (m_SelectListPanel != null) {
			
			m_SelectListPanel.gameObject.SetActive(false);		// 下回りのボタンは見た目だけよりボタン押下無効
			
			DeleteiTween (gameObject);
			args.Add ("x", scaleSmall.x);
			args.Add ("y", scaleSmall.y);
			args.Add ("time", 0.16f);
			args.Add ("delay", delayTime);
			args.Add ("easeType", "easeInSine");
			args.Add ("oncompletetarget", gameObject);
			// iTween calls DestroyWindow by name on oncompletetarget, so the window is removed
			// only after the 0.16 s shrink.
			args.Add ("oncomplete", "DestroyWindow");
			args.Add ("islocal", true );
			iTween.ScaleTo (gameObject, args);
		}
		
		// Runs at once, not after the shrink, and also when the panel is null.
		if( m_CloseCallback != null ) {
			m_CloseCallback();	
		}
	}
	
	/** 閉じるボタンに紐付ける */
	public void SetButtonAction( Action CloseCallback )
	{
		m_CloseCallback = CloseCallback;
	}
	
	/** ウィンドウを削除する（itweenのcompleteターゲット用）＝隠蔽用してる間違ってはない。 */
	private void DestroyWindow ()
	{
		Destroy (gameObject);
	}
	
	/** Itweenを削除する */
	private void DeleteiTween (GameObject go)
	{
		iTween DstTween = go.GetComponent<iTween> ();
				
		if (null != DstTween) {
			Destroy (DstTween);
		}
	}
}
