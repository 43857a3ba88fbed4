/*
 * Monster detail dialog with horizontally sliding pages. The static monsterData must be set before
 * Show. Show loads the monster picture, builds an icon, sets the experience gauge, fills text
 * found through fontDic, snaps to the current page and lays out evolution icons.
 * Right/LeftMovePanel start a slide toward goalXPos. Update steps panelXPos toward it each frame
 * and places every page panelXSize apart from panelXPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterInfoDialog : CommonDialog
{
	//----------------
	//Prefab参照
	//----------------
	public List<GameObject> multilistViewObject;
	//----------------
	//----------------
	public static int indexPanel = 0;
	public static int indexPanelMax = 0;
	
	/// <summary>
	/// Target page of a slide in progress; it is copied into indexPanel only when the slide reaches
	/// goalXPos.
	/// </summary>
	private int indexPanelNext = 0;
	private bool isMoved = false;
	
	private float panelXPos = 0;
	private float goalXPos = 0;

	public static MonsterData monsterData = null;

	//--------------
	//inspector表示用
	//--------------
	[SerializeField] private Vector3 startInfoPos;
	//--------------
	//--------------

	private readonly float panelXMoveSpeed = 20;
	/// <summary>
	/// Page p sits at x = panelXPos + p * panelXSize, so page p is centred when panelXPos is -p *
	/// panelXSize.
	/// </summary>
	private float panelXSize = 700f;

	/// <summary>
	/// Keys are names of leaf objects under InfoPageBase; setInfo fills in their text components.
	/// </summary>
	private Dictionary<string, GameStringsFont> fontDic;
	private int page;

	private exSprite exspMonster;

	private GameObject monsterIconBase = null;
	/// <summary>
	/// Kept across Show calls so the previously created icon can be destroyed before the next one
	/// is made.
	/// </summary>
	private MonsterData monsterIconMd = new MonsterData();

	private List<GameObject> evolveMonsterGo = null;
	private GameObject evolveBase = null;
	private List<int> evolveMonsterIdList = null;

	/// <summary>
	/// Horizontal spacing between evolution icons; the clone at index 2 sits 162 to the right of
	/// the template.
	/// </summary>
	private float bufferW = 81;

	private GameStringsFont nameText;
	private GameStringsFont noText;
	private GameStringsFont lskillNameText;
	private GameStringsFont lskillInfoText;
	private GameStringsFont dialogTextFont;

	private GUIGauge expGuage = null;

	void OnDestroy ()
	{
		base.OnDestroy();
		
		monsterData = null;
	}
	
	protected override void Update ()
	{
		base.Update();

		// A slide from 0 to -700 at 20 per frame reaches -700 on the 35th frame. On the next frame
		// the step overshoots and is clamped, which ends the slide and commits the page.
		if( isMoved && multilistViewObject != null )
		{
			if( panelXPos >= goalXPos ) {
				panelXPos -= panelXMoveSpeed;
				if( panelXPos < goalXPos ) {
					panelXPos = goalXPos;
					indexPanel = indexPanelNext;
					isMoved = false;
				}
			} else if( panelXPos <= goalXPos ) {
				panelXPos += panelXMoveSpeed;
				if( panelXPos > goalXPos ) {
					panelXPos = goalXPos;
					indexPanel = indexPanelNext;
					isMoved = false;
				}
			}
		}
		
		// Layout runs every frame, moving or not, so an offset set by ScrollPosition shows at
		// once.
		float posX = panelXPos;
		foreach( GameObject go in multilistViewObject ) {
			Vector3 v = go.transform.localPosition;
			v.x = posX;
			go.transform.localPosition = v;
			posX += panelXSize;
		}
	}

	/// <summary>
	/// Ignored while a slide runs, and a no-op on the last page; from page 0 the goal becomes -700.
	/// </summary>
	public void RightMovePanel()
	{
		if( isMoved ) return;

		indexPanelNext = indexPanel + 1;
		if( indexPanelNext >= multilistViewObject.Count )
		{
			indexPanelNext = indexPanel;
			return;
		}

		goalXPos = -((float)indexPanelNext) * panelXSize;
		isMoved = true;
	}
	
	public void LeftMovePanel()
	{
		if( isMoved ) return;
		
		indexPanelNext = indexPanel - 1;
		if( indexPanelNext < 0 )
		{
			indexPanelNext = indexPanel;
			return;
		}
		
		goalXPos = -((float)indexPanelNext) * panelXSize;
		isMoved = true;
	}

	/// <summary>
	/// xp offsets the strip from the current page's resting position; on page 1, xp 50 puts it at
	/// -650. indexPanel is unchanged.
	/// </summary>
	public void ScrollPosition( float xp )
	{
		panelXPos = -(float)indexPanel * panelXSize + xp;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// Built on the first call so every later call fills the same dictionary.
		if(fontDic == null)
		{
			fontDic = new Dictionary<string, GameStringsFont>();
			fontDic.Add("Lv2", null);
			fontDic.Add("Cost2", null);
			fontDic.Add("Mp2", null);
			fontDic.Add("Name", null);
			fontDic.Add("No", null);
			fontDic.Add("Hp2", null);
			fontDic.Add("Atk2", null);
			fontDic.Add("Recovery2", null);
			fontDic.Add("ExpNum", null);
			fontDic.Add("DialogFont", null);
		}

		if(tran.name == "MonsterImg")
		{
			exspMonster = tran.GetComponent<exSprite>();
		}
		else if(tran.name == "InfoPageBase")
		{
			setInfo(fontDic, tran);
		}
		else if(tran.name == "InfoPage1")
		{
		}
		else if(tran.name == "InfoPage2")
		{
		}
		else if(tran.name == "evolve1")
		{
			evolveBase = tran.gameObject;
		}
		else if(tran.name == "Monster")
		{
			monsterIconBase = tran.gameObject;
		}
		else if(tran.name == "ExpBar")
		{
			expGuage = tran.GetComponent<GUIGauge>();
		}
	}

	/// <summary>
	/// Recurses down to leaves only: a leaf whose name matches a key still holding null gets its
	/// GameStringsFont. An object with children is never matched, even if its name is a key.
	/// </summary>
	public void setInfo(Dictionary<string, GameStringsFont> dic, Transform tf)
	{
		if(tf.childCount == 0)
		{
			foreach(string key in dic.Keys)
			{
				if(dic[key] == null && tf.name == key)
				{
					dic[key] = tf.GetComponent<GameStringsFont>();
					break;
				}
			}
			return;
		}

		for(int i = 0; i < tf.childCount; i++)
		{
			setInfo(dic, tf.GetChild(i));
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		// The given animation time is replaced by 0.
		base.Show(f, sizeX, sizeY, 0f);

		if(null != exspMonster){ ChangeMonsterTexture(monsterData.monsterId); }

		if(null != monsterIconBase)
		{
			Debug.Log("monsterData.monsterId:" + monsterData.monsterId);
			if(null != monsterIconMd.MonsterPrefab){ Destroy(monsterIconMd.MonsterPrefab); }
			monsterIconMd.monsterId = monsterData.monsterId;
			monsterIconMd = MonsterManager.CreateMonsterIcon(monsterIconMd, monsterIconBase.transform, true, true, true);
		}

		if(null != expGuage)
		{
			// The gauge runs from the experience needed for the current level, against the
			// monster's current experience.
			expGuage.Max = MonsterManager.GetLvExp(monsterData.monsterId, monsterData.level);
			expGuage.Num = monsterData.exp;
		}

		indexPanelMax = multilistViewObject.Count;
		for(int i = 0; i < multilistViewObject.Count; i++)
		{
			multilistViewObject[i].GetComponent<GUIMonsterInfoPanel>().index = i;
		}
		showInfo(fontDic);
		// page keeps its value from earlier nextPage or backPage calls; SetInfoPage snaps to it
		// without sliding.
		SetInfoPage(page);

		if(null != evolveBase)
		{
			// Icons from the previous Show are destroyed before the chain is rebuilt.
			if(evolveMonsterGo != null)
			{
				foreach(GameObject go in evolveMonsterGo)
				{
					Destroy(go);
				}
				evolveMonsterGo.Clear();
				evolveMonsterGo = null;
			}

			evolveMonsterGo = new List<GameObject>();
			List<int> finalEv = MonsterManager.GetFinalEvolveMaterials_MID(monsterData.monsterId);
			// The chain is drawn only when GetFinalEvolveMaterials_MID returns null; otherwise
			// only the template is hidden.
			if(finalEv == null)
			{
				evolveMonsterIdList = MonsterManager.GetEvolveTree_MIDS(monsterData.monsterId);
				// One clone of the template per id, shifted bufferW per step. The loop stops after
				// the first id whose type is final evolution, so ids after it get no clone.
				for(int i = 0; i < evolveMonsterIdList.Count; i++)
				{
					MonsterParameter mp = MonsterManager.GetMonsterParamByMID(evolveMonsterIdList[i]);

					evolveMonsterGo.Add(Instantiate(evolveBase) as GameObject);
					evolveMonsterGo[i].SetActive(true);
					evolveMonsterGo[i].transform.parent = evolveBase.transform.parent;
					evolveMonsterGo[i].transform.localPosition = evolveBase.transform.localPosition;
					evolveMonsterGo[i].transform.localPosition = new Vector3(evolveMonsterGo[i].transform.localPosition.x + bufferW * i, evolveMonsterGo[i].transform.localPosition.y, evolveMonsterGo[i].transform.localPosition.z);
					if(mp.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION)
					{
						break;
					}
				}
				// The first clone's own child objects are hidden before the icons are added.
				for(int i = 0; i < evolveMonsterGo[0].transform.childCount; i++)
				{
					evolveMonsterGo[0].transform.GetChild(i).gameObject.SetActive(false);
				}
				for(int i = 0; i < evolveMonsterGo.Count; i++ )
				{
					// Clone i gets the icon for evolveMonsterIdList[i], matching the order they
					// were created in.
					MonsterManager.CreateMonsterIcon(new MonsterData(){monsterId = evolveMonsterIdList[i]}, evolveMonsterGo[i].transform, true, true, true);
				}
			}
			evolveBase.SetActive(false);
		}
	}

	private void showInfo(Dictionary<string, GameStringsFont> dic)
	{
		MonsterParameter mpEx = MonsterManager.GetMonsterParamByMID(monsterData.monsterId);
		if(null != dic["Lv2"]){dic["Lv2"].text = monsterData.level +"/"+ 99;}
		if(null != dic["Mp2"]){dic["Mp2"].text = MonsterManager.GetMPBy(monsterData.monsterId, monsterData.level).ToString();}
		if(null != dic["Cost2"]){dic["Cost2"].text = mpEx.cost.ToString();}
		if(null != dic["Name"]){dic["Name"].text = mpEx.name;}
		if(null != dic["No"]){dic["No"].text = "No." + monsterData.monsterId;}
		if(null != dic["Hp2"]){dic["Hp2"].text = monsterData.hp.ToString();}
		if(null != dic["Atk2"]){dic["Atk2"].text = monsterData.attack.ToString();}
		if(null != dic["Recovery2"]){dic["Recovery2"].text = monsterData.mp.ToString();}
		// Shows the experience left to the next level; for example, 300 needed with 120 held shows
		// 180.
		if(null != dic["ExpNum"]){dic["ExpNum"].text = (MonsterManager.GetLvExp(monsterData.monsterId, monsterData.level) - monsterData.exp).ToString();}
	}

	private void NonAction(GUICollider col){}

	public void ChangeMonsterTexture(int monsterId)
	{
		// The id is zero-padded to four digits, so 7 loads MonsterInfo_0007; if nothing loads, the
		// picture is left as it was.
		string resID = string.Format("Images/MonsterInfoImages/MonsterInfo_{0:0000}", monsterId);
		Texture texture = (Texture2D)Resources.Load(resID, typeof(Texture));
		if(null == texture)
		{
			Debug.Log("nullTexture:"+monsterId);
			return;
		}
		exspMonster.gameObject.renderer.material.mainTexture = texture;
	}

	private void nextPage(GUICollider col)
	{
		// On the last page this keeps page unchanged but still snaps the strip back to it.
		if(page < multilistViewObject.Count - 1){ page++; }
		SetInfoPage(page);
	}

	private void backPage(GUICollider col)
	{
		if(page > 0){ page--; }
		SetInfoPage(page);
	}

	/// <summary>
	/// Snaps with no slide and cancels any slide in progress; p = 2 gives panelXPos -1400, with the
	/// pages at -1400, -700 and 0.
	/// </summary>
	private void SetInfoPage(int p)
	{
		float _xBuff = panelXSize;
		float _xP = (float)p * _xBuff * -1f;
		panelXPos = _xP;
		indexPanel = p;
		isMoved = false;
		for(int i = 0; i < multilistViewObject.Count; i++)
		{
			multilistViewObject[i].transform.localPosition = new Vector3(_xP + _xBuff * i, multilistViewObject[i].transform.localPosition.y, multilistViewObject[i].transform.localPosition.z);
		}
	}
}
