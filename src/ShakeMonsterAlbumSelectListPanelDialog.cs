/*
 * Builds a vertical list with one row per rarity from 0 to 5 and sets its scroll range against the
 * parent view. AllBuild creates a part per item and sums the heights. It then places the rows from
 * rarity 5 at the top down to 0 and derives minLocate, maxLocate and selectLoc. The two
 * insert-location methods map a screen point to a row index and back to a world position, treating
 * every row as selectCollider height tall.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GUIListPartsのPanel
/// </summary>
public class ShakeMonsterAlbumSelectListPanelDialog : GUISelectPanelParts
{

	/// <summary>
	/// リスト初期位置フラグ
	/// </summary>
	public bool initLocation { get; set; }

	protected override void InitChild( Transform tran )
	{
		base.InitChild( tran );
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	/// <summary>
	/// Alls the build.
	/// </summary>
	public void AllBuild( ShakeMonsterAlbumData data )
	{
		// 項目除去
		InitBuid();
		// 値取得
		partsCount = data.Items.Length;
		
		if(selectCollider != null){
			float nextLoc = 0f;
			float height = verticalBorder * 2;			//!< 上下のマージンを足して描画。
			float startPos = 0f;
			float initX = horizontalBorder;				//!< リストを描くときのターゲットとなるX
			Dictionary<int,GameObject> gameObjectDic = new Dictionary<int,GameObject>();
			foreach( ShakeMonsterAlbumRareItem rareItem in data.Items )
			{
				if( rareItem.Rare > 5 )continue;
				GameObject partsButton = AddBuidPart( false );
				partsButton.name = " (" + rareItem.Rare.ToString() + ")";
				GUIListPartsShakeMonsterAlbumDialog parts
					= partsButton.GetComponent<GUIListPartsShakeMonsterAlbumDialog>();
				if( parts != null )
				{
					parts.AlbumRareItem = rareItem;
					parts.RareIndex = rareItem.Rare;
					parts.ShowGUI();
					height += parts.GetSizeH() + verticalMargin;
				}
				// A repeated Rare value makes Dictionary.Add throw.
				gameObjectDic.Add( rareItem.Rare, partsButton );
			}
			
			bool firstFlag = true;
			// Higher rarity is placed higher; parts with a negative Rare are created but never
			// positioned.
			for( int rareCount = 5; rareCount >= 0; rareCount-- )
			{
				if(!gameObjectDic.ContainsKey( rareCount )) continue;
				GUIListPartsShakeMonsterAlbumDialog partsButton
					= gameObjectDic[rareCount].GetComponent<GUIListPartsShakeMonsterAlbumDialog>();
				if( partsButton != null )
				{
					nextLoc = partsButton.GetSizeH() + verticalMargin;
				}
				if( firstFlag )
				{
					// The first placed row sets the top. With height 500, a row of 100 and a
					// margin of 10, nextLoc is 110 and startPos is 250 - 50 + 70 = 270, and the
					// next row goes to 160.
					startPos = ( height / 2 ) - ( ( nextLoc - verticalMargin ) / 2 ) + 70f;
					firstFlag = false;
				}
				gameObjectDic[rareCount].transform.localPosition
					= new Vector3( initX, startPos, -20f );
				startPos -= nextLoc;
			}
			
			this.height = height;
			
			listViewRect = boundingRect;
			// minLocate is this panel's bottom offset from the parent view's bottom; maxLocate
			// adds the content height minus the view height.
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			maxLocate = minLocate + height - parent2.listViewRect.height;
			
			if(maxLocate < minLocate){//最大最小逆転
				maxLocate = minLocate;
			}
			
			if(minLocate > selectLoc || initLocation){
				selectLoc = minLocate;
				initLocation = false;
			}
			
			if(maxLocate < selectLoc){//オーバーしている場合、最下部の位置を入る
				selectLoc = maxLocate;	
			}
			
			selectLoc = minLocate;		//<! Listの最上から描画する　”ここでセットしないと出来上がったら生成しなおさなければならない”
		}
	}
		
		/// <summary>
		/// Same range calculation as the end of AllBuild, but it keeps selectLoc within range
		/// instead of resetting it to minLocate.
		/// </summary>
		private void InitMinMaxLocation(){
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		
		if(maxLocate < minLocate){//最大最小逆転
			maxLocate = minLocate;
		}
		
		if(minLocate > selectLoc || initLocation){
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if(maxLocate < selectLoc){//オーバーしている場合、最下部の位置を入る
			selectLoc = maxLocate;	
		}
	}
	
	/// <summary>
	/// disp
	/// リストビューから入れ替え用ビューの操作
	/// </summary>
	/// <returns>
	/// The insert loaction of screen point.
	/// </returns>
	/// <param name='pos'>
	/// flag
	/// </param>
	public int GetInsertLoactionOfScreenPoint(Vector2 pos){
		Camera camera = Singleton<GUIManager>.Instance.camera;
		Vector3 tapPos = camera.ScreenToWorldPoint(pos) - transform.position;
		
		float _selectHeight = selectCollider.height;
		float listHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		// The row pitch is selectCollider.height + verticalMargin. With a height of 90, a margin
		// of 10, three parts and a border of 5, the list is 310 tall, and a tap 100 above the
		// panel centre gives -100 + 155 + 50 = 105, so the index is 1. The int cast truncates
		// toward zero.
		float relativeVal = -tapPos.y + listHeight / 2 + (selectCollider.height + verticalMargin) / 2;
		float posIndex = ( relativeVal / (selectCollider.height + verticalMargin));		//!< index with (Screen Position) -> (Pane Position)
		
		return (int)posIndex;
	}
	
	/// <summary>
	/// Gets the insert loaction of panel point.
	/// リストビューから入れ替え用ビューの操作
	/// 座標表現の高さから入れ替えターゲットの位置を補正して返す
	/// </summary>
	/// <returns>
	/// Normalized position for pane
	/// </returns>
	/// <param name='pos'>
	/// Position.
	/// </param>
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos){
		int index = GetInsertLoactionOfScreenPoint( pos );
		
		// Reverses the index mapping: with the same numbers, index 1 lies 105 from the top, so 155
		// - 105 = 50 above the panel centre; z is lowered by 2.
		float relativeVal = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float relativeMaxVal = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		
		float relativePosY = (relativeMaxVal / 2) - relativeVal;
		
		Vector3 vSetPos = new Vector3(transform.position.x,transform.position.y + relativePosY,transform.position.z -2);
		return vSetPos;
	}
}
