/*
 * Sorts lists of UserBaseForSort entries by one of several keys. The chosen key, its display label
 * and the sort direction are kept in static fields shared by every caller. ShowSortDialog opens a
 * common dialog, turns its result into a key and passes it to SetSort, which sorts the list in
 * place and records the key. The one-argument SetSort reapplies the recorded key. SortOrder and
 * ChangeOrder set or change the direction that each comparator multiplies into its result, so they
 * must run before a sort to affect it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendCommon : MonoBehaviour
{
	/// <summary>
	/// フレンド一覧のタブ。値はフェローの FriendFlg（1 = フレンド、0 = その他のプレイヤー）
	/// </summary>
	public enum TabFlag { OtherFriend = 0, PartyFriend = 1 }

	/// <summary>
	/// Sign factor multiplied into each primary comparison; only its sign matters to List.Sort. The
	/// tie-break on user id does not use it.
	/// </summary>
	private static int ascendingOrder = GlobalDefineLocal.sortData.ASCENDING;

	/// <summary>
	/// Last key that actually sorted a list. It starts at level and is left unchanged by the
	/// non-sorting ids and by unknown ids.
	/// </summary>
	private static int sortId = GlobalDefineLocal.sortData.MONSTER_LEVEL;
	public static int SortId
	{
		get
		{
			return sortId;
		}
	}
	
	/// <summary>
	/// Label of the last applied key; only the sorting cases in SetSort change it.
	/// </summary>
	private static string sortName = "レベル";
	public static string SortName
	{
		get
		{
			return sortName;
		}
	}

	public static void ShowSortDialog<T>(System.Action<int> action, List<T> friendData) where T : UserBaseForSort 
	{
		GUIMain.ShowCommonDialog(new System.Action<int>((int result) =>
		{
			// A result of 0 does nothing and calls no action. A result of 11 is swapped for the
			// saved sortId, so the list is re-sorted by the current key, and the action then
			// receives that id rather than 11.
			if(result != 0)
			{
			    if(result == 11){
					result = sortId;
				}
				SetSort(result, friendData);
				if(action != null){
					action(result);
				}
			}
		}), "FriendListSortDialog", true);
	}
	
	public static void SortOrder(bool ascending)
	{
		if (ascending)
		{
			ascendingOrder = GlobalDefineLocal.sortData.ASCENDING;
		}
		else
		{
			ascendingOrder = GlobalDefineLocal.sortData.DESCENDING;
		}
	}
	
	public static int AscendingOrder
	{
		get
		{
			return ascendingOrder;
		}
	}
	
	public static void ChangeOrder()
	{
		// Changes the direction relative to its current value, unlike SortOrder, which sets it
		// outright.
		ascendingOrder *= GlobalDefineLocal.sortData.MUL_REVERSE;
	}

	public static void SetSort<T>(List<T> friendData) where T : UserBaseForSort
	{
		SetSort(sortId, friendData);
	}

	// ソート用関数
	public static void SetSort<T>(int sort, List<T> friendData) where T : UserBaseForSort
	{
		// Cleared by the three non-sorting ids, so they leave the list, sortName and the saved key
		// untouched.
		bool isSortSave = true;
		
		switch (sort)
		{
		case GlobalDefineLocal.sortData.SORT_NONE:
		case GlobalDefineLocal.sortData.USE_MEMORY_DATA:
		case GlobalDefineLocal.sortData.OVERWRITE_REQUEST:
			isSortSave = false;
			break;
		
		case GlobalDefineLocal.sortData.MONSTER_LEVEL:
			sortName = "レベル";
			friendData.Sort((y, z) =>
			{
				if(y.UserLevel == z.UserLevel)
				{
					return CompareUserId(y, z);
				}
				// Equal levels fall through to the user id tie-break, so repeated sorts give the
				// same order; for example, two users at level 30 are ordered by UserId.
				return y.UserLevel.CompareTo(z.UserLevel) * ascendingOrder;
			});
			break;
		
			
		case GlobalDefineLocal.sortData.FIND_LOGIN:
			sortName = "最終プレイ";
			friendData.Sort((y, z) =>
			{
				if(y.LoginTimeSort == z.LoginTimeSort)
				{
					return CompareUserId(y, z);
				}
				return y.LoginTimeSort.CompareTo(z.LoginTimeSort) * ascendingOrder;
			});
			break;

		case GlobalDefineLocal.sortData.MONSTER_ATTR:
			sortName = "属性別";
			friendData.Sort((y, z) =>
			{
				if(MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).attr
					== MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).attr)
				{
					return CompareUserId(y, z);
				}
				// Attribute, and race below, multiply by ascendingOrder times MUL_REVERSE, so
				// these two keys run opposite to the others for the same stored direction.
				return MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).attr
					.CompareTo(MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).attr) * (ascendingOrder * GlobalDefineLocal.sortData.MUL_REVERSE);
			});
			break;
		
		case GlobalDefineLocal.sortData.MONSTER_RACE:
			sortName = "種族別";
			friendData.Sort((y, z) =>
			{
				if(MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).race
					== MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).race)
				{
					return CompareUserId(y, z);
				}
				return MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).race
					.CompareTo(MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).race) * (ascendingOrder * GlobalDefineLocal.sortData.MUL_REVERSE);
			});
			break;
		
		case GlobalDefineLocal.sortData.MONSTER_ATTACK:
			sortName = "攻撃力";
			friendData.Sort((y, z) =>
			{
				if(y.LeaderMonster.Attack == z.LeaderMonster.Attack)
				{
					return CompareUserId(y, z);
				}
				return y.LeaderMonster.Attack.CompareTo(z.LeaderMonster.Attack) * ascendingOrder;
			});
			break;
			
		case GlobalDefineLocal.sortData.MONSTER_MAGIC:
			sortName = "魔法力";
			friendData.Sort((y, z) =>
			{
				if(y.LeaderMonster.Magic == z.LeaderMonster.Magic)
				{
					return CompareUserId(y, z);
				}
				return y.LeaderMonster.Magic.CompareTo(z.LeaderMonster.Magic) * ascendingOrder;
			});
			break;
			
		case GlobalDefineLocal.sortData.MONSTER_HP:
			sortName = "HP";
			friendData.Sort((y, z) =>
			{
				if(y.LeaderMonster.Hp == z.LeaderMonster.Hp)
				{
					return CompareUserId(y, z);
				}
				return y.LeaderMonster.Hp.CompareTo(z.LeaderMonster.Hp) * ascendingOrder;
			});
			break;

		case GlobalDefineLocal.sortData.MONSTER_COST:
			sortName = "コスト";
			friendData.Sort((y, z) =>
			{
				if(MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).cost
					== MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).cost)
				{
					return CompareUserId(y, z);
				}
				return MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).cost
					.CompareTo(MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).cost) * ascendingOrder;
			});
			break;
			
		case GlobalDefineLocal.sortData.MONSTER_RARITY:
			sortName = "レアリティ";
			friendData.Sort((y, z) =>
			{
				if(MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).rarity
					== MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).rarity)
				{
					return CompareUserId(y, z);
				}
				return MonsterManager.GetMonsterParamByMID(y.LeaderMonster.MonsterId).rarity
					.CompareTo(MonsterManager.GetMonsterParamByMID(z.LeaderMonster.MonsterId).rarity) * ascendingOrder;
			});
			break;
			
		case GlobalDefineLocal.sortData.MONSTER_SKILL:
			sortName = "スキル別";
			friendData.Sort((y, z) =>
			{
				// Skill order compares category, then rank, then leader monster id, each in the
				// stored direction, and only then user id ascending.
				if(y.LeaderMonster.ActionSkillCategory == z.LeaderMonster.ActionSkillCategory)
				{
					if(y.LeaderMonster.ActionSkillRank == z.LeaderMonster.ActionSkillRank)
					{
						if(y.LeaderMonster.MonsterId == z.LeaderMonster.MonsterId)
						{
							return CompareUserId(y, z);
						}
						return y.LeaderMonster.MonsterId.CompareTo(z.LeaderMonster.MonsterId) * ascendingOrder;
					}
					return y.LeaderMonster.ActionSkillRank.CompareTo(z.LeaderMonster.ActionSkillRank) * ascendingOrder;
				}
				return y.LeaderMonster.ActionSkillCategory.CompareTo(z.LeaderMonster.ActionSkillCategory) * ascendingOrder;
			});
			break;

		default:
			// Unknown ids only log and return, so sortId and sortName stay as they were and the
			// list is not reordered.
			Debug.LogError("not sort type:"+sort);
			return;
		}
		
		if (isSortSave)
		{
			sortId = sort;
		}
	}

	/// <summary>
	/// Ascending UserId comparison used as the final tie-break by every key; it never applies
	/// ascendingOrder.
	/// </summary>
	private static int CompareUserId<T>(T y, T z) where T : UserBaseForSort
	{
		if (y.UserId == z.UserId)
		{
			return 0;
		}
		return y.UserId.CompareTo(z.UserId);
	}
}
