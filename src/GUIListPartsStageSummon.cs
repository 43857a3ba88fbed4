/*
 * Shows one summon dungeon row whose content changes over time. Assigning SummonDungeonInfo runs
 * ShowGUI, which looks up the matching user dungeon data and, if found, starts the UpdateTime
 * coroutine. Once a second that coroutine either shows a hidden row before opening (placeholder
 * icon, "？" values, opening countdown, collider off) or the open dungeon (name, battles, stamina,
 * monster icon, class badge, closing countdown). At close time it asks panel to rebuild its list
 * and destroys the row. UpdateShow and UpdateHide drive slide-and-fade animations from a 0-to-1
 * progress value, and a tap on an open row hands the dungeon to
 * GUIScreenStageCommon.ListPartsSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIListPartsStageSummon : GUIListPart
{
    /// <summary>
    /// Must be set before the dungeon closes, since UpdateTime calls ListChange on it at that
    /// moment.
    /// </summary>
    public GUISelectPanelStageSummon panel;

    private float a = 1.0f;
    private SummonDungeonInfo _summonDungeonInfo;
    private UserDungeonData _dungeonData;
    [SerializeField] private GameStringsFont battle;
    [SerializeField] private GameStringsFont life;
    [SerializeField] private exSpriteFont Name;
    [SerializeField] private GameObject MonsterIcon;
    [SerializeField] private GameObject borderactive;
    [SerializeField] private exSpriteFont TimeText;
    [SerializeField] private GameObject borderdeactive;
    [SerializeField] private exSpriteFont DayText;
    [SerializeField] private GameObject Day;
    [SerializeField] private GameObject LIFE_0;
    [SerializeField] private GameObject ClassText;

    private bool bBlink = false;
    private bool bPingPong = false;
    private float timer = 0;

    /// <summary>
    /// Load-once flags: each icon is retried every tick until its texture loads, while the class
    /// badge is marked done after its first check whatever the result.
    /// </summary>
    private bool bOpenIconLoaded = false;
    private bool bCloseIconLoaded = false;
    private bool bClassTextLoaded = false;

    /// <summary>
    /// Resting x position used by the show and hide animations.
    /// </summary>
    public float MarginX = -25.0f;

    protected Vector2 nowPostion;
    protected Vector2 beganPostion;

    public SummonDungeonInfo SummonDungeonInfo
    {
        get { return _summonDungeonInfo; }
        set {
            _summonDungeonInfo = value;
            ShowGUI();
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }
    public override void ShowGUI()
    {
        base.ShowGUI();
        SetCommonUI();
    }
    private void SetCommonUI()
    {


        // If no user dungeon matches WorldDungeonId, the method returns early: no countdown runs
        // and the row's texts are left as they are.
        _dungeonData = masterDataManager.Instance.worldQuestData.GetUserDungeonDataInAdventDungeonDatas(_summonDungeonInfo.WorldDungeonId);
		if(_dungeonData==null)return;
		// Started by name so OnTouchEnded can stop it by name; each ShowGUI call that gets this
		// far starts one more copy.
		StartCoroutine("UpdateTime");

		// The LIFE_0 marker appears only when FirstChallenge is exactly 1.
		LIFE_0.SetActive(false);
		if(_summonDungeonInfo.FirstChallenge == 1){
			LIFE_0.SetActive(true);
		}
    }
    protected new void Update()
    {
        base.Update();
    }
	private IEnumerator UpdateTime()
	{
		do
		{
			borderactive.SetActive(false);
			borderdeactive.SetActive(false);
			// OpenRemainingTime was measured at GetTime, so whole seconds since then are
			// subtracted: 300 at GetTime 100, with Time.time at 130.6, leaves 300 - 30 = 270.
			var openRemainingSecond = _summonDungeonInfo.OpenRemainingTime - (int)(Time.time - _summonDungeonInfo.GetTime);
			if (0 < openRemainingSecond)
			{
				borderdeactive.SetActive(true);
				string timeString = CalcTimeString.GetTimeStringForQuestList(openRemainingSecond);
				// A "日" or "秒" unit is removed from the string and shown in the separate Day font;
				// any other string is shown whole with Day hidden.
				if(timeString.Contains("日")) {
					timeString = timeString.Replace("日","");
					Day.SetActive(true);
					Day.GetComponent<exSpriteFont>().text = "日";
				} else if(timeString.Contains("秒")) {
					timeString = timeString.Replace("秒","");
					Day.SetActive(true);
					Day.GetComponent<exSpriteFont>().text = "秒";
				} else {
					Day.SetActive(false);
				}
				DayText.text = timeString;
				Name.text = "まだ謎につつまれている";
				// Colours are given as 0-255 values divided by 255; before opening the name uses a
				// pale top and a brown bottom.
				Name.topColor = new Color((float)248 / 255, (float)248 / 255, (float)248 / 255,1);
				Name.botColor = new Color((float)184 / 255, (float)160 / 255, (float)91 / 255 ,1);
				battle.text = "？";
				life.text = "？";

				if(!bCloseIconLoaded) {
					string MonsterIcon_path = "Images/AdventMonsterIcons/AdventMonsterIcon_0000";					
					Texture MonsterIcon_texture = AssetManager.LoadTexture( MonsterIcon_path, 1, 1, TextureFormat.RGBA4444, false, false); //AssetData のClose Icon を読み込む
					if(MonsterIcon_texture != null){
						MonsterIcon.renderer.material.mainTexture = MonsterIcon_texture; //読みこんだAsset をScene 上のアイコンと置き換える
						bCloseIconLoaded = true;
					}
				}
                //MonsterIconおしても出撃できないようにUIEdtitorからColliderはずせるなら楽だけどむりっぽい
                activeCollider = false;
			}
			else
			{
				// The dungeon is open: the closing countdown is computed the same way from
				// CloseRemainingTime and GetTime.
				borderactive.SetActive(true);
                int closeRemainingSecond = _summonDungeonInfo.CloseRemainingTime - (int)(Time.time - _summonDungeonInfo.GetTime);
                if(closeRemainingSecond <= 0)
                {
                    // At close the panel rebuilds its list and the row destroys itself; break ends
                    // the coroutine so no later tick touches it.
                    panel.ListChange();
                    Destroy(this.gameObject);
                    break;
                }
				string timeString = CalcTimeString.GetTimeStringForQuestList(closeRemainingSecond);
				if(timeString.Contains("日")) {
					timeString = timeString.Replace("日","");
					Day.SetActive(true);
					Day.GetComponent<exSpriteFont>().text = "日";
				} else if(timeString.Contains("秒")) {
					timeString = timeString.Replace("秒","");
					Day.SetActive(true);
					Day.GetComponent<exSpriteFont>().text = "秒";
				} else {
					Day.SetActive(false);
				}
				TimeText.text = timeString;
				Name.text = _dungeonData.DungeonName;
				Name.topColor = new Color((float)255 / 255, (float)251 / 255, (float)98 / 255,1);
				Name.botColor = new Color((float)252 / 255, (float)162 / 255, (float)2 / 255 ,1);
				battle.text = _dungeonData.BattleNum.ToString();
				life.text = _dungeonData.Stamina.ToString();

				if(!bOpenIconLoaded) {
					// The id is padded to four digits, so id 37 loads "AdventMonsterIcon_0037".
					string MonsterIcon_path = string.Format("Images/AdventMonsterIcons/AdventMonsterIcon_{0:0000}", _summonDungeonInfo.SummonMonsterId);					
					Texture MonsterIcon_texture = AssetManager.LoadTexture( MonsterIcon_path, 1, 1, TextureFormat.RGBA4444, false, false); //AssetData のOpen Icon を読み込む
					if(MonsterIcon_texture != null){
						MonsterIcon.renderer.material.mainTexture = MonsterIcon_texture; //読みこんだAsset をScene 上のアイコンと置き換える
						bOpenIconLoaded = true;
					}
				}

				if(!bClassTextLoaded) {
					string class_name = GetRaidClassName(_dungeonData.Level);
					// An unknown level label gives an empty sprite name, and the class badge is
					// then hidden.
					if(class_name != string.Empty) {
						exSprite class_t = ClassText.GetComponent<exSprite>();
						Ex2DUtil.ChangeSpriteExSprite(class_t,class_name);
					} else {
						ClassText.SetActive(false);
					}
					bClassTextLoaded = true;
				}
                // Turned back on at every open tick, undoing the lock set while the dungeon was
                // still closed.
                activeCollider = true;
			}
			// Remaining times are recomputed from Time.time on each tick, so a late tick shows the
			// right value instead of drifting.
			yield return new WaitForSeconds(1);
		} while (true);
	}
	
    /// <summary>
    /// val runs from 0 to 1: x moves from MarginX - 30 to MarginX (with MarginX -25 and val 0.5:
    /// -15 - 25 = -40), and alpha rises to val.
    /// </summary>
    public void UpdateShow(float val)
    {
		Vector3 pos = this.gameObject.transform.position;
        pos.x = -30.0f * (1.0f - val) + MarginX;
		this.gameObject.transform.position = pos;
        exSpriteBorder[] borders = this.transform.GetComponentsInChildren<exSpriteBorder>();
        foreach (exSpriteBorder border in borders)
        {
            // Borders and sprites are set to white with the new alpha, which replaces any tint
            // they had; fonts keep their own RGB.
            border.color = new Color(1f, 1f, 1f, val);
        }
        exSprite[] sprites = this.transform.GetComponentsInChildren<exSprite>();
        foreach (exSprite images in sprites)
        {
            images.color = new Color(1f, 1f, 1f, val);
        }
        exSpriteFont[] fonts = this.transform.GetComponentsInChildren<exSpriteFont>();
        foreach (exSpriteFont text in fonts)
        {
			// Inactive or disabled fonts keep their alpha.
			if(text.gameObject.activeSelf && text.enabled){
				Color areaColor = new Color(text.topColor.r, text.topColor.g, text.topColor.b, val);
				text.topColor = areaColor;
				areaColor = new Color(text.botColor.r, text.botColor.g, text.botColor.b, val);
				text.botColor = areaColor;
			}
        }
    }

    /// <summary>
    /// Reverse animation: x moves from MarginX + 10 at val 0 to MarginX - 20 at val 1 (-15 to -45
    /// with the default MarginX), and alpha falls to 1 - val.
    /// </summary>
    public void UpdateHide(float val)
    {
		Vector3 pos = this.gameObject.transform.position;
        pos.x = (-30.0f * val) + (MarginX+10.0f);
		this.gameObject.transform.position = pos;

        exSpriteBorder[] borders = this.transform.GetComponentsInChildren<exSpriteBorder>();
        foreach (exSpriteBorder border in borders)
        {
            border.color = new Color(1f, 1f, 1f, 1.0f-val);
        }
        exSprite[] sprites = this.transform.GetComponentsInChildren<exSprite>();
        foreach (exSprite images in sprites)
        {
            images.color = new Color(1f, 1f, 1f, 1.0f-val);
        }
		exSpriteFont[] fonts = this.transform.GetComponentsInChildren<exSpriteFont>();
        foreach (exSpriteFont text in fonts)
        {
			if(text.gameObject.activeSelf && text.enabled){
				Color areaColor = new Color(text.topColor.r, text.topColor.g, text.topColor.b, 1.0f-val);
				text.topColor = areaColor;
				areaColor = new Color(text.botColor.r, text.botColor.g, text.botColor.b, 1.0f-val);
				text.botColor = areaColor;
			}
        }
    }

    /// <summary>
    /// Maps the seven known level labels to class badge sprite names; any other label returns an
    /// empty string.
    /// </summary>
    private string GetRaidClassName(string name)
    {
        string class_name = "";
        if(name == "初級") {
            class_name = "Stage03_class_junior";
        } else if(name == "中級") {
            class_name = "Stage03_class_middle";
        } else if(name == "上級") {
            class_name = "Stage03_class_senior";
        } else if(name == "超上級") {
            class_name = "Stage03_class_supersenior";
        } else if(name == "究極級") {
            class_name = "Stage03_class_ultimet";
        } else if(name == "超究極級") {
            class_name = "Stage03_class_superultimet";
        } else if(name == "神級") {
            class_name = "Stage03_class_god";
        } else {
            class_name = "";
        }
        return class_name;
    }

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
        // While the dungeon is still closed the collider is off, so touches stop here.
        if (!activeCollider)
        {
            return;
        }
        nowPostion = pos;
        beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (!activeCollider)
        {
            return;
        }
        nowPostion = pos;
        // Selection happens only when flag is true and no screen transition is running; the
        // countdown is stopped first so it can no longer change or destroy the row after
        // selection.
        if (flag)
        {
            if (!GUIScreenStageCommon.isInTransition)
            {
                // StopCoroutine by name stops only coroutines that were started by name.
                // UpdateTime is started by name, so this call stops every running copy.
                StopCoroutine("UpdateTime");
                GUIScreenStageCommon.ListPartsSelected(_dungeonData, _summonDungeonInfo, null);
            }
        }
         base.OnTouchEnded(touch, pos, flag);
    }



    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
