/*
 * Builds a dialog that lists one rarity group of monster album items in rows of five. InitChild
 * records the rarity banners, the name frame, the icon row template and its parent by child name.
 * ShowGUI then shows the banner for RareIndex, grows the frame by one row height per extra row,
 * clones the template row for each extra row and gives every row its share of items. AlbumRareItem
 * and RareIndex must be set before ShowGUI runs, and GetSizeH reports the frame height it leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIListPartsShakeMonsterAlbumDialog : GUIListPart
{
    // 1行の上下フレーム高さ
    private const float ONE_LINE_BORDER_HEIGHT = 100.0f;
    // 1行のアイコン箇所の高さ
    private const float ONE_LINE_ICON_HEIGHT = 100.0f;

    /// レアアイテム
    private ShakeMonsterAlbumRareItem _albumRareItem = null;
    /// <value>The album rare item.</value>
    public ShakeMonsterAlbumRareItem AlbumRareItem {
        get { return _albumRareItem; }
        set { _albumRareItem = value;}
    }

    /// <summary>
    /// One-based: 1 selects RARE_1 and 6 selects RARE_6, because ShowGUI indexes RareObject with
    /// rareIndex-1.
    /// </summary>
    private int rareIndex = 0;
    public int RareIndex {
        get { return rareIndex; }
        set { rareIndex = value; }
    }

    // ★ダイアログのモンスターリストを生成するうえで、重要
    // リスト構成の並び順。ダイアログ高さなどに影響する
    private GameObject[] RareObject = new GameObject[6];
    private GameObject ICON_MONSTERS_1; // シーン中にあるやつは必ずつくられるよ
    private Transform ICON_PARENT;
    private GameObject NAME_BASE;
    /// <summary>
    /// Row objects in display order; InitChild adds the template ICON_MONSTERS_1 first, so index 0
    /// is the first row and ShowGUI appends the clones after it.
    /// </summary>
    private List< GameObject > m_listIconMonsters = new List< GameObject >();

    protected override void InitChild(Transform tran)
    {
        base.InitChild (tran);

        if ( tran.name == "RARE_1" ) {
            RareObject[0] = tran.gameObject;
        } else if ( tran.name == "RARE_2" ) {
            RareObject[1] = tran.gameObject;
        } else if ( tran.name == "RARE_3" ) {
            RareObject[2] = tran.gameObject;
        } else if ( tran.name == "RARE_4" ) {
            RareObject[3] = tran.gameObject;
        } else if ( tran.name == "RARE_5" ) {
            RareObject[4] = tran.gameObject;
        } else if ( tran.name == "RARE_6" ) {
            RareObject[5] = tran.gameObject;
        } else if ( tran.name == "NAME_BASE" ) {
            NAME_BASE = tran.gameObject;
        } else if ( tran.name == "ICON_MONSTERS_1" ) {
            ICON_MONSTERS_1 = tran.gameObject;
            m_listIconMonsters.Add( ICON_MONSTERS_1 );
        } else if ( tran.name == "ICON_PARENT" ) {
            ICON_PARENT = tran;
        }
    }

    public override void ShowGUI()
    {
        base.ShowGUI();

        Debug.Log(" rareIndex " + rareIndex + " count " + _albumRareItem.Items.Length );
        for (int i = 0 ; i < RareObject.Length ; i++) {
            RareObject[i].SetActive(false);
        }
        RareObject[rareIndex-1].SetActive(true);

        // アイコンがここで1行あたり５個のマスだとして行数を決定する
        int lineCount = (int)Mathf.Ceil( _albumRareItem.Items.Length / 5.0f );
        Debug.Log( "linecount " + lineCount );

        // ダイアログの高さを幾つにするかを計算
        // 最初から用意されていたタイトルダイアログを行数ぶん増やすことで行数を作読す
        exSpriteBorder border = NAME_BASE.GetComponent<exSpriteBorder>();
        // Adds 100 to the frame's current height for each row beyond the first, e.g. 3 rows add
        // 200; with no items lineCount is 0, so the frame shrinks by 100.
        border.height += ONE_LINE_BORDER_HEIGHT * (lineCount-1);
        // モンスターダイアログの高さを増やす
        // ICON_MONSTERS_1 を行数ぶん複製して行数を作読す
        for ( int line = 1 ; line < lineCount; ++line ) {
            GameObject obj = Instantiate( ICON_MONSTERS_1 ) as GameObject;
            obj.transform.parent = ICON_PARENT;
            // Each clone keeps the template's x and z and sits 100 lower per row, so row 2 is at
            // the template's y minus 100 and row 3 at y minus 200.
            obj.transform.localPosition = new Vector3( ICON_MONSTERS_1.transform.localPosition.x,
                                                       ICON_MONSTERS_1.transform.localPosition.y - ( line ) * ONE_LINE_ICON_HEIGHT,
                                                       ICON_MONSTERS_1.transform.localPosition.z );
            obj.name = "ICON_MONSTERS_" + (line+1);
            m_listIconMonsters.Add( obj );
        }

        // アイコンリスト 行数ぶん まわす
        List< ShakeMonsterAlbumListItem > subItems = new List< ShakeMonsterAlbumListItem >();
        for ( int i = 0 ; i < lineCount ; ++i ) {
            subItems.Clear();
            // アイコンリストの行単位でループ
            for ( int j = 0 ; (j < 5) && ( i*5+j < _albumRareItem.Items.Length ); ++j ) {
                // アイテム1行ぶんを抽出してくる
                subItems.Add( _albumRareItem.Items[ (i*5) + j ] );
            }
            // それをモンスターリストに渡して 行間隔調整
            m_listIconMonsters[i].GetComponent<ShakeMonsterAlbumIconMonster>().SetInfo( subItems );
        }
    }

    public float GetSizeH()
    {
        // Returns the frame height as ShowGUI last adjusted it, so a caller sizing the dialog
        // should call this after ShowGUI.
        exSpriteBorder border = NAME_BASE.GetComponent< exSpriteBorder >();
        float h = border.height;
        return h;
    }

    protected Vector2 nowPostion;			//!< 現在の位置
    protected Vector2 beganPostion;			//!< タッチ開始位置

    //	タッチ開始処理
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if(!activeCollider){return;}

        nowPostion = pos;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
        Debug.Log("OnTouchBegan : " + pos);
    }

    //	タッチ終了処理
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if(!activeCollider){return;}

        nowPostion = pos;
        base.OnTouchEnded(touch, pos, flag);

        Debug.Log("OnTouchEnded : " + pos);
    }

    //	毎フレーム処理
    protected void Update()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    // Dialog.cs 側から呼び出してもらってるから、コレつかわないよ
    private void PushButton()
    {
    }
}
