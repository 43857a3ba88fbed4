/*
 * Holds the player's present list and album reward list, and turns chosen present entries into
 * AssetData values. GetPresentListItemAssets builds a new array from the present list, while
 * GetAlbumPresentListItemAssets hands back an album entry's existing asset array.
 */
using System;
[Serializable]
public class PlayerPresentData
{
    public PresentListItem[] presentListItems;
	public AlbumPresentListItem[] albumPresentListItems;
	
	public PlayerPresentData()
	{
		presentListItems = new PresentListItem[0];
		albumPresentListItems = new AlbumPresentListItem[0];
	}
	
	public AssetData[] GetPresentListItemAssets(int[] ids)
	{
		AssetData[] datas = null;
		// When ids is null, every present is returned; otherwise only presents whose RecieveId
		// appears in ids.
		if (ids != null)
		{
			// The first pass only counts matches so the array is sized exactly. Duplicate ids are
			// not merged: ids {5, 5} with one present whose RecieveId is 5 gives size 2 and two
			// identical assets.
			int size = 0;
			for (int i = 0; i < ids.Length; i++)
			{
				for (int j = 0; j < presentListItems.Length; j++)
				{
					if (ids[i] == presentListItems[j].RecieveId)
					{
						size++;
					}
				}
			}
			datas = new AssetData[size];
			int index = 0;
			// The results follow the order of ids first, then the list order. An id with no match
			// adds nothing.
			for (int i = 0; i < ids.Length; i++)
			{
				for (int j = 0; j < presentListItems.Length; j++)
				{
					if (ids[i] == presentListItems[j].RecieveId)
					{
						datas[index++] = new AssetData((AssetData.CATEGORY)presentListItems[j].AssetCategory,  presentListItems[j].AssetValue, presentListItems[j].AssetNum);
					}
				}
			}
		}
		else
		{
			datas = new AssetData[presentListItems.Length];
			for (int j = 0; j < presentListItems.Length; j++)
			{
				datas[j] = new AssetData((AssetData.CATEGORY)presentListItems[j].AssetCategory, presentListItems[j].AssetValue, presentListItems[j].AssetNum);
			}
		}
		return datas;
	}
	
	public AssetData[] GetAlbumPresentListItemAssets(int id)
	{
		// Only the first entry whose RewardId matches is used. The caller gets that entry's own
		// AssetList array, and null if nothing matches.
		for (int j = 0; j < albumPresentListItems.Length; j++)
		{
			if (id == albumPresentListItems[j].RewardId)
			{
				return albumPresentListItems[j].AssetList;
			}
		}
		return null;
	}
}
