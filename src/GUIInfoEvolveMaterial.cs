/*
 * Shows the materials needed to evolve a monster as rows under a barrier sprite, with the evolved
 * monster's icon lifted in front of that barrier. Callers set both static MonsterData fields
 * before Start. Start runs Show, which reads the material IDs and counts for monsterData_before's
 * monster and clones the PartsEvolve template once per material. Each copy gets an icon, a count,
 * a dungeon tag and a difficulty tag. OnClose undoes Show's changes to monsterData's icon and
 * destroys the dialog, so it relies on Show having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIInfoEvolveMaterial : MonoBehaviour {

    /// <summary>
    /// Its MonsterPrefab, which must carry a GUICollider, is moved in front of the barrier by Show
    /// and put back by OnClose, so it must be set before Start.
    /// </summary>
    public static MonsterData monsterData;
    /// <summary>
    /// Only its monsterId is read, to choose which evolution materials are listed.
    /// </summary>
    public static MonsterData monsterData_before;

	GameObject goTitle;
	GameObject goBarrier;
	exSprite spBarrier;
	GameObject goPartsEvolve;

	List<GameObject> goPartsEvolveList = new List<GameObject>();

	/// <summary>
	/// Searches direct children only, by exact name, and a later child with the same name
	/// overwrites an earlier one. Show needs both the barrier and the template, so both must be
	/// found.
	/// </summary>
	void Awake() {
		foreach(Transform child in transform) {
			if(child.name == "TITLE") {
				goTitle = child.gameObject;
			}
			if(child.name == "Barrier") {
				goBarrier = child.gameObject;
				spBarrier = child.gameObject.GetComponent<exSprite>();
			}
			if(child.name == "PartsEvolve") {
				goPartsEvolve = child.gameObject;
			}
		}
	}

    // Use this for initialization
    void Start() {
        Show();
	}
	
	// Update is called once per frame
	void Update() {

	}

	//進化モンスター素材お知らせ
	float mdtZ_BAK;
	void Show() {
        // The original z is kept so OnClose can restore it. The icon then sits 10 units below the
        // barrier's z and can't be clicked while the list is open.
        mdtZ_BAK = monsterData.MonsterPrefab.transform.localPosition.z;
        {
            Vector3 v = monsterData.MonsterPrefab.transform.localPosition;
            v.z = goBarrier.transform.localPosition.z - 10f;
            monsterData.MonsterPrefab.transform.localPosition = v;
            monsterData.MonsterPrefab.GetComponent<GUICollider>().activeCollider = false;
        }

        int evolutionMonsterID = monsterData_before.monsterId;
        MonsterParameter param = MonsterManager.GetMonsterParamByMID(evolutionMonsterID);

        // Both lists are read with the same index i, so they must match in length and order. An
        // empty ID list adds no rows.
        List<int> chkIds = MonsterManager.GetEvolveMaterial_MIDS(evolutionMonsterID);
        List<int> chkNums = MonsterManager.GetEvolveMaterial_NUMS(evolutionMonsterID);

        Vector3 vec = monsterData.MonsterPrefab.transform.position;
        // The icon's world y is reused here as a local coordinate. With y = 200, the title goes to
        // 280 and the rows to 200, 94, -12 and so on, 106 apart, all at z -1200.
        float y = vec.y - 50f;

		if (goTitle != null) {
			goTitle.transform.localPosition = new Vector3(
                36,
				y + 80,
				-1200
				);
		}

        for (int i = 0; i < chkIds.Count; i++)
        {
			// Each row is parented to this dialog, so destroying the dialog also removes the rows.
			GameObject pte = Instantiate(goPartsEvolve) as GameObject;
			goPartsEvolveList.Add(pte);
			pte.transform.parent = this.transform;
			pte.transform.localPosition = new Vector3(0, y - 106f * i, -1200);

			GameObject goMONSTER_ROOT = null;
			GameObject goDNG_BASE = null;
			exSprite spDNG_BASE = null;
			GameObject goDNG_TAG = null;
			exSprite spDNG_TAG = null;
			GameObject goHARDNESS_TAG = null;
			exSprite spHARDNESS_TAG = null;

			// Looks up the row's parts by name: the icon root with its count label, and the
			// dungeon base with its two tags. Parts that aren't found stay null.
			foreach (Transform pChild0 in pte.transform) {
				if (pChild0.name == "EM_MONSTER_ROOT") {
					goMONSTER_ROOT = pChild0.gameObject;

					foreach (Transform pChild1 in pChild0) {
						if (pChild1.name == "SPF_NEED_NUM") {
							GameStringsFont gsf = pChild1.GetComponent<GameStringsFont>();
							if (gsf != null) {
								gsf.text = "×" + chkNums[i] ;
							}
						}
					}
				}
				if (pChild0.name == "DNG_BASE") {
					goDNG_BASE = pChild0.gameObject;
					if (goDNG_BASE != null) {
						spDNG_BASE = goDNG_BASE.GetComponent<exSprite>();
					}

					foreach (Transform pChild1 in pChild0) {
						if (pChild1.name == "DNG_TAG") {
							goDNG_TAG = pChild1.gameObject;
							if (goDNG_TAG != null) {
								spDNG_TAG = goDNG_TAG.GetComponent<exSprite>();
							}
						}
						if (pChild1.name == "HARDNESS_TAG") {
							goHARDNESS_TAG = pChild1.gameObject;
							if (goHARDNESS_TAG != null) {
								spHARDNESS_TAG = goHARDNESS_TAG.GetComponent<exSprite>();
							}
						}
					}

				}

			}

            // A level 1 monster with a temporary unique ID, created only to draw the material's
            // icon.
            MonsterData md = new MonsterData()
            {
                uniqueID = MonsterManager.GetTempUniqueID(),
                monsterId = chkIds[i],
                level = 1,
                price = 10
            };

            MonsterData materialMonster = MonsterManager.CreateMonsterIcon(md, goMONSTER_ROOT.transform, false, true, true);

            GameObject materialMonsterObject = materialMonster.MonsterPrefab;
            GUICollider materialMonsterBUTTON = materialMonsterObject.GetComponent<GUICollider>();
            materialMonsterBUTTON.activeCollider = false;

            CheckMonsterDropInfo dropInfo = CheckData.CheckMonsterDrop(chkIds[i]);
            // Drop type 0 clears both tags and shows the lock sprite on the base, so the
            // difficulty data is never fetched.
            if (dropInfo.DailyDungeonType == 0)
            {
				spDNG_TAG.Clear();
				spHARDNESS_TAG.Clear();
				Ex2DUtil.ChangeSpriteExSprite(spDNG_BASE, "Info01_evolution_base_stg_lock");
            }
            else
            {
                CheckEvolutionMaterialMonsterInfo cemmi = CheckData.CheckEvolutionMaterialMonster(chkIds[i]);

                // This default tag stays for any drop type outside 1 to 7.
                string sp_dng_tag = "Info01_ttl_weekd_monday";
                if (dropInfo.DailyDungeonType >= 1 && dropInfo.DailyDungeonType <= 6)
                {
                    // Types 1 to 6 choose a day tag. Monsters with either of these two difficulty
                    // strings use the weekly dungeon sprites instead of the weekday ones.
                    if (cemmi.Difficulty == "超究極級" || cemmi.Difficulty == "神級")
                    {
                        switch (dropInfo.DailyDungeonType)
                        {
                            case  1: sp_dng_tag="Info01_ttl_weekly_dungeon_monday";    break;
                            case  2: sp_dng_tag="Info01_ttl_weekly_dungeon_tuesday";   break;
                            case  3: sp_dng_tag="Info01_ttl_weekly_dungeon_wednesday"; break;
                            case  4: sp_dng_tag="Info01_ttl_weekly_dungeon_thursday";  break;
                            case  5: sp_dng_tag="Info01_ttl_weekly_dungeon_friday";    break;
                            case  6: sp_dng_tag="Info01_ttl_weekly_dungeon_saturday";  break;
                        }
                    }
                    else
                    {
                        switch (dropInfo.DailyDungeonType)
                        {
                            case  1: sp_dng_tag="Info01_ttl_weekd_monday";     break;
                            case  2: sp_dng_tag="Info01_ttl_weekd_tuesday";    break;
                            case  3: sp_dng_tag="Info01_ttl_weekd_wednesday";  break;
                            case  4: sp_dng_tag="Info01_ttl_weekd_thursday";   break;
                            case  5: sp_dng_tag="Info01_ttl_weekd_friday";     break;
                            case  6: sp_dng_tag="Info01_ttl_weekd_weekend";    break;
                        }
                    }
                }
                else if(dropInfo.DailyDungeonType == 7) {
                    // Type 7 chooses the tag by tribe. Tribes 5 and 8 to 11, and any unlisted
                    // value, keep the default tag.
                    switch (dropInfo.TribeType)
                    {
                        case  1: sp_dng_tag="Info01_ttl_god";     		break;
                        case  2: sp_dng_tag="Info01_ttl_evil";    		break;
                        case  3: sp_dng_tag="Info01_ttl_warrior";		break;
                        case  4: sp_dng_tag="Info01_ttl_beast";  		break;
						case  5: break;
                        case  6: sp_dng_tag="Info01_ttl_dragon";	    break;
                        case  7: sp_dng_tag="Info01_ttl_nymph";  		break;
                        case  8: break;
                        case  9: break;
                        case 10: break;
                        case 11: break;
                    }
				}

				Ex2DUtil.ChangeSpriteExSprite(spDNG_TAG, sp_dng_tag);
                string sp_hard_tag = "Info01_syokyuu";
                // Difficulty text that isn't listed here keeps the default hardness sprite.
                switch (cemmi.Difficulty)
                {
                    case "初級": 	sp_hard_tag = "Info01_syokyuu";			break;
                    case "中級": 	sp_hard_tag = "Info01_chuukyuu";		break;
                    case "上級": 	sp_hard_tag = "Info01_jyookyuu";		break;
                    case "超上級": 	sp_hard_tag = "Info01_choojyoukyuu";	break;
                    case "究極級": 	sp_hard_tag = "Info01_kyuukyokukyuu";	break;
                    case "超究極級":	sp_hard_tag = "Info01_tyou";			break;
                    case "神級": 	sp_hard_tag = "Info01_kami";			break;
                }

				Ex2DUtil.ChangeSpriteExSprite(spHARDNESS_TAG, sp_hard_tag);

            }

        }

        // Sorting orders are refreshed only after every row and icon exists, so the new objects
        // are included.
        gameObject.GetComponent<SetSortingOrder>().SettingSortingOrder();
    }

    /// <summary>
    /// Restores the z saved in Show and re-enables the icon's collider, then destroys the dialog
    /// along with its cloned rows.
    /// </summary>
    void OnClose()
    {
        {
            Vector3 v = monsterData.MonsterPrefab.transform.localPosition;
            v.z = mdtZ_BAK;
            monsterData.MonsterPrefab.transform.localPosition = v;
            monsterData.MonsterPrefab.GetComponent<GUICollider>().activeCollider = true;
        }
        GameObject.Destroy(this.gameObject);
	}
}
