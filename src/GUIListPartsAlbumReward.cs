/*
 * A list row for one album reward entry. InitChild finds the named children once, and every
 * assignment to APData redraws the row through ShowGUI: the row sprite and claim button follow
 * Status, and the PARTS_REWARD template is copied once per asset to show its icon and amount. The
 * claim button's touches are passed into the row's own handlers, where childBtnTouched tells a
 * button release apart from a tap on the row. A monster reward gets a tappable icon that opens the
 * monster information dialog.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Album reward row. It draws a title, a claim button and one icon per asset. A touch on the button
/// is sent through this row's own touch handlers.
/// </summary>
public class GUIListPartsAlbumReward : GUIListPart
{
    /// <summary>
    /// Backing field for APData. ShowGUI reads Status, Title and AssetList from it, so data must be
    /// assigned before the row is drawn.
    /// </summary>
    private AlbumPresentListItem apdt;
    public AlbumPresentListItem APData
    {
        get { return apdt; }
        set
        {
            // The setter draws at once, so InitChild must already have run for the row to find the
            // parts it draws into.
            apdt = value;
            ShowGUI();
        }
    }

    #region CHILD_OBJECTS
    private exSprite sprClear;

    private GameObject goBtnGet;
    private exSprite sprBtnGet;
    private GUICollider colBtnGet;

    private GameStringsFont sprfTitle;

    private GameObject goPartsReward;
    /// <summary>
    /// Holds the copies made by the latest ShowGUI so that the next call can destroy them.
    /// </summary>
    private List<GameObject> rewardObjs = new List<GameObject>();

    private exSprite spFade;
    #endregion

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);

        // Only direct children are matched by name; a deeper object with the same name is not
        // found.
        foreach (Transform t in this.transform)
        {
            if (t.name == "SPR_CLEAR")
            {
                sprClear = t.gameObject.GetComponent<exSprite>();
            }

            if (t.name == "BtnGet")
            {
                goBtnGet = t.gameObject;
                if (goBtnGet != null)
                {
                    sprBtnGet = goBtnGet.GetComponent<exSprite>();
                    colBtnGet = goBtnGet.GetComponent<GUICollider>();
                    // The unclaimed button is drawn 20% larger. ShowGUI resets it to normal size
                    // once the reward is claimed.
                    sprBtnGet.scale = Vector2.one * 1.2f;
                    if (colBtnGet != null)
                    {
                        // Passing the button's touches on means a press on the button also drives
                        // the row's began, moved and ended logic, including the activeCollider
                        // checks.
                        colBtnGet.onTouchBegan += (touch, pos) =>
                        {
                            OnTouchBegan(touch, pos);
                            beganPostionChild = pos;
                        };

                        colBtnGet.onTouchMoved += (touch, pos) =>
                        {
                            OnTouchMoved(touch, pos);
                        };

                        colBtnGet.onTouchEnded += (touch, pos, flag) =>
                        {
                            // Set before OnTouchEnded runs so the row can tell a button release
                            // apart from a tap on the row itself.
                            childBtnTouched = true;
                            OnTouchEnded(touch, pos, flag);
                        };
                    }

                }
            }

            if (t.name == "PARTS_REWARD")
            {
                goPartsReward = t.gameObject;
            }
            if (t.name == "FADE")
            {
                spFade = t.gameObject.GetComponent<exSprite>();
            }
        }

        // Unlike the other parts, the title is searched for among all active descendants, and the
        // last one named SPRF_TITLE wins.
        GameStringsFont[] labels = this.transform.GetComponentsInChildren<GameStringsFont>();
        foreach (GameStringsFont label in labels)
        { //子要素から探す
            if (label.name == "SPRF_TITLE")
            {
                sprfTitle = label;
            }

        }
    }

    public void ChangeSprite(string sprName)
    {
        // This changes the row's own exSprite, not a child's; a row without one is left unchanged.
        exSprite s = this.gameObject.GetComponent<exSprite>();

        if (s != null)
        {
            Ex2DUtil.ChangeSpriteExSprite(s, sprName);
        }

    }

    /// <summary>
    /// Status 2 means claimed: the button shows the acquired sprite and stops taking touches.
    /// Status 0 moves the button off screen.
    /// </summary>
    public override void ShowGUI()
    {
        base.ShowGUI();

        // Without SPR_CLEAR the whole status branch is skipped, including the change of row
        // sprite.
        if (sprClear != null)
        {
            if (APData.Status == 2)
            {
                if (sprBtnGet != null)
                {
                    Ex2DUtil.ChangeSpriteExSprite(sprBtnGet, "Album01_kakutokuzumi");
                    sprBtnGet.scale = Vector2.one;
                }

                if (colBtnGet != null)
                {
                    colBtnGet.activeCollider = false;
                }

                sprClear.Clear();
                ChangeSprite("Album01_album_list_01");
            }
            else
            {
                // Every status other than 2, including 0, takes this branch.
                if (spFade != null)
                {
                    spFade.Clear();
                }
                ChangeSprite("Album01_album_list_02");
            }
        }

        // Status 0 also clears SPR_CLEAR here, after the branch above has already picked the
        // list_02 row sprite.
        if (goBtnGet != null && APData.Status == 0)
        {
            goBtnGet.transform.localPosition = new Vector3(4000f, 0f, 0f);
            sprClear.Clear();
        }

        if (sprfTitle != null)
        {
            sprfTitle.text = APData.Title;
        }

        // Icons are laid out from x=-75 in steps of 97. For example, the third asset (i=2) sits at
        // x=119. Every call removes the copies made by the previous call before creating new ones.
        foreach (GameObject old in rewardObjs)
        {
            Destroy(old);
        }
        rewardObjs.Clear();
        string rewardSTR = string.Empty;
        // An empty AssetList leaves the row with no reward icons.
        for (int i = 0; i < APData.AssetList.Length; i++)
        {
            int cate = (int)APData.AssetList[i].AssetCategoryId;
            int val = APData.AssetList[i].AssetValue;
            int num = APData.AssetList[i].AssetNum;


            rewardSTR = AssetData.GetAssetName(cate, val);

            if (goPartsReward != null)
            {
                float stPosX = -75f;
                float ofsPosX = 97f;

                // A copy takes the template's active state, and the template is inactive after an
                // earlier call, so each copy is activated explicitly.
                GameObject obj = Instantiate(goPartsReward) as GameObject;
                obj.SetActive(true);
                rewardObjs.Add(obj);
                // Parenting to the row means that destroying the row, or the next ShowGUI pass,
                // removes the copy together with any monster icon placed under it.
                obj.transform.parent = this.gameObject.transform;
                obj.transform.localPosition = new Vector3(stPosX + ofsPosX * i, -22f, -5f);

                exSprite ss = null;
                GameStringsFont sf = null;


                // Only the copy's direct children are searched. Unless both SP_REWARD and
                // SPRF_REWARD are found, the copy keeps the template's look.
                foreach (Transform t in obj.transform)
                {
                    if (t.name == "SP_REWARD")
                    {
                        ss = t.gameObject.GetComponent<exSprite>();

                    }

                    if (t.name == "SPRF_REWARD")
                    {
                        sf = t.gameObject.GetComponent<GameStringsFont>();

                    }
                }


                if (ss != null && sf != null)
                {
                    switch (cate)
                    {
                        case (int)AssetData.CATEGORY.STAR_PIECE:
                            Ex2DUtil.ChangeSpriteExSprite(ss, "Album01_icon_starpiece");
                            // Star pieces show a multiplier prefix, so an amount of 3 reads "×3",
                            // while coins below show the bare number.
                            sf.text = "×" + num.ToString();

                            break;
                        case (int)AssetData.CATEGORY.GAME_MONEY:
                            Ex2DUtil.ChangeSpriteExSprite(ss, "Album01_icon_gold");
                            sf.text = num.ToString();

                            break;

                        case (int)AssetData.CATEGORY.MONSTER:
                            // The asset sprite is cleared and a full monster icon takes its place;
                            // the amount is still shown.
                            ss.Clear();
                            sf.text = num.ToString();

                            // md is declared inside the loop body, so each tap handler below keeps
                            // its own reward's monster.
                            MonsterData md = new MonsterData();

                            md.uniqueID = MonsterManager.GetTempUniqueID();

                            md.monsterId = val;
                            // The monster icon here is built from a temporary MonsterData with a
                            // temporary unique ID.
                            md.price = 10;

                            // From here on the returned data is used. Its MonsterPrefab is created
                            // under the row and then moved into the copy, so it is destroyed along
                            // with the copy.
                            md = MonsterManager.CreateMonsterIcon(md, this.transform, true, true, true);

                            md.MonsterPrefab.transform.parent = obj.transform;
                            md.MonsterPrefab.transform.localPosition = new Vector3(0, 0, 0);
                            md.MonsterPrefab.transform.localScale = new Vector3(0.88f, 0.88f, 1f);

                            GUICollider gc = md.MonsterPrefab.GetComponent<GUICollider>();

                            if (gc != null)
                            {
                                gc.originalScale = md.MonsterPrefab.transform.localScale;
                                gc.onTouchEnded += (tag, ADPosition, flag) =>
                                {
                                    // Only a tap that passes the row's check opens the monster
                                    // information dialog.
                                    if (flag == true)
                                    {
                                        GUIScreenMonsterInfoDLG.monsterView = md;
                                        GUIMain.ShowCommonDialog(null, "UIMonsterInformationDLG", true);
                                    }
                                };
                            }

                            break;

                        default:
                            // Unknown categories are only logged, and the copy keeps the
                            // template's look.
                            Debug.Log("=================================================== UNKNOWN__ALBUM__REWARD__CATEGORY__432 == " + cate);
                            break;
                    }

                }
            }

        } //end of for loop
        // The template is hidden after it has been copied. This line runs even when goPartsReward
        // is null.
        goPartsReward.SetActive(false);
    } //end of ShowGUI()


    /// <summary>
    /// Where the current touch began on the row, used at release to measure how far it moved.
    /// </summary>
    Vector2 beganPostion;
    Vector2 beganPostionChild;
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        // While the row's collider is inactive, all three handlers return at once, and so do the
        // touches passed on from the button.
        if (activeCollider == false)
        {
            return;
        }
        // Reset at the start of every touch. A release on the claim button then sets it before
        // OnTouchEnded runs.
        childBtnTouched = false;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (activeCollider == false)
        {
            return;
        }
        base.OnTouchMoved(touch, pos);
    }
    /// <summary>
    /// Stays true after a button release until the next touch begins on the row or on the button.
    /// </summary>
    bool childBtnTouched = false;

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (activeCollider == false)
        {
            return;
        }
        base.OnTouchEnded(touch, pos, flag);
        // A release within 20 units of the start counts as a tap: a touch that begins at (100, 50)
        // and ends at (110, 60) is about 14.1 apart.
        Vector2 vec = beganPostion - pos;
        {
            float _vec_y = vec.magnitude;
            if (_vec_y < 20)
            {
                // A tap also needs the flag and must not come from the claim button; such a tap
                // only writes a log line here.
                if (flag == true)
                {
                    if (childBtnTouched == false)
                    {
                        Debug.Log("=================================================== PARENT_FUNCTION_987");
                    }
                }
            }
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public void OnClickedGet()
    {
        Debug.Log("=====================================GET==REWARD!!!");
        // Passes the row's current data, including its Status, to GUIScreenMonsterAlbumReward.
        GUIScreenMonsterAlbumReward.PartsCall_S(APData);
    }

}
