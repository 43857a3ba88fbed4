/*
 * Page indicator that lays out one cloned dot per page, centred on this object, and marks the
 * current page. SetParts destroys the old dots, places the new ones pitch apart and forces a
 * refresh. Refresh swaps sprite names only when the index changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPageIndicator : MonoBehaviour {
	[SerializeField]
	private GameObject Paging;
	// 間隔.
	public float pitch = 40.0f;
	
	// 現在の選択インデックス.
	private int nowIdx;
	
	//使用中ページ部品リスト.
	private List< UISprite > sprPartsList = new List<UISprite>();

	void Init(){
		for( int i = 0; i < sprPartsList.Count; ++i )
		{
			DestroyImmediate( sprPartsList[ i ].gameObject );
		}
		sprPartsList.Clear();
	}
	
	/// <summary>
	/// インジケータの部品設置.
	/// </summary>
	/// <param name="idx">表示するインデックス.</param>
	/// <param name="isLeftStart">trueの場合左から並ぶ.</param>
	public void SetParts( int max , int idx, bool isLeftStart = true )
	{
		// 前回情報のクリア.
		Init();

		// 表示間隔を、ページ数で割る.
		float sp = pitch * ( max - 1 );
		// The row spans pitch*(max-1) and starts half of that span away from the centre, so it is
		// centred. With max 3 and pitch 40, x is -40, 0, 40, or 40, 0, -40 when isLeftStart is
		// false.
		float pos = 0.0f;
		float flg = 0.0f;
		if ( isLeftStart ) {
			pos = -sp / 2.0f;
			flg = pitch;
		}
		else {
			pos = sp / 2.0f;
			flg = -pitch;
		}
		for( int i = 0; i < max;++i )
		{
			// 部品生成.
			GameObject obj = UnityEngine.GameObject.Instantiate( this.Paging ) as GameObject;
			if ( obj != null )
			{
				obj.SetActive( true );
				obj.transform.parent = this.gameObject.transform;
				obj.transform.localPosition = new Vector3( pos, 0.0f, 0.0f);
				obj.transform.localScale = Vector3.one;

				// 部品のUISpriteを記憶しておく.
				UISprite spr = obj.GetComponent<UISprite>();
				if( spr != null )
				{
					sprPartsList.Add( spr );
				}
			}
			
			pos += flg;
		}
		
		// 部品生成した後にインデックスを変える.
		nowIdx = -1;
		Refresh( idx );
	}
	
	/// <summary>
	/// インデックスが変更した場合表示をリフレッシュ.
	/// </summary>
	/// <param name="idx">Index.</param>
	public void Refresh( int idx )
	{
		if( this.nowIdx != idx )
		{
			this.nowIdx = idx;
			
			// ON/OFFリフレッシュ.
			string spr_name = string.Empty;
			for( int i = 0; i < sprPartsList.Count ; ++i )
			{
				// 選択中はON以下はOFF.
				if( i == this.nowIdx )
				{
					spr_name = "CommonWindow01_Paging_on";
				}
				else
				{
					spr_name = "CommonWindow01_Paging_off";
				}
				
				this.sprPartsList[ i ].spriteName = spr_name;
			}
		}
	}
}
