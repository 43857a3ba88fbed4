/*
 * Shows a sell confirmation. Show fills each panel slot with a clone of a monster from the static
 * sellMonsters list, or with a placeholder icon once the list runs out. It sums the sale price
 * into SELL_NUM and toggles the rarity and evolution-material warnings on the two alert variants.
 * ClosePanel empties the slots again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスター売却確認ダイアログ
/// </summary>
public class MonsterSellDialog : CommonDialog
{
	[SerializeField]
	private List<GameObject> panelParts = null;
	/// <summary>
	/// Must be set before Show, and is cleared in OnDestroy.
	/// </summary>
	public static List<MonsterData> sellMonsters; //売却するモンスター
	private GameStringsFont SELL_NUM;
	
	private GameObject goRare3Alert;
	private GameObject goEMaterialAlert;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		foreach(Transform item in transform)
		{
			if(item.name == "MESSAGE_LINE")
			{
				goRare3Alert = item.gameObject;
			}
			if(item.name == "INCLUDE_EVOLVE")
			{
				goEMaterialAlert = item.gameObject;
			}
		}	
		
	}
	
	//dialogの終了時
	private void OnDestroy()
	{
		base.OnDestroy();
		sellMonsters= null;
	}
	
	/// <summary>
	/// 子供の初期化
	/// </summary>
	/// <param name="tran">Tran.</param>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// Keeps the label that Show writes the price total into.
		if(tran.name == "SELL_NUM")
		{
			SELL_NUM = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void ClosePanel(bool animation = true)
	{
		base.ClosePanel();
		foreach (var objList in panelParts)
		{
			// Walks children backwards because each detach shrinks the child list. Detaching
			// removes the object from the slot at once, since Unity's Destroy takes effect later
			// in the frame.
			for (int k = objList.transform.childCount - 1; k >= 0; k--)
			{
				Transform obj = objList.transform.GetChild(k);
				if (null != obj)
				{
					obj.parent = null;
					Destroy(obj.gameObject);
				}
			}
		}
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		int max;
		// Only as many monsters as there are slots are shown. With 7 monsters and 5 slots, 5 are
		// shown and priced.
		if (sellMonsters.Count > panelParts.Count)
		{
			max = panelParts.Count;
		}
		else
		{
			max = sellMonsters.Count;
		}
		int i = 0;
		int j = 0;
		bool isRare3 = false;
		bool isEvoMaterial = false;
		string name = gameObject.name;
		for (i = 0; i < panelParts.Count; i++)
		{
			if (i < max)
			{
				MonsterData monster = sellMonsters[i];
				// An entry that is null, has a uniqueID of 0 or less, or lacks a prefab leaves its
				// slot empty and adds nothing to the price.
				if (monster != null && monster.uniqueID > 0 && monster.MonsterPrefab != null)
				{
					GameObject setObj = Instantiate(monster.MonsterPrefab) as GameObject;

					GUIListPartMonster icon = setObj.GetComponent<GUIListPartMonster>();
					if (icon != null)
					{
						icon.ClearMonsterData();
					}

					setObj.transform.parent = panelParts[i].transform;
					setObj.transform.localPosition = new Vector3(0, 0, -5f);
					setObj.transform.localScale = new Vector3(1, 1, 1);
					setObj.collider.enabled = false;
					GUICollider g  = setObj.GetComponent<GUICollider>();
					g.enabled = false;
					setObj.SetActive(true);
					j += MonsterManager.GetMonsterPrice(monster.monsterId, monster.level);
					MonsterParameter monsterparam = MonsterManager.GetMonsterParamByMID(monster.monsterId);
					if(monsterparam.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION){
						isEvoMaterial = true;
					}
					if(monsterparam.rarity >= 3){
						isRare3 = true;
					}
				}
			}
			else
			{
				// Slots past the list get an icon for monster id 0 at level 1 with a fresh unique
				// id, built by CreateMonsterIcon.
				MonsterData monster = new MonsterData();
				monster.monsterId = 0;
				monster.level = 1;
				monster.uniqueID = MonsterManager.GetUniqueID();
				MonsterManager.CreateMonsterIcon(monster, panelParts[i].transform, true, true, true);
			}
		}
		// Only these two dialog variants, matched by GameObject name, update the warnings. The
		// evolution tribe on any shown monster turns on its warning, and so does a rarity of 3 or
		// more.
		if(name == "MonsterSellBigAlertDialog" || name == "MonsterSellAlertDialog"){
			if(goEMaterialAlert != null){
				if(isEvoMaterial){
					goEMaterialAlert.SetActive(true);
				}else{
					goEMaterialAlert.SetActive(false);
				}
			}
			if(goRare3Alert != null){
				if(isRare3){
					goRare3Alert.SetActive(true);
				}else{
					goRare3Alert.SetActive(false);
				}
			}
		}
		if (SELL_NUM != null)
		{
			SELL_NUM.text = j.ToString();
		}
	}
	
	/// <summary>
	/// はいボタン
	/// </summary>
	private void btnYes()
	{
		GameSoundManager.Instance.playSE(
				GameSoundManager._SOUND_SE._SOUND_SE_OK,
				false,
				false
				,3
				);
		// Closes through the base class, so the slot clearing in this class's ClosePanel override
		// is not part of this path.
		base.ClosePanel();
	}
}
