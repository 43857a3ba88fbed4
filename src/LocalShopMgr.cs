/*
 * Runs a local star-piece and game-money shop: Construct fills two six-row tables, Purchase
 * credits star pieces, Exchange trades star pieces for game money, and the create methods build
 * display data from the same tables. Shop ids are 1-based row numbers, except for a one-time sale
 * with id 100 tracked by m_bFirstSaleDone. Until Construct runs both tables are empty, so the
 * create arrays are empty and every id is rejected except that first sale.
 */
using UnityEngine;


public class LocalShopMgr
{
	/// <summary>
	/// Rows are {star pieces granted, second value}; only the first column is read here.
	/// </summary>
	private int[][] m_naaDataForStarPiece;
	/// <summary>
	/// Rows are {game money granted, star pieces spent}.
	/// </summary>
	private int[][] m_naaDataForGameMoney;
	private bool    m_bFirstSaleDone;



	public LocalShopMgr()
	{
		m_naaDataForStarPiece = new int[0][];
		m_naaDataForGameMoney = new int[0][];
		m_bFirstSaleDone = false;
	}

	public bool SaveData()
	{
		return true;
	}

	public bool LoadData()
	{
		return true;
	}

	public void Update(float deltaTime)
	{
	}

	public void Construct()
	{
		m_naaDataForStarPiece = new int[6][];
		m_naaDataForStarPiece[0] = new int[2] {   1,  100 };
		m_naaDataForStarPiece[1] = new int[2] {   6,  500 };
		m_naaDataForStarPiece[2] = new int[2] {  12,  900 };
		m_naaDataForStarPiece[3] = new int[2] {  30, 2000 };
		m_naaDataForStarPiece[4] = new int[2] {  60, 3800 };
		m_naaDataForStarPiece[5] = new int[2] {  85, 5000 };

		m_naaDataForGameMoney = new int[6][];
		m_naaDataForGameMoney[0] = new int[2] {  15000,  1 };
		m_naaDataForGameMoney[1] = new int[2] {  50000,  3 };
		m_naaDataForGameMoney[2] = new int[2] { 150000,  8 };
		m_naaDataForGameMoney[3] = new int[2] { 300000, 15 };
		m_naaDataForGameMoney[4] = new int[2] { 500000, 20 };
		m_naaDataForGameMoney[5] = new int[2] {1000000, 30 };
	}

	public void Purchase(int shopAssetId)
	{
		int value = 0;

		// Id 100 grants 5 star pieces only once. After that it falls into the else branch, becomes
		// index 99, fails the range check and returns without granting anything.
		if (!m_bFirstSaleDone && shopAssetId == 100)
		{
			m_bFirstSaleDone = true;
			value = 5;
		}
		else
		{
			// Ids are 1-based: id 3 becomes index 2 and grants 12 star pieces.
			shopAssetId--;
			if (shopAssetId < 0 || shopAssetId >= m_naaDataForStarPiece.Length) return;
			value = m_naaDataForStarPiece[shopAssetId][0];
		}

		LocalPlayerMgr oLocalPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		oLocalPlayerMgr.AddMagicStoneForUserMaster( value );
	}

	public void Exchange(int shopAssetId)
	{
		// With the same 1-based mapping, id 4 becomes index 3, which adds 300000 game money and
		// uses 15 star pieces.
		shopAssetId--;
		if (shopAssetId < 0 || shopAssetId >= m_naaDataForStarPiece.Length) return;

		int gmValue = m_naaDataForGameMoney[shopAssetId][0];
		int spValue = m_naaDataForGameMoney[shopAssetId][1];

		LocalPlayerMgr oLocalPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		oLocalPlayerMgr.AddGameMoneyForUserMaster( gmValue );
		oLocalPlayerMgr.UseMagicStoneForUserMaster( spValue );
	}

	public bool IsFirstSaleValid()
	{
		return (!m_bFirstSaleDone);
	}

	/// <summary>
	/// Once the sale has been used, this returns default-constructed data.
	/// </summary>
	public ShopStarPieceUserData createShopStarPieceUserDataForFirst( )
	{
		ShopStarPieceUserData data = new ShopStarPieceUserData();
		if (!m_bFirstSaleDone)
		{
			data.ShopAssetId = 100;
			data.StarPieceNum = 5;
			data.Price = string.Empty;
			data.ProductId = "starpiece_sale_1_1";
		}
		return data;
	}

	public ShopStarPieceUserData[] createShopStarPieceUserDataArray( )
	{
		int    nLen	 = m_naaDataForStarPiece.Length;

		ShopStarPieceUserData[] listSpd = new ShopStarPieceUserData[nLen];
		for (int i = 0; i < nLen; ++i)
		{
			ShopStarPieceUserData data = new ShopStarPieceUserData();
			data.ShopAssetId = 1 + i;
			data.StarPieceNum = m_naaDataForStarPiece[i][0];
			data.Price = string.Empty;
			// The product id suffix equals ShopAssetId, so row 0 gives "starpiece_1_1".
			data.ProductId = "starpiece_1_" + (i + 1).ToString();
			listSpd[i] = data;
		}
		return listSpd;
	}

	public ShopGameMoneyUserData[] createShopGameMoneyUserDataArray( )
	{
		int    nLen	 = m_naaDataForGameMoney.Length;

		ShopGameMoneyUserData[] listGmd = new ShopGameMoneyUserData[nLen];
		for (int i = 0; i < nLen; ++i)
		{
			ShopGameMoneyUserData data = new ShopGameMoneyUserData();
			data.ShopAssetId = 1 + i;
			data.GameMoneyNum = m_naaDataForGameMoney[i][0];
			data.Price = m_naaDataForGameMoney[i][1];
			listGmd[i] = data;
		}
		return listGmd;
	}
}
