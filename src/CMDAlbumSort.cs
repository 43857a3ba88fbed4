/*
 * Album sort-order dialog with an ascending and a descending tab. Awake loads the shared DoubleTab
 * under this object and selects the tab from the stored choice. Each tab handler stores the new
 * direction, selects its tab and asks the album screen to sort again with its current sort type.
 * The choice is static, so it outlives this dialog and is read through IsSelectedDescending.
 */
using System;
using UnityEngine;

/// <summary>
/// アルバム画面 並び替えダイアログ
/// </summary>
public class CMDAlbumSort : CommonDialog 
{
	private GameObject		_doubleTabGO;
	private GUIDoubleTab	_doubleTab;
	private Vector3			_doubleTabPosition = new Vector3(    0.0f, 189.0f, -10.0f);

	/// <summary>
	/// Static, so the last choice is selected again the next time the dialog is opened.
	/// </summary>
	private static bool		_IsSelectedDescending = false;

	void Awake()
	{
		base.Awake();

		_doubleTabGO = GUIManager.LoadCommonGUI("Util/DoubleTab", this.gameObject);

		_doubleTab = _doubleTabGO.GetComponent<GUIDoubleTab>();
		if (_doubleTab != null)
		{
			// Left tab is ascending, right is descending; the handlers are passed by name, so
			// these strings must match the method names below.
			_doubleTab.SetTabParam("昇順", "降順", this.gameObject, "TapTabLeftHandler", this.gameObject, "TapTabRightHandler");
			_doubleTab.SelectTab(_IsSelectedDescending ? 1 : 0);
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if (_doubleTab != null)
		{
			// The tab is put back at the fixed position on every Show, and that position is stored
			// as its original one.
			_doubleTabGO.transform.localPosition = _doubleTabPosition;
			_doubleTab.SetOriginalPos(_doubleTabGO.transform.localPosition);
		}		
	}

	private void TapTabLeftHandler()
	{		
		_IsSelectedDescending = false;
		_doubleTab.SelectTab(0);

		// 並び替える処理を
		ChangeSort();
	}

	private void TapTabRightHandler()
	{
		_IsSelectedDescending = true;
		_doubleTab.SelectTab(1);

		// 並び替える処理を
		ChangeSort();
	}

	public static bool IsSelectedDescending
	{
		get { return _IsSelectedDescending; }
	}

	// 並び替えてから、モンスター顔アイコンを左寄せにして、ウインドウを押した状態に変更
	void ChangeSort()
	{
		// cp_screenAlbum4の　セットしているモンスター リストの　最終インデックス
		if( GUIScreenMonsterAlbum4.instance != null 
			&& GUIScreenMonsterAlbum4.instance.lastPanel != null 
			&& GUIScreenMonsterAlbum4.instance.selectPanelMonster != null )
		{
			// GUIScreenMonsterAlbum4  で現在のソート方法から取ってくぞ
			int		windowIndex = -1;

			// Maps the sort type to the album's window index, whose order differs from the enum's:
			// ALBUM_NUM is the first enum value but index 2, and ALBUM_SKILL gives 3.
			switch( GUIScreenMonsterAlbum4.album_sort_type )
			{
			case SortMonsterData.SORT_TYPE.ALBUM_ATTR:
				windowIndex = 0;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_RACE:
				windowIndex = 1;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_NUM:
				windowIndex = 2;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_SKILL:
				windowIndex = 3;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_COST:
				windowIndex = 4;
				break;

			case SortMonsterData.SORT_TYPE.ALBUM_RARITY:
				windowIndex = 5;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_HP:
				windowIndex = 6;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_ATK:
				windowIndex = 7;
				break;
			case SortMonsterData.SORT_TYPE.ALBUM_DEFAULT_MP:
				windowIndex = 8;
				break;
			}
			// All nine sort types are mapped, so -1 is left only for a value outside them.
			if( windowIndex != -1 )
			{			
				GUIScreenMonsterAlbum4.instance.Sort( windowIndex );
			}
		}
	}
}
