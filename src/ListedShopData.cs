/// <summary>
/// Shop listing values; the constructor sets the numbers to zero and the price text to empty.
/// </summary>
public struct ListedShopData
{
	public int sAssetId;
	public int sPrice;
	public string pPriceStr;
	public int sGetNum;
	
	public ListedShopData(bool dummy = true)
	{
		sAssetId = 0;
		sPrice = 0;
		pPriceStr = string.Empty;
		sGetNum = 0;
	}
}
