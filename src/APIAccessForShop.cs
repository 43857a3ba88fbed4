/*
 * Groups the shop's API work by action (GET_LIST, DUMMY_PURCHASE, EXCHANGE, CHECK_AGE), with three
 * static steps per action. A precheck validates the parameter and returns a CheckDataErrorItem on
 * failure or null on success. A setRequestOnline step fills in request parameters and request IDs.
 * An updateOnline step reads the response stored under that action's request ID. GET_LIST replaces
 * the shop lists in masterDataManager's shopData, and the other actions later look up shop asset
 * IDs in those lists.
 */
using UnityEngine;

public class APIAccessForShop {
	public APIAccessForShop()
	{
	}
	
	/// <summary>
	/// Fetching the list needs no parameter, so this check always passes.
	/// </summary>
	static public CheckDataErrorItem precheck_GET_LIST(APIRequest request, APIAccessParameter param)
	{
		return null; // OK
	}
	
	static public CheckDataErrorItem precheck_DUMMY_PURCHASE(APIRequest request, APIAccessParameter param)
	{
		if(param == null)
		{
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		ShopData data = masterDataManager.Instance.shopData;
		ShopStarPieceUserData starpieceData = null;
		// Linear search in which the first matching ShopAssetId wins, so any later duplicates are
		// ignored.
		foreach(ShopStarPieceUserData datum in data.shopStarPieceUserDataArray)
		{
			if(datum.ShopAssetId == param.m_nShopAssetIdForPurchase)
			{
				starpieceData = datum;
				break;
			}
		}
		// The first-sale item is tried only after the regular array gives no match, and only while
		// IsFirstSaleValid holds. For example, if asset ID 7 is missing from the array but the
		// first-sale item has ID 7, that item is used.
		if(starpieceData==null && data.IsFirstSaleValid && data.shopStarPieceUserDataForFirst.ShopAssetId==param.m_nShopAssetIdForPurchase)
		{
			starpieceData=data.shopStarPieceUserDataForFirst;
		}
		if(starpieceData==null)
		{
			// The error carries the requested asset ID so the caller can report which item was not
			// found.
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, param.m_nShopAssetIdForPurchase);
		}
		return null; // OK
	}
	
	static public CheckDataErrorItem precheck_EXCHANGE(APIRequest request, APIAccessParameter param)
	{
		if(param == null)
		{
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		ShopGameMoneyUserData targetData = null;
		ShopGameMoneyUserData[] datas = masterDataManager.Instance.shopData.shopGameMoneyUserDataArray;
		foreach(ShopGameMoneyUserData data in datas)
		{
			if(data.ShopAssetId == param.m_nShopAssetIdForExchange)
			{
				targetData = data;
				break;
			}
		}
		if(targetData == null)
		{
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, param.m_nShopAssetIdForExchange);
		}
		// Exchanges are priced in star pieces, and an error from the balance check is returned
		// unchanged.
		CheckDataErrorItem err = CheckData.HasStarPiece(targetData.Price);
		if(err != null)
		{
			return err;
		}
		return null; // OK
	}
	
	static public CheckDataErrorItem precheck_CHECK_AGE(APIRequest request, APIAccessParameter param)
	{
		if(param == null)
		{
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		ShopData data = masterDataManager.Instance.shopData;
		ShopStarPieceUserData starpieceData = null;
		foreach(ShopStarPieceUserData datum in data.shopStarPieceUserDataArray)
		{
			if(datum.ShopAssetId == param.m_nShopAssetIdForPurchase)
			{
				starpieceData = datum;
				break;
			}
		}
		// Uses the same lookup as the purchase precheck, so an age check is only allowed for an
		// item that could be bought.
		if(starpieceData==null && data.IsFirstSaleValid && data.shopStarPieceUserDataForFirst.ShopAssetId==param.m_nShopAssetIdForPurchase)
		{
			starpieceData=data.shopStarPieceUserDataForFirst;
		}
		if(starpieceData==null)
		{
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, param.m_nShopAssetIdForPurchase);
		}
		return null; // OK
	}
	
	static public void setRequestOnline_GET_LIST(APIRequest request, APIAccessParameter param)
	{
		// Device type code is 1 by default and 2 when APIAgent reports Android.
		int platformType = 1; // iOS固定
		if(APIAgent.Instance.IsANDROID)
		{
			platformType = 2; // Android OS
		}
		request.AddRequestParam("deviceType", platformType);
		request.SetRequestId(APIRequest.REQUEST_ID.SHOP_GET_LIST);
	}
	
	static public void setRequestOnline_DUMMY_PURCHASE(APIRequest request, APIAccessParameter param)
	{
		// The lookup repeats the precheck's search, and the parameters below read starpieceData
		// directly. This step therefore relies on precheck_DUMMY_PURCHASE having passed for the
		// same param.
		ShopData data = masterDataManager.Instance.shopData;
		ShopStarPieceUserData starpieceData = null;
		foreach(ShopStarPieceUserData datum in data.shopStarPieceUserDataArray)
		{
			if(datum.ShopAssetId == param.m_nShopAssetIdForPurchase)
			{
				starpieceData = datum;
				break;
			}
		}
		if(starpieceData==null && data.IsFirstSaleValid && data.shopStarPieceUserDataForFirst.ShopAssetId==param.m_nShopAssetIdForPurchase)
		{
			starpieceData=data.shopStarPieceUserDataForFirst;
		}
		request.AddRequestParam("productId", starpieceData.ProductId);
		request.AddRequestParam("purchaseNum", starpieceData.StarPieceNum);
		// The purchase ID is set before the user info ID, and updateOnline_DUMMY_PURCHASE reads
		// its response under SHOP_PURCHASE_FOR_DEBUG.
		request.SetRequestId(APIRequest.REQUEST_ID.SHOP_PURCHASE_FOR_DEBUG);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	static public void setRequestOnline_EXCHANGE(APIRequest request, APIAccessParameter param)
	{
		// The exchange sends the asset ID as shopExchangeId, and precheck_EXCHANGE has already
		// confirmed it against the game-money list.
		request.AddRequestParam("shopExchangeId", param.m_nShopAssetIdForExchange);
		request.SetRequestId(APIRequest.REQUEST_ID.SHOP_EXCHANGE);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	static public void setRequestOnline_CHECK_AGE(APIRequest request, APIAccessParameter param)
	{
		// Like the purchase builder, this step reads starpieceData without a null check, so
		// precheck_CHECK_AGE must have passed first.
		ShopData data = masterDataManager.Instance.shopData;
		ShopStarPieceUserData starpieceData = null;
		foreach(ShopStarPieceUserData datum in data.shopStarPieceUserDataArray)
		{
			if(datum.ShopAssetId == param.m_nShopAssetIdForPurchase)
			{
				starpieceData = datum;
				break;
			}
		}
		if(starpieceData==null && data.IsFirstSaleValid && data.shopStarPieceUserDataForFirst.ShopAssetId==param.m_nShopAssetIdForPurchase)
		{
			starpieceData=data.shopStarPieceUserDataForFirst;
		}
		request.AddRequestParam("productId", starpieceData.ProductId);
		request.AddRequestParam("ageType", param.m_nShopAgeType);
		request.SetRequestId(APIRequest.REQUEST_ID.SHOP_CHECK_AGE);
	}
	
	static public void updateOnline_GET_LIST(APIRequestResult result)
	{
		JSONObject jsonRoot = result.GetActivityResponse(APIRequest.REQUEST_ID.SHOP_GET_LIST);
		response_SHOP_GET_LIST response = new response_SHOP_GET_LIST(jsonRoot);
		
		ShopData data = masterDataManager.Instance.shopData;
		// The first-sale item and both arrays are replaced wholesale, so lookups made before this
		// call used the older lists.
		data.shopStarPieceUserDataForFirst = response.CreateShopStarPieceUserDataForFirst();
		data.shopStarPieceUserDataArray = response.CreateShopStarPieceUserDataArray();
		data.shopGameMoneyUserDataArray = response.CreateShopGameMoneyUserDataArray();
	}
	
	static public void updateOnline_DUMMY_PURCHASE(APIRequestResult result)
	{
		JSONObject jsonRoot = result.GetActivityResponse(APIRequest.REQUEST_ID.SHOP_PURCHASE_FOR_DEBUG);
		// The response is built from the JSON, but none of its values are read here.
		response_SHOP_PURCHASE_FOR_DEBUG response = new response_SHOP_PURCHASE_FOR_DEBUG(jsonRoot);
	}
	
	static public void updateOnline_EXCHANGE(APIRequestResult result)
	{
		JSONObject jsonRoot = result.GetActivityResponse(APIRequest.REQUEST_ID.SHOP_EXCHANGE);
		response_SHOP_EXCHANGE response = new response_SHOP_EXCHANGE(jsonRoot);
	}
	
	static public void updateOnline_CHECK_AGE(APIRequestResult result)
	{
		JSONObject jsonRoot = result.GetActivityResponse(APIRequest.REQUEST_ID.SHOP_CHECK_AGE);
		response_SHOP_CHECK_AGE response = new response_SHOP_CHECK_AGE(jsonRoot);
		// Marks the result as an age-check error when the server reports one, or when APIAgent's
		// IsDummyAgeError flag forces one.
		if(response.IsAgeError() || APIAgent.Instance.IsDummyAgeError)
		{
			result.SetErrorForAgeCheck();
		}
	}
}
