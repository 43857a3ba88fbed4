/*
 * Lays out one EventBannerParts per banner item in a vertical scrolling panel and keeps the scroll
 * location inside its limits. AllBuild resets the build, clears the sort dictionary and parts
 * list, adds one part per item via AddBuidPart, stacks them top to bottom, hands each its item,
 * then sets the panel height, scroll bounds and selectLoc. Touch handlers record the latest
 * position only while activeCollider is set. The two insert-location methods map a screen point to
 * a row index and back to a world position using the layout's row pitch.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventBannerSelectListPanel : GUISelectPanelParts
{
	/// <summary>
	/// Created on the first AllBuild and cleared on later ones; IconDisplayAtt returns early while
	/// it is still null.
	/// </summary>
	List<EventBannerParts> listparts = null;	// 表示パーツのリスト
	
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	/// <summary>
	/// When true, the next bound pass snaps selectLoc to minLocate and then sets this back to
	/// false.
	/// </summary>
	public bool initLocation{get;set;}


	
	// ダイレクトからソートIDにアクセスしたいのでフィールドとして定義しておく
	private Dictionary<int, int> sortWork = new Dictionary<int, int>();
	
	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
	}
		
	public override void ShowGUI ()
	{
		base.ShowGUI ();
	}
	
	public override void OnTouchBegan ( Touch touch, Vector2 pos )
	{
		if( ! activeCollider ) return;
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved ( Touch touch, Vector2 pos )
	{
		if( ! activeCollider ) return;
		nowPostion = pos;
		
		base.OnTouchMoved (touch, pos);
	}		
	
	public override void OnTouchEnded ( Touch touch, Vector2 pos, bool flag )
	{		
		if( ! activeCollider ) return;
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
	}
	
	
	/** フィルターが変更された為、リビルド */
	public void ResetBuild ( List<MonsterData> datas )
	{
	}
	
	public void AllBuild ( List<EventBannerParts.BannerItem> ItemList, int sortid)
	{
		InitBuid();
		
		// ソートIDエリアをクリアする
		sortWork.Clear();
		
		if( listparts == null )
		{
			// このリストに追加したパーツに値をセットしていく
			listparts = new List<EventBannerParts>();
		}
		else
		{
			listparts.Clear();
		}
		
		// With no selectCollider or a null list nothing is laid out, though the reset and clears
		// above have already run.
		if (selectCollider != null 
			&& ItemList != null) {
			
			// パーツ数を指定する
			partsCount = ItemList.Count;
			
			// 5つ以内はスクロールさせない
			if( partsCount <= 5 ) { EnableScroll = false; }
			else { EnableScroll = true; }
			
			// Row pitch is part height plus margin: height 100 and margin 10 give 110, so five
			// items with a border of 20 make nHeight 5*110+40 = 590.
			float partOffset = selectCollider.height + verticalMargin;
			
			// ビルドした時の高さ（スクロールビューの高さは元からあるのでそれに足す値）
			float nHeight = partsCount * partOffset + verticalBorder * 2;
			
			// 子供パーツを生成する元になるオブジャクトを複製する場所を決定する
			// 初期位置(Move()と矛盾しない必要あり)
			float posy = (nHeight/2) - verticalBorder - (partOffset/2);
			
			// インスタンスID用のカウンタ
			int count = 0;
			// posy starts at the top row's center relative to the panel center: 590/2-20-55 = 220,
			// then drops by 110 per row, giving 220, 110, 0, -110, -220.
			for (int i = 0; i < partsCount; i++) {
				GameObject item = AddBuidPart (true);
				item.SetActive (true);
				item.name = count.ToString() + ":banner" ;
				
				// Zだけ-10fはモンスターデータがクローン時にデフォルトで、Z1000fされている為、そこでウェイトをかける形だから。
				item.transform.localPosition = new Vector3 (-10, posy, -10f);
				
				// このパーツのスクリプト情報を取得して、アイテムデータを渡す
				EventBannerParts partsCtl = item.GetComponent<EventBannerParts>();
				
				if (partsCtl != null) {
					partsCtl.SetItem(
							ItemList[i]
							);
					// このリストにパーツを登録していく
					listparts.Add( partsCtl );	// 内部でそのままItemを参照しているので自由が効かない。
				}
				count++;
				posy -= partOffset;

			}
			
			// 計算した高さのスクロールビューを作る
			height = nHeight;
						
			// スクロール領域の矩形を更新
			listViewRect = boundingRect;
			
			// スクロールの上限と下限を設定
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			// maxLocate adds how far content exceeds the parent view: 590 content in a 400-high
			// parent gives minLocate + 190.
			maxLocate = minLocate + nHeight - parent2.listViewRect.height; 
						
			// スクロールの量が足りないスクロール域なら、下限までしかスクロールしない
			// ※これをしない場合、スクロール終了後に下限までスクロールする
			if (maxLocate < minLocate) maxLocate = minLocate;
							
			// 下限を超えて設定しようとしたら下限値を下限まで持っていく。
			// このメソッドを呼ぶ前に、スクロールすべき値をそれぞれのスクロールバー判定に渡す値でutilの40が正解
			// 70にするとスクロールバーにスナップせずリストもビルドされたときに初期位置を0にするとスナップしない。
			if( minLocate > selectLoc || initLocation ){ selectLoc = minLocate ; initLocation = false; }
			// Together with the line above this clamps selectLoc into [minLocate, maxLocate], so a
			// location past the new end moves back to the last valid one.
			if( maxLocate < selectLoc ){ selectLoc = maxLocate ; }
			
			
			IconDisplayAtt(sortid);
				 
		  }
	}
	
	
	public void IconDisplayAtt( int sort )
	{
		
		if( null == listparts)
		{
			return;
		}
	}
	
	
	/// この関数は外から呼んじゃだめ、初期化の呪文です。
	private void InitMinMaxLocation()
	{
		Debug.Log("FInitMinMaxLocation");
	    // スクロール領域の矩形を更新
        listViewRect = boundingRect;
		
		// スクロールの上限と下限を設定
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height; 

		// スクロールの量が足りないスクロール域なら、下限までしかスクロールしない
		// ※これをしない場合、スクロール終了後に下限までスクロールする
		if (maxLocate < minLocate) maxLocate = minLocate;
						
		// 下限を超えて設定しようとしたら下限値を下限まで持っていく。
		// このメソッドを呼ぶ前に、スクロールすべき値をそれぞれのスクロールバー判定に渡す値でutilの40が正解
		// 70にするとスクロールバーにスナップせずリストもビルドされたときに初期位置を0にするとスナップしない。
		if( minLocate > selectLoc || initLocation ){ selectLoc = minLocate ; initLocation = false; }
		if( maxLocate < selectLoc ){ selectLoc = maxLocate ; }
	}
	
	/** 挿入スクロールポジションを返す＝スクロールビューのポジション */
	public int GetInsertLoactionOfScreenPoint ( Vector2 pos )
	{
		Camera camera = GUIManager.Instance.camera;
		Vector3 commonPos = camera.ScreenToWorldPoint( pos )- transform.position; // Zはマイナスでも正
		
		// まずはコリジョンの値を返して
		float collHeight = selectCollider.height;
		
		
		// 連続スクロールビュー全体の高さ
		float borderHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;		
		
		// Turns the offset from the panel center into distance from the top edge plus half a
		// pitch: pitch 110, borderHeight 590 and y = 220 give dy = 130, index 1; points far above
		// the top give 0 or a negative index.
		float dy = -commonPos.y + borderHeight / 2 + ( selectCollider.height + verticalMargin) / 2;
		
		return (int)(dy / ( selectCollider.height + verticalMargin) );
	}
	
	/** 挿入スクロールポジションのポジションを返す */
	public Vector3 GetInsertLoactionOfPanelPoint ( Vector2 pos )
	{
		
		int selLoc = GetInsertLoactionOfScreenPoint( pos ) ;
		
		// 挿入先のy座標のひとつ前のスタートポジションを上部ボーダーからの値で求める
		// コリジョンの大きさ * 挿入ポジションだが、挿入先が４番までであって5番目の所には挿入先が無い
		// なので溢れている1行の範囲に挿入先は存在するようになっている。
		float posY = ( selectCollider.height + verticalMargin) * selLoc + verticalBorder;
		
		// パネルの全体オフセットからポジションを求める
		float borderHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;		
		
		// パネルの元の位置からの外部ボーダー部を差っ引いて挿入先に挿入部両端の値で補正する
		float dy = borderHeight/2 - posY;
		
		// 高さからボーダーをマイナスする事で、上書き領域の境目にある値を得る
		Vector3 worldPos = new Vector3( 
			transform.position.x , 
			transform.position.y + dy  ,
			transform.position.z - 2f);
		
		// The world point sits dy above the panel center, e.g. 295-130 = 165, with z 2 less than
		// the panel's.
		return worldPos;
		
	}
	

			
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
