/*
 * Builds a grid of list items from the listViewParts template, lays them out in rows inside
 * boundingRect, and sets the scroll range for this panel within its parent. ShowGUI destroys the
 * old items, makes one copy per accepted index, sorts the copies by name, then places them left to
 * right and top to bottom. It sets height, width and selectLoc for the base panel. HideGUI drops
 * the same items. GetVerticalScrollPer reads back the scroll bounds that ShowGUI stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class GUIVerticalListView : GUISelectPanel {

	public int partsNum = 5;
	public float verticalBorder = 32.0f;
	protected List<GameObject> partsList = new List<GameObject>();

	protected Rect listRect;
	public int partsStartNum;//パーツ開始番号

	protected override void Awake(){
		base.Awake();
	}
	protected virtual bool CheckParts(int pn)
	{
		return true;
	}

	protected virtual bool EffectParts(GameObject gObj)
	{
		return true;
	}


	protected virtual string MakeName(int i)
	{
		// Zero padding keeps string order the same as index order up to 999, which the name sort
		// in ShowGUI relies on.
		return "panel" + i.ToString("D3");
	}

	public override void ShowGUI()
	{

		if(listViewParts != null){
			// 既存のパーツを消去
			if(partsList != null && partsList.Count > 0)
			{
				foreach( var p in partsList ) 
				{
					// Old items are destroyed first, so calling ShowGUI again does not pile up
					// copies.
					Destroy(p);
				}
			}
			partsList = new List<GameObject>();
		
			//GUIListViewPartsコンポーネントを取得．サイズを取得するために利用する．
			GUIListViewParts lvp = listViewParts.GetComponent<GUIListViewParts>();

			if (lvp != null) {
				var partsRectHeight = lvp.boundingRect.height + lvp.border * 2;
				var partsRectWidth = lvp.boundingRect.width + lvp.border * 2;

				// If partsStartNum is at least partsNum, no items are made and partsLevel becomes
				// 0.
				for (int i = partsStartNum; i < partsNum; i++) {
					if( CheckParts(i) == false ) continue;
					var go = Instantiate (listViewParts) as GameObject;
					if (go != null) {
						//適用
						go.name = MakeName(i);
						go.SetActiveRecursively(true);
						go.transform.parent = this.transform;
						GUIListViewParts setTex = go.GetComponent<GUIListViewParts>();
						if (setTex != null) {
							if(setTex.guageBar != null){
								setTex.guageBar.name = GUIMain.equipItem + i.ToString("D2") + "Health";
							}
							setTex.ShowGUI();
						}
						//キャラ構造の位置をクリア
						Util.ClearTransform(go);
						// ClearTransform resets the copy's transform, and z is then set to -10.
						// The template itself is moved to z -10000 below.
						go.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
						EffectParts (go);
						//リストに追加
						partsList.Add (go);
					}
				}

				//partsListをnameでソートかける
				partsList.Sort((GameObject x, GameObject y) => string.Compare(x.name,y.name));
				//横に利用できるパーツの数
				var partsPerLevel = Mathf.Max((int)(boundingRect.width / partsRectWidth), 1);
				//縦に配置するパーツの列数
				var partsLevel = (int)Math.Ceiling((float)partsList.Count / (float)partsPerLevel);
				//横の余白
				var horizontalBorder = (boundingRect.width - partsPerLevel * partsRectWidth + partsRectWidth) / 2.0f;
				//高さの調整
				var realHeight = (partsLevel * partsRectHeight) + (verticalBorder*2.0f);

				height = realHeight;
				listViewRect = boundingRect;

				//パーツを配置
				int x = 0;
				int y = 0;
				foreach (var p in partsList) {
					p.transform.localPosition = new Vector3 (listViewRect.xMin + 
					                                         horizontalBorder + x * partsRectWidth, 
					                                         listViewRect.yMax - verticalBorder - y * partsRectHeight - (partsRectHeight/2.0f),
					                                         -10.0f);
					x++;
					//横に配置するパーツの数を超えたら、改行する
					if (x >= partsPerLevel) {
						x = 0;
						y++;
					}
				}


				//スクロールできる範囲を作る．できないときは0にする．
//				localPositionに0を指定したとき画面にパーツが一つも映らない位置，かつ1行目と2行目のパーツの間の区切り線が見えない位置が0の位置になるように調整
				minLocate = (listViewRect.yMin - parent.listViewRect.yMin);
				maxLocate = minLocate + (partsRectHeight * partsLevel) - parent.listViewRect.height + verticalBorder * 2.0f;
				// If the content is shorter than the parent view, the range collapses to the
				// single point minLocate.
				if(maxLocate < minLocate) maxLocate = minLocate;
				// The keep-position flag lasts for only one call, because it is reset right after.
				// Without it, the scroll position returns to the top of the range.
				if(nonUpdateScrollPos== false){
					if( Property.debugLog ){
						Debug.Log ("nonUpdateScrollPos " + nonUpdateScrollPos);
					}
					selectLoc = minLocate;
				}
				nonUpdateScrollPos = false;
				// The saved position is then clamped into the new range.
				if( minLocate > selectLoc){ selectLoc = minLocate;}
				if( maxLocate < selectLoc){ selectLoc = maxLocate;}
				width = parent.listViewRect.width;
				height += parent.listViewRect.height * 2.0f;
			
			}

			//ListViewPartsを最背面に行く．
			Vector3 pos = listViewParts.transform.localPosition;
			pos.z = -10000.0f;
			listViewParts.transform.localPosition = pos;
		}
	}

	void SelectPanel(string name)
	{
		// Nothing happens when the parent has no GUIScreen.
		GUIScreen screen = this.transform.parent.gameObject.GetComponent<GUIScreen> ();
		if(screen != null) {
			screen.SelectItem(name);
		}
	}

	public override void HideGUI()
	{
		base.HideGUI ();
		foreach( var p in partsList ) 
		{
			Destroy(p);
		}
		partsList = new List<GameObject>();
	}

	public override float GetVerticalScrollPer(){
		if( maxLocate <= minLocate ) return 0.0f;
		// Gives 0 when there is no scroll range. Otherwise it gives the y position as a fraction
		// of the range, without clamping.
		return ( gameObject.transform.localPosition.y - minLocate ) / ( maxLocate - minLocate );
	}
}
