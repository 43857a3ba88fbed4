/*
 * Builds the Shake album as one bucket per rarity from 1 to 7. Each bucket is filled with slots
 * for the master monsters that have a nonzero ShakeFlg and EvolutionStep 1. ConstructBaseMonsterss
 * makes two passes over masterDataManager's monster list: the first counts matching monsters per
 * rarity to size each bucket, and the second writes each monster ID into the first NONE slot of
 * its bucket and marks it LOCKED. UpdateMonster later turns matching slots to OPEN. It needs
 * ConstructBaseMonsterss to have run first, because items starts empty and it indexes a bucket
 * directly.
 */
using System.Collections.Generic;

// ふるふるアルバムData
public class ShakeMonsterAlbumData
{
	private const int MIN_RARE = 1;	// 最小レア
	private const int MAX_RARE = 7;	// 最大レア

	private ShakeMonsterAlbumRareItem[] items;

	public ShakeMonsterAlbumData()
	{
		items = new ShakeMonsterAlbumRareItem[0];
	}

	public ShakeMonsterAlbumRareItem[] Items
	{
		get { return items; }
		set { items = value; }
	}

	public void DumpLog()
	{
	}

	//  存在しているモンスターマスターのみで作る
	public void ConstructBaseMonsterss()
	{
		// 1レアから7レアだけ
		int num_rare = MAX_RARE;
		int[] nums = new int[num_rare];
		foreach (KeyValuePair<int, monsterMasterData> pair in masterDataManager.Instance.monsterMasterDataList)
		{
			if (pair.Value.ShakeFlg == 0)
			{
				continue;// ふるふる子モンスターは除く
			}
			if (pair.Value.EvolutionStep != 1)
			{
				continue;// 進化前だけ
			}

			// The index is the rarity minus 1, so nums[0] counts rarity 1 and nums[6] counts
			// rarity 7; rarities outside 1..7 fail the bounds check and are dropped.
			int index = pair.Value.Rare - 1;
			if (index >= 0 && index < nums.Length)
			{
				nums[index]++;
			}
		}

		items = new ShakeMonsterAlbumRareItem[num_rare];

		for (int i = 0; i < items.Length; ++i)
		{
			ShakeMonsterAlbumListItem[] subitems = new ShakeMonsterAlbumListItem[nums[i]];
			for (int j = 0; j < subitems.Length; ++j)
			{
				subitems[j] = new ShakeMonsterAlbumListItem();
			}

			items[i] = new ShakeMonsterAlbumRareItem();
			items[i].Rare = MIN_RARE + i;
			items[i].Items = subitems;
		}

		// This pass must use the same filters as the counting pass, so that each bucket has
		// exactly as many slots as monsters placed into it and no slot is left NONE.
		foreach (KeyValuePair<int, monsterMasterData> pair in masterDataManager.Instance.monsterMasterDataList)
		{
			if (pair.Value.ShakeFlg == 0)
			{
				continue;// ふるふる子モンスターは除く
			}
			if (pair.Value.EvolutionStep != 1)
			{
				continue;// 進化前だけ
			}

			int index = pair.Value.Rare - 1;
			if (index >= 0 && index < items.Length)
			{
				ShakeMonsterAlbumListItem[] subitems = items[index].Items;
				for (int i = 0; i < subitems.Length; ++i)
				{
					if (subitems[i].Status == ShakeMonsterAlbumListItem.STATUS.NONE)
					{
						subitems[i].MonsterId = pair.Value.MonsterId;// 存在しているモンスター
						subitems[i].Status = ShakeMonsterAlbumListItem.STATUS.LOCKED;// ロックされている
						break;
					}
				}
			}
		}
	}

	public void UpdateMonster(int monsterId)
	{
		monsterMasterData data = masterDataManager.Instance.getMonsterMasterData(monsterId);
		if (data == null)
		{
			return;
		}

		// 1レアから7レアだけ
		if(data.Rare < MIN_RARE || data.Rare > MAX_RARE)
		{
			return;
		}

		// Rarity 3 maps to index 2, the same layout that ConstructBaseMonsterss builds.
		int index = data.Rare - MIN_RARE;

		ShakeMonsterAlbumListItem[] subitems = items[index].Items;
		// Every slot holding this ID is opened, not just the first one found.
		for (int i = 0; i < subitems.Length; ++i)
		{
			if (subitems[i].MonsterId == monsterId)
			{
				subitems[i].Status = ShakeMonsterAlbumListItem.STATUS.OPEN;// ロック解除
			}
		}
	}
}
