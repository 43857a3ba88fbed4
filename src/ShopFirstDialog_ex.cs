/*
 * Fills the first-purchase star piece offer on Show with its price, piece count and original
 * price, all taken from masterDataManager's shop data. The labels come from child names in
 * InitChild, and each one is written only if it was found.
 */
using UnityEngine;
using System;

public class ShopFirstDialog_ex : CommonDialog
{
	private GameStringsFont			V_PRICE;
	private GameStringsFont			V_NUM;
	private GameStringsFont			V_PRICEOLD;

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "V_PRICE" ){
			V_PRICE	= tran.GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_NUM" ){
			V_NUM	= tran.GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_PRICEOLD" ){
			V_PRICEOLD	= tran.GetComponent<GameStringsFont>();
		}
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		// スターショップの情報!!
		ShopData	kShopInfo = masterDataManager.Instance.shopData;
		
		// NULLチェック!!
		if( kShopInfo == null ) {
			// With no shop data, Show stops here and every label keeps its prefab text.
			return;
		}
		
		//価格を設定!!
		if( V_PRICE != null ){			
			V_PRICE.text = kShopInfo.shopStarPieceUserDataForFirst.Price;
		}

		//個数を設定!!
		if( V_NUM != null ){			
			V_NUM.text = kShopInfo.shopStarPieceUserDataForFirst.StarPieceNum.ToString() + "個";

		}

		//元値を設定
		if( V_PRICEOLD != null ){
			// The original price comes from CostPriceForSale, not from the first-purchase entry.
			V_PRICEOLD.text = kShopInfo.CostPriceForSale;
		}
	}
	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}
}
