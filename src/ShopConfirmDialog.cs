/*
 * Purchase confirmation dialog for star pieces. Callers set the static sItemId, sNum and pPrice
 * before Show, which loads the item icon texture and fills the price, the count, the stars held
 * now and the stars held after buying. InitChild caches the icon collider and price label found
 * under the child named Item, plus the count and star labels by their child names. Each label is
 * written only if its child was found.
 */
using UnityEngine;

using System;

public class ShopConfirmDialog : CommonDialog
{
	public static int					sItemId;
	public static int					sNum;
	public static int					purchaseId;
	public static int					exchangeId;
	
	private GameObject					pItemIcon;
	private GameStringsFont			V_PRICE;
	private GameStringsFont			V_NUM;
	private GameStringsFont			V_STARNUM;
	private GameStringsFont			V_STARNUM_2;

	public bool IsUseEX = false;

	public static string pPrice = "abc";

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "Item" ){
			pItemIcon = tran.FindChild("ITEM_COLLIDER").gameObject;
			V_PRICE = tran.FindChild("V_PRICE").GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_NUM" ){
			V_NUM	= tran.GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_STARNUM" ){
			V_STARNUM = tran.GetComponent<GameStringsFont>();
		}

		if( tran.name == "V_STARNUM_2" ){
			V_STARNUM_2 = tran.GetComponent<GameStringsFont>();
		}
	}

	private string m_sProductId;
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		if( pItemIcon != null ){
			string sItemFileName = string.Empty;
			if(IsUseEX){
				// The file number is sItemId plus one, padded to two digits: sItemId 0 gives
				// starpiece_01 and sItemId 11 gives starpiece_12. IsUseEX switches to the _NEO
				// folder.
				sItemFileName = string.Format("Images/ShopTmp/_NEO/starpiece_{0:00}", sItemId+1);
			}else{
				sItemFileName = string.Format("Images/ShopTmp/starpiece_{0:00}", sItemId+1);
			}
			Texture	pTexture = (Texture2D)Resources.Load(sItemFileName, typeof(Texture));
			
			if( pTexture == null ){
				Debug.Log("--[TORTADOR] ShopConfirmDialog::nullTexture =" + sItemFileName);
				// A missing texture ends Show here, so the price, count and star labels below keep
				// their earlier text.
				return;
			}
			pItemIcon.renderer.material.mainTexture = pTexture;
		}
		
		if( V_PRICE != null ){			
			V_PRICE.text = pPrice;
		}
		
		if( V_NUM != null ){
			V_NUM.text = sNum.ToString() + "個";
		}
		
		int iHaveStarNum = masterDataManager.Instance.userDataInfo.StarPiece;
		
		if( V_STARNUM != null ){
			V_STARNUM.text = iHaveStarNum.ToString();
		}
		
		if( V_STARNUM_2 != null ){
			// Shows the total after purchase, for example 30 held plus sNum 5 gives 35.
			V_STARNUM_2.text = (iHaveStarNum+sNum).ToString();
		}

	}
	
	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}
}
