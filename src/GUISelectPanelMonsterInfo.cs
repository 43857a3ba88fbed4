/*
 * Shows given GameObjects as horizontal slots in snap mode, turned on in Awake by clearing
 * FreeScrollMode. AllBuild walks the list backwards so the last element sits rightmost, and links
 * each part to its source object. It sets the scroll range and starts at the slot for reversed
 * index 0, clamped into range. The two insert-location methods turn a screen point into a slot
 * index, then into a world position for that slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelMonsterInfo : GUISelectPanelPartsLR
{
	private float lastWidth;
	
	public bool initLocation{get;set;}
	protected override void Awake()
	{
		base.Awake();
		
		FreeScrollMode = false;
	}
    
    
	private void UpdateParts()
	{
	}
	
	protected override void Update()
	{
		UpdateParts();
		
		base.Update();
	}
    
	public void AllBuild(List<GameObject> wdatas)
    {
		// The first element is set before InitBuid; each loop pass then sets selectParts before
		// its AddBuidPart call.
		selectParts = wdatas[0];
		InitBuid();
		partsCount = wdatas.Count;
		if (selectCollider != null) 
        {
			float pitch = selectCollider.width + horizontalMargin;
			float listWidth = partsCount * pitch + horizontalBorder * 2.0f;
			float columnX = listWidth / 2.0f - horizontalBorder - pitch / 2.0f;
			int partIndex = 0;
			// Example: width 200, margin 20, border 10 and 3 parts give pitch 220, list width 680
			// and columns 220, 0, -220, with the last element at 220.
			for (int i = wdatas.Count-1; i>=0; i--)
			{   
				selectParts = wdatas[i];
				
				GameObject partObject = AddBuidPart();
				partObject.name = wdatas[i].name+" ("+partIndex.ToString()+")";
				
				// 位置の確定
				partObject.transform.localPosition = new Vector3(columnX, 0, -5);
				
				GUIListPartsMonsterInfo listPart = partObject.GetComponent<GUIListPartsMonsterInfo>();
				if (listPart != null)
				{
					listPart.MonsterInfoGo = wdatas[i];
				}
				columnX -= pitch;
				partIndex += 1;
			}
			width = listWidth;
			
			lastWidth = width;

			listViewRect = boundingRect;
			minLocate = listViewRect.xMin - parent.listViewRect.xMin;
			
			maxLocate =
				minLocate + listWidth - parent.listViewRect.width ;
			
			if (maxLocate < minLocate) {
				// 上は強制的に０＋ボーダーへ
				maxLocate = minLocate;
			}
				
			// 初期化
        	if (minLocate > selectLoc || initLocation) {
				selectLoc = minLocate;
				initLocation = false;
        	}
        	if (maxLocate < selectLoc) {
        		selectLoc = maxLocate;
        	}

			// Overrides the clamp above: minLocate + pitch × (count - 1), e.g. -1000 + 440 = -560;
			// InitMinMaxLocation then clamps it into range.
			selectLoc = GetLocationByIdxRev(0);

			InitMinMaxLocation();
		}
	}
	
	
	/// <summary> /// Min=Maxを防ぐ /// </summary>
	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		
		minLocate = listViewRect.xMin - parent.listViewRect.xMin;
		maxLocate = minLocate + width - parent.listViewRect.width;
		
		if (maxLocate < minLocate) {
			// 上は強制的に０＋ボーダーへ
			maxLocate = minLocate ;
		}
		if (minLocate > selectLoc || initLocation) {
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if (maxLocate < selectLoc) {
			selectLoc = maxLocate;
		}
		Debug.Log("############_MIN_LOCATE = " + minLocate.ToString());
		Debug.Log("############_MAX_LOCATE = " + maxLocate.ToString());
	}
	
	/// <summary>
	/// Index grows to the left: with list width 680 and pitch 220, an offset of 0 gives 450 / 220 =
	/// 2 and an offset of 220 gives 1; the cast truncates toward zero.
	/// </summary>
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cam = GUIManager.Instance.camera;
		Vector3 wordPos =cam.ScreenToWorldPoint(pos) - transform.position;
		
		float width1 = selectCollider.width;
		float all = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder * 2.0f;
		
		float pos_x = -wordPos.x + (all/2) + ((selectCollider.width + horizontalMargin)/2);
		
		return (int)(pos_x / (selectCollider.width + horizontalMargin));
	}
	/// <summary>
	/// 挿入位置のワールド座標を取得
	/// </summary>
	/// <param name="pos">Position.</param>
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int idx = GetInsertLoactionOfScreenPoint(pos);
		
		// 挿入場所を取得（この場所に動く）
		float InsertLocationPoint = (selectCollider.width+horizontalMargin) * idx + horizontalBorder;
		
		// 枠からの座標への変更
		float all = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder * 2.0f;
		
		float distination_X = (all/2) - InsertLocationPoint;
		
		Vector3 distination_Vector = new Vector3(transform.position.x + distination_X , transform.position.y, transform.position.z - 2);
		
		return distination_Vector;
	}
}
