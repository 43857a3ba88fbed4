/*
 * Builds eight material category buttons, four to a row, from a hidden template. Categories with
 * no material in the master data are shown as locked and cannot be clicked. Selecting a category
 * greys every button, highlights the chosen one, and rebuilds the grid with owned items whose
 * material group matches. A label appears when the chosen category has no items. Category ids are
 * button index plus one, and that mapping links the buttons, MaterialGroup values and
 * ButtonListParts.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMultiplayTradeItemListDialog : UIDialog
{
    // ゲームオブジェクト

    [SerializeField]
    private GameObject m_MaterialCategoryPartsObj;  // マテリアルカテゴリのパーツ

    [SerializeField]
    private GameObject m_MaterialItemPartsObj;  // マテリアルアイテムのパーツ

    [SerializeField]
    private UIGrid m_Grid;

    [SerializeField]
    private GameObject m_LabelNoItem;

	private List<CategoryButton>	m_CategoryButtonList = new List<CategoryButton>();

    // カテゴリのボタン
    public class CategoryButton
    {
        public GameObject ButtonObj;    // ボタンのオブジェクト
        public int CategoryId;          // カテゴリID
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    // 初期化.
    private void Initialize()
    {
        // カテゴリ名の一覧
        string CategoryText = string.Empty;

		for (int i = 0; i < 8; i++)
        {
			switch (i)
			{
			case 0: CategoryText = "種";		break;
			case 1: CategoryText = "骨";		break;
			case 2: CategoryText = "爪";		break;
			case 3: CategoryText = "ツノ";		break;
			case 4: CategoryText = "水晶";		break;
			case 5: CategoryText = "エネルギー";	break;
			case 6: CategoryText = "タマゴ";	break;
			case 7: CategoryText = "究極石";	break;
			default:
				Debug.LogError("non support category");
				break;
			}

			GameObject obj = Instantiate(m_MaterialCategoryPartsObj) as GameObject;
			UISprite buttonInfo = obj.GetComponent<UISprite>();

            CategoryButton info = new CategoryButton();
            info.ButtonObj = obj;
            // Ids run 1 to 8 and are compared with MaterialGroup, so group 1 is the first button.
            info.CategoryId	= i + 1;
			m_CategoryButtonList.Add(info);

            obj.transform.parent = m_MaterialCategoryPartsObj.transform.parent;
            obj.transform.localPosition = m_MaterialCategoryPartsObj.transform.localPosition;
            obj.transform.localScale = m_MaterialCategoryPartsObj.transform.localScale;
            // Buttons are placed four to a row, spaced by width+4 across and height+8 down; i=5
            // sits in column 1 of row 1.
            obj.transform.localPosition += new Vector3((buttonInfo.width + 4) * ( i % 4 ), -(buttonInfo.height + 8) * ( i / 4 ), 0);
            obj.transform.FindChild("Text").gameObject.GetComponent<GameStringsFont>().text = CategoryText;
            // The callback is resolved by method name and passes the category id.
            obj.GetComponent<UIButtonTween>().CallbackOnClick.Add(new EventDelegate(this, "ButtonListParts", info.CategoryId));

			// このカテゴリの素材がマスターデータにあるか
			bool bNotHave = true;
			// The scan stops at the first material in this group, so one master entry is enough to
			// unlock the button.
			for( int n = 0; n < masterDataManager.Instance.MaterialMasterDataList.Count; n++ )
			{
				if( masterDataManager.Instance.MaterialMasterDataList[n].MaterialGroup == i + 1 )
				{
					bNotHave = false;
					break;
				}
			}

			if( !bNotHave )
			{
				obj.transform.FindChild("Lock").gameObject.SetActive( false );
			}
			else
			{
				// Locked categories lose their collider, so they cannot be selected, and their
				// Lock child stays visible.
				obj.collider2D.enabled = false;
			}
        }
        m_MaterialCategoryPartsObj.SetActive(false);
        m_MaterialItemPartsObj.SetActive(false);

        // Category 1 is shown first, whether or not it is locked.
        ButtonListParts(1);
    }

    // カテゴリのボタンが押されたら
    void ButtonListParts(int CategoryId)
    {
        Debug.Log("ButtonListParts : " + CategoryId);

		for( int i = 0; i < m_CategoryButtonList.Count; i++ )
		{
			EnableButton(  m_CategoryButtonList[i].ButtonObj, false );
		}

		// CategoryId must be between 1 and the button count, because it indexes the list after
		// subtracting one.
		EnableButton( m_CategoryButtonList[CategoryId - 1].ButtonObj, true );

        // 一覧表示
        Allbuild(CategoryId);
    }

    // 一覧を表示
    void Allbuild(int CategoryId)
    {
        System.Collections.Generic.List<Transform> childList = m_Grid.GetChildList();
        foreach (Transform child in childList)
        {
            // Children are moved off the grid before Destroy, which takes effect only at the end
            // of the frame, so Reposition below does not lay them out.
            child.parent = this.gameObject.transform;
            Destroy(child.gameObject);
        }

        AssetData[] items = masterDataManager.Instance.worldQuestData.multiInfo.itemDatas;

        bool bEmpty = true;

        for (int i = 0; i < items.Length; i++)
        {
            AssetData asset = items[i];

            MaterialMasterData material = masterDataManager.Instance.getMaterialMasterData(asset.AssetValue);

            // Items with no material master entry, or in another group, are skipped.
            if (material == null)
            {
                continue;
            }

            if (CategoryId != material.MaterialGroup)
            {
                continue;
            }

            GameObject obj = Instantiate(m_MaterialItemPartsObj) as GameObject;
            obj.SetActive(true);

            obj.transform.parent = m_Grid.transform;
            // No position is set here; Reposition arranges the grid children.
            obj.transform.localScale = m_MaterialItemPartsObj.transform.localScale;

            obj.transform.FindChild("MaterialNameText").gameObject.GetComponent<GameStringsFont>().text = AssetData.GetAssetName((int)asset.AssetCategoryId, asset.AssetValue);
            obj.transform.FindChild("MaterialNumText").gameObject.GetComponent<GameStringsFont>().text = asset.AssetNum.ToString();

            string MaterialIconFileName = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", asset.AssetValue);
            obj.transform.FindChild("MaterialIcon").gameObject.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture(MaterialIconFileName, 1, 1, TextureFormat.ARGB4444, false, false);
            bEmpty = false;
        }

        m_Grid.Reposition();

        // The label shows only when no item passed both filters.
        if (bEmpty)
        {
            m_LabelNoItem.SetActive(true);
        }
        else
        {
            m_LabelNoItem.SetActive(false);
        }
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

	// カテゴリボタンを有効 or 無効に
	void EnableButton(GameObject ButtonObj, bool Enable)
	{
		Color col;
		if (Enable)
		{
			col = new Color(1, 1, 1, 1);
		}
		else
		{
			col = new Color(0.5f, 0.5f, 0.5f, 1);
		}
		ButtonObj.GetComponent<UISprite>().color = col;
		ButtonObj.transform.FindChild("Text").GetComponent<UILabel>().color = col;
	}


}
