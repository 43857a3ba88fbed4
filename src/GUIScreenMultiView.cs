/*
 * A list screen that holds several select panels in multilistViewObject. ShowGUI shows each
 * GUISelectPanel before the base screen, and BuildMonsterList fills each monster panel either from
 * the cached lastPanel list or from a fresh MonsterManager list. InListViewDialog and CloseDialog
 * form a pair: the first clones the tapped part and slides it and its panel to a computed top
 * position while a common dialog scales in, and the second slides them back and shrinks the
 * dialog. Both end with an iTween MoveTo on this object that has no position, used as a timer that
 * calls CompleteHandler or CloseHandler by name after fadeTime.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class GUIScreenMultiView : GUIScreenListView {
	public	List< GameObject >	multilistViewObject;		//マルチ用.
    /// <summary>
    /// Holds the list built last. BuildMonsterList reuses it when useLastPanel is set.
    /// </summary>
    public List<MonsterData>    lastPanel;                  //クリポが切り替わったときのリストを消さないように.
				
											/// <summary>
											/// Static, so opening or closing a dialog from one
											/// instance replaces the callbacks stored by another.
											/// </summary>
											private static System.Action<int>	callBack;
                        					private static System.Action		endCallBack;
	private Vector3			usePartPosition;
	private GameObject		selectPart;
    protected GameObject	uiPartSelectObj;
	private Vector3			topPartPosition;
	private	GUISelectPanelParts		selectPanel;
	private static readonly float	fadeTime			= 0.1f;
	/// <summary>
	/// The moving part sits at this z. The loaded dialog is placed at local z -201, one unit below
	/// it.
	/// </summary>
	private static readonly float	dialogBarrierZ		= -200f;

    /// <summary>
    /// When false, CloseHandler leaves the barrier, the dialog and the cloned part in place and
    /// only runs the end callback.
    /// </summary>
    protected bool isCloseDestory = true;

	//表示.
	public override void ShowGUI()
	{
        if (multilistViewObject != null)
        {
            foreach (GameObject obj in multilistViewObject)
            {
                if (obj == null)
                {
                    continue;
                }

                GUISelectPanel panel = obj.GetComponent<GUISelectPanel>();
                if (panel != null)
                {
                    panel.ShowGUI();
                }
            }
        }

		base.ShowGUI();
	}

	/**
	 * モンスター情報の一ビルド.
	 */
	public virtual		void	BuildMonsterList(MonsterSelectBehaviour bh = MonsterSelectBehaviour.All, bool useLastPanel = false)
	{
		if (multilistViewObject != null)
		{
            //データの作成処理をする.
            foreach (GameObject obj in multilistViewObject)
            {
                // nullか名前がPanelで終わらないものは処理しない.
                if (obj == null || !obj.name.EndsWith("Panel"))
                {
                    continue;
                }                

				GUISelectPanelMonster  panel = obj.GetComponent<GUISelectPanelMonster>();
                if (panel == null)
                {
                    continue;
                }

                // lastlist is the same object as lastPanel, not a copy, so any change made by the
                // sort or icon calls lands on the cached list itself.
                if (useLastPanel && lastPanel != null)
                {
                    List<MonsterData> lastlist = lastPanel;
                    MonsterManager.SortMonsterData(lastlist, MonsterManager.sortBehaviour);
                    MonsterManager.IconSetMonsterData(lastlist, MonsterManager.sortBehaviour);
                    panel.AllBuild(lastlist);
                }
                else
                {
                    // モンスターデータリストの取得.
                    List<MonsterData>	listMonster = MonsterManager.GetMonsterList(bh);
                    // Overwritten for each matching panel, so with several panels the cache holds
                    // the list fetched last.
                    lastPanel = listMonster;
                    panel.AllBuild(listMonster);
                }
			}
		}
	}
    
    /// <summary>
    /// Unity calls this private method, which forwards to the base cleanup.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
    }
				
	protected void ReSetTopPartPosition()
	{
		if (selectPanel != null)
		{
			GUICollider	collider	= selectPanel.selectCollider;
			
			if (collider != null)
			{
				// x adds the panel's x and the cloned part's x. y sits below the list top by the
				// panel's border, its margin and half the collider height: yMin -300, border 10,
				// margin 5 and height 80 give 300-10-5-40 = 245. selectPart must already exist
				// here.
				topPartPosition = new Vector3(selectPanel.transform.position.x + selectPart.transform.position.x, -listViewRect.yMin - selectPanel.verticalBorder - selectPanel.verticalMargin - (collider.height / 2.0f), dialogBarrierZ);
			}
		}
	}
	
	protected void InListViewDialog(System.Action<int> f, GameObject obj, string partName, GUISelectPanelParts panel, bool verticalspace = true)
	{
		//保持する値の刷新
		selectPanel = panel;							//ダイアログを呼び出したパネル.
		callBack = f;									//選択時のコールバック.
		// The original position is kept so that CloseDialog can slide the clone back to it.
		usePartPosition = obj.transform.position;		//元の位置を保持.
	
		//ダイアログパーツに使用するパーツの生成.
		selectPart = Instantiate(obj) as GameObject;
		Util.DisableCollider(selectPart);	
		
		//表示の位置を再計算する.
		ReSetTopPartPosition();
		selectPart.transform.position = new Vector3(usePartPosition.x, usePartPosition.y, dialogBarrierZ);

		//パーツの移動処理(アニメーション)
		if (selectPart != null)
		{
			iTween.MoveTo(selectPart, iTween.Hash("islocal", true,
			                                      "position", topPartPosition,
			                                      "time", fadeTime,
			                                      "easeType", "linear"));
		} 
		
		//コンボボックスの移動処理(アニメーション)
		//選択した場所まで持っていくためにどれくらい動かして上げればいいのか計算.
		if (selectPanel != null)
		{
			// The panel moves by the same offset as the part, so the part keeps its place relative
			// to the panel. The panel stays disabled until CloseDialog.
			Vector3 dir = topPartPosition - usePartPosition;
			iTween.MoveTo(selectPanel.gameObject, iTween.Hash("islocal", true,
			                                                  "position", selectPanel.transform.position + new Vector3(dir.x, dir.y, 0.0f),
			                                                  "time", fadeTime,
			                                                  "easeType", "linear"));

			selectPanel.enabled = false;
		}
				
		//ダイアログの表示.
		uiPartSelectObj = GUIManager.LoadCommonGUI(partName, this.gameObject);
		Util.SetLocalZ(uiPartSelectObj.transform, dialogBarrierZ - 1.0f);

        if (verticalspace)
        {
            Util.SetLocalY(uiPartSelectObj.transform, uiPartSelectObj.transform.localPosition.y + GUIMain.VerticalSpaceSize);
        }

		if (uiPartSelectObj != null)
		{
			// The target scale is read into the hash before the scale is zeroed below, so the
			// dialog grows from nothing to its loaded scale.
			iTween.ScaleTo(uiPartSelectObj, iTween.Hash("islocal", true ,
			                                            "scale", uiPartSelectObj.transform.localScale,
			                                            "time", fadeTime,
			                                            "easeType", "linear"));
			uiPartSelectObj.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		}

		//間接的ににコンプリートを呼び出しているのでcompleteHandlerをcreateしている.
		iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true,
		                                           "time", fadeTime,
		                                           "oncomplete", "CompleteHandler",
		                                           "easeType", "linear"));
		
		//バリアー表示.
		GUIManager.ShowGUI("ListViewDialogBarrier");
	}
	
	private void CompleteHandler()
	{
		if (uiPartSelectObj != null)
		{
			GUICommonSelectPartsDialog	dialog = uiPartSelectObj.GetComponent<GUICommonSelectPartsDialog>();
			
			if (dialog != null)
			{
				// The selection callback reaches the dialog only once the opening animations have
				// had fadeTime to run.
				dialog.ShowGUI(callBack);
			}
		}
	}
				
	protected void CloseDialog(System.Action closeEnd = null)
	{
		endCallBack = closeEnd;
		
		//パーツをスライドさせて元の位置に戻す処理.
		if (selectPart != null)
		{
			iTween.MoveTo(selectPart, iTween.Hash("islocal", true,
			                                      "position" , new Vector3(usePartPosition.x, usePartPosition.y, dialogBarrierZ),
			                                      "time", fadeTime,
			                                      "easeType", "linear"));
		}
		
		//コンボボックスをスライドさせて元に戻す処理.
		if (selectPanel != null)
		{
			selectPanel.enabled = true;
			// Reverses the opening offset. The panel returns exactly only if topPartPosition and
			// usePartPosition were not changed while the dialog was open.
			Vector3 dir = topPartPosition - usePartPosition;
			iTween.MoveTo(selectPanel.gameObject, iTween.Hash("islocal", true,
			                                                  "position", selectPanel.transform.position - new Vector3(dir.x , dir.y, 0.0f),
			                                                  "time", fadeTime,
			                                                  "easeType", "linear"));
		}
		
		//消します.
		if (uiPartSelectObj != null)
		{
			iTween.ScaleTo(uiPartSelectObj, iTween.Hash("islocal", true,
			                                            "scale", new Vector3(0.0f, 0.0f, 0.0f),
			                                            "time", fadeTime,
			                                            "easeType", "linear"));
		}
		
		//そのあと処理でcompleteを呼び出しているのでcallback先はcomplete.
		iTween.MoveTo(this.gameObject, iTween.Hash("time", fadeTime,
		                                           "oncomplete", "CloseHandler",
		                                           "easeType", "linear"));
	}
	
	protected virtual void CloseHandler()
	{
        if (isCloseDestory)
        {
            GUIManager.HideGUI("ListViewDialogBarrier");

            if (uiPartSelectObj != null)
            {
                Destroy(uiPartSelectObj);
            }
        
            if (selectPart != null)
            {
                Destroy(selectPart);
            }
        }
		
		// Runs whether or not anything was destroyed.
		if (endCallBack != null)
		{
			endCallBack();
		}
	}
}
