/// <summary>
/// Holds the shop's star piece and game money product lists, plus a separate first-purchase bonus
/// product. IsFirstSaleValid is true only when the bonus product has a non-empty ProductId.
/// CostPriceForSale returns the Price of the first regular product, in array order, whose
/// StarPieceNum is at least the bonus product's, and falls back to the bonus product's own price.
/// For example, with a bonus of 10 pieces and regular items of 5 and 12, it returns the 12-piece
/// price. getProductNum and getPruductId search the regular star piece list by product ID or asset
/// ID, returning 0 or an empty string when nothing matches.
/// </summary>
public class ShopData
{
	public enum AGE_TYPE
	{
		NONE,            //0 （データが無い状態）
		UNDER_16,      //1 （16歳未満）
		UNDER_20,      //2 （20歳未満）
		AND_OVER_20,    //3 （20歳以上）
	}

	public ShopStarPieceUserData shopStarPieceUserDataForFirst;// 初購入ボーナス販売
	public ShopStarPieceUserData[] shopStarPieceUserDataArray;
	public ShopGameMoneyUserData[] shopGameMoneyUserDataArray;
	public bool isFirstSaleDoneOnLocal;// 報酬は受け取ったかどうかをクライアント側ローカルで記憶しておくかどうか(別アカウントでゲーム内通貨で振った場合を誤魔化すため・・・)

	public ShopData()
	{
		shopStarPieceUserDataForFirst = new ShopStarPieceUserData();
		shopStarPieceUserDataArray = new ShopStarPieceUserData[0];
		shopGameMoneyUserDataArray = new ShopGameMoneyUserData[0];
		isFirstSaleDoneOnLocal = false;
	}

	public bool IsFirstSaleValid
	{
		get { return shopStarPieceUserDataForFirst.ProductId.Length > 0; }
	}

	public string CostPriceForSale
	{
		get {
			int num = this.shopStarPieceUserDataForFirst.StarPieceNum;
			for (int i=0; i<shopStarPieceUserDataArray.Length; i++)
			{
                if (this.shopStarPieceUserDataArray[i].StarPieceNum >= num)
                {
				    return shopStarPieceUserDataArray[i].Price;	
                }
			}
			return shopStarPieceUserDataForFirst.Price;
		}
	}

	public int getProductNum(string productId) {
		for(int i=0; i<shopStarPieceUserDataArray.Length; ++i) {
			if(shopStarPieceUserDataArray[i].ProductId.Equals(productId)) {
				return shopStarPieceUserDataArray[i].StarPieceNum;
			}
		}
		return 0;
	}

	public string getPruductId(int assetId) {
		for(int i=0; i<shopStarPieceUserDataArray.Length; ++i) {
			if(shopStarPieceUserDataArray[i].ShopAssetId == assetId) {
				return shopStarPieceUserDataArray[i].ProductId;
			}
		}
		return string.Empty;
	}
}

// ゲーム内通貨
public class ShopGameMoneyUserData
{
	private int shop_asset_id;
	private string product_name;	//商品名（かなやカタカナだとスタイル崩れるかも）
	private int gameMoneyNum;
	private int price;// 支払額

	public ShopGameMoneyUserData()
	{
		shop_asset_id = 0;
		product_name = string.Empty;
		gameMoneyNum = 0;
		price = 0;
	}

	public int ShopAssetId
	{
		get { return shop_asset_id; }
		set { shop_asset_id = value; }
	}

	public string ProductName
	{
		get { return product_name; }
		set { product_name = value; }
	}

	public int GameMoneyNum
	{
		get { return gameMoneyNum; }
		set { gameMoneyNum = value; }
	}

	public int Price
	{
		get { return price; }
		set { price = value; }
	}

	public void DumpLog(int id)
	{
	}
}
