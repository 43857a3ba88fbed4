/*
 * Shows one monster's details and a scrollable list of monsters, both taken from a static
 * CheckEvolutionMaterialListItem. SetMonsterList must store that item before the dialog's Awake
 * runs, because Awake looks up the monster's parameters through it. InitChild records child
 * objects by exact name. Show then runs SetCommonUI to fill whichever of them exist before the
 * base show. OnDestroy clears the static item, and ClosePanel hides the list panel before the base
 * close runs.
 */
using UnityEngine;


/// <summary>
/// 食材モンスター
/// </summary>
public class CMDEvolveAvailable : CommonDialog
{
	/// <summary>
	/// Threshold on the list length: with 5 or fewer monsters the left and right arrows are hidden.
	/// </summary>
	const int ArrowDisp = 5;

	/// <summary>
	/// Static, so it can be set before the dialog instance exists. Awake and SetCommonUI read it,
	/// and OnDestroy clears it.
	/// </summary>
	private static CheckEvolutionMaterialListItem		evolutionMonsterListItem;	// モンスター選択ウインドウ
	/// <summary>
	/// An empty title leaves the existing title text unchanged.
	/// </summary>
	private static string								windowTitle;				// ウインドウのタイトル
	
	private GameObject					goTitle;				// ウインドウのタイトル用ゲームオブジェクト
	
	private GameObject					goPanelBase;			// 選択可能モンスター一覧用パネルのベース

	private GameObject					goSelectPanel;			// 選択可能モンスター一覧用 Panel
	
	private CMDEvolveAvailablePanel		csSelectPanel;			// スクロールで出てくるモンスターの表示パネル
	
	/// <summary>
	/// Passed to the list panel as its ListWindowViewRect.
	/// </summary>
	[SerializeField]
	private Rect						rectPanel;				// 一覧表示Window(Panel)の大きさ調整用矩形
	
	private GameObject					goListParts;			// モンスター一覧用パネルに設置する要素
	
	private GameObject					goArrowL;
	private GameObject					goArrowR;
	

	
	
	private MonsterParameter	monsterParam;				// モンスターのパラメータ情報
	
	private GameObject			goMonsterImage;				// モンスターの画像
	
	private GameObject			goMonsterRareStar;
	private GameObject			goMonsterRareIcon;
	private GameObject			goMonsterName;
	private GameObject			goMonsterInfoFont;
	private GameObject			goMonsterMagicSquare;
	private GameObject			goMonsterAttribute;
	
	private GameObject			goMonsterNone;
	
	
	
	
	/// <summary>
	/// Call this before the dialog is created. Awake dereferences the stored item immediately.
	/// </summary>
	public static void SetMonsterList(CheckEvolutionMaterialListItem eli, string title = "")
	{
		evolutionMonsterListItem = eli;		// リスト更新処理
		
		windowTitle = title;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		monsterParam = MonsterManager.GetMonsterParamByMID(evolutionMonsterListItem.MonsterMasterId);
	}
	
	public void OnDestroy()
	{
		base.OnDestroy();
		
		// Cleared so a later dialog does not pick up a stale item.
		evolutionMonsterListItem = null;
	}
	
	protected override void InitChild(Transform tm)
	{
		base.InitChild(tm);
		
		if("MonsterImage" == tm.name)
		{
			goMonsterImage = tm.gameObject;
			return ;
		}
		
		
		if("PanelBase" == tm.name) {
			goPanelBase = tm.gameObject;
			return ;
		}
		
		if("MonsterRareStar" == tm.name) {
			goMonsterRareStar = tm.gameObject;
			return ;
		}
		
		if("MonsterRareIcon" == tm.name) {
			goMonsterRareIcon = tm.gameObject;
			return ;
		}
		
		if("MonsterName" == tm.name) {
			goMonsterName = tm.gameObject;
			return ;
		}

		if("MonsterInfoFont" == tm.name) {
			goMonsterInfoFont = tm.gameObject;
			return ;
		}

		if("MonsterMagicSquare" == tm.name) {
			goMonsterMagicSquare = tm.gameObject;
			return ;
		}
		
		if("MonsterAttribute" == tm.name) {
			goMonsterAttribute = tm.gameObject;
			return ;
		}
		
		if("MonsterNone" == tm.name) {
			goMonsterNone = tm.gameObject;
			return ;
		}
		
		if("ArrowL" == tm.name) {
			goArrowL = tm.gameObject;
			return ;
		}
		
		if("ArrowR" == tm.name) {
			goArrowR = tm.gameObject;
			return ;
		}
		
		if("Title" == tm.name) {
			goTitle = tm.gameObject;
			return ;
		}
	}
	
	public override void Show (System.Action<int> f, float sizeX, float sizeY, float aT)
	{
				
		// The UI is filled before the base Show runs.
		SetCommonUI();
		
		base.Show (f, sizeX, sizeY, aT);
	}
	
	private void SetCommonUI()
	{
		// Only a non-empty title replaces the text.
		if(null != goTitle && 0 < windowTitle.Length)
		{
			goTitle.GetComponent<GameStringsFont>().text = windowTitle;
		}
		
		// モンスター一覧が 5 以下の場合には左右矢印を使用しない
		if(ArrowDisp >= evolutionMonsterListItem.MonsterList.Monsters.Length
		) {
			if(null != goArrowL && null != goArrowR) {
				goArrowL.SetActive(false);
				goArrowR.SetActive(false);
			}
		}
		
		// モンスターがいる場合には「なし」を非表示にする
		if(null != goMonsterNone && 0 != evolutionMonsterListItem.MonsterList.Monsters.Length
		) {
			goMonsterNone.SetActive(false);
		}
		
		
		// スクロール可能リスト作成
		if(null != goPanelBase && 0 != evolutionMonsterListItem.MonsterList.Monsters.Length)
		{
			// The list panel is created under goPanelBase only when there is at least one monster.
			goSelectPanel = GUIManager.LoadCommonGUI("Stage/EvolveAvailable/ExplainSelectListPanel", goPanelBase);

			csSelectPanel = goSelectPanel.GetComponent<CMDEvolveAvailablePanel>();

			// スクロールリスト描画
			goListParts = GUIManager.LoadCommonGUI("Stage/EvolveAvailable/Parts", gameObject );
			csSelectPanel.selectParts = goListParts;
			
			csSelectPanel.ListWindowViewRect = rectPanel;
			csSelectPanel.initLocation = true;

			csSelectPanel.AllBuild( evolutionMonsterListItem.MonsterList.Monsters );		// リスト作成
		}

		// The loaded parts object itself is hidden once the list is built.
		if(null != goListParts) { goListParts.SetActive(false); }	// prefabを非表示に
		
		if(null != goMonsterImage)
		{
			//モンスター画像差替
			MonsterManager.SetMonsterTexture(goMonsterImage.renderer.material, evolutionMonsterListItem.MonsterMasterId);
		}
		
		// レア度表示ここから

		if(null != goMonsterRareStar) {
			// Spacing between the copied stars is 45 units. For rarity 3, copies go at offsets 45
			// and 90 next to the original, making three stars.
			float rx = 45;	// ウィンドウ位置調整
			
			for(int i=1; i<monsterParam.rarity; i++) {
				GameObject	rareParts = Instantiate(goMonsterRareStar) as GameObject;
				
				rareParts.transform.parent	 = goMonsterRareStar.transform.parent;
				rareParts.transform.localPosition = goMonsterRareStar.transform.localPosition + new Vector3((rx * i), 0.0f, 0.0f);
			}
		}
		
		if(null != goMonsterRareIcon) {
			string[] nam = {"Info01_rare_N","Info01_rare_NN","Info01_rare_R","Info01_rare_RR","Info01_rare_SR","Info01_rare_SSR", "Info01_rare_LR"};
			// Rarity 1 to 7 maps to indexes 0 to 6. For example, rarity 3 selects "Info01_rare_R".
			string _S = nam[monsterParam.rarity - 1];
			
			Ex2DUtil.ChangeSpriteExSprite(goMonsterRareIcon.GetComponent<exSprite>(), _S);
		}
		
		// レアリティ表示ここまで
		
		// 名前表示ここから
		
		if(null != goMonsterName) {
			goMonsterName.GetComponent<GameStringsFont>().text = monsterParam.name;
		}
		// 名前表示ここまで
		
		// モンスター説明表示ここから
		if(null != goMonsterInfoFont) {
			// The description is passed through AdjustKeywardColorForTextMesh with the color code
			// FFFF00 before display.
			goMonsterInfoFont.GetComponent<GameStringsFont>().text = Misc.AdjustKeywardColorForTextMesh(evolutionMonsterListItem.Description, "FFFF00");
		}
		// モンスター説明表示ここまで
		
		// 属性表示ここから
		
		if(null != goMonsterMagicSquare) {
			string _S = string.Empty;
			
			// Attributes 1 to 5 have a texture name. Any other value leaves the name empty, and
			// the sprite is disabled below.
			switch (monsterParam.attr) {
			case 1:
				_S = "Info01_atl_fire";
				break;
			case 2:
				_S = "Info01_atl_water";
				break;
			case 3:
				_S = "Info01_atl_wind";
				break;
			case 4:
				_S = "Info01_atl_light";
				break;
			case 5:
				_S = "Info01_atl_darkness";
				break;
			}
			
			if(0 == _S.Length){
				goMonsterMagicSquare.GetComponent<exSprite>().enabled = false;				
			}
			else
			{
				// The texture is loaded from Resources. If it is missing, the material keeps its
				// current texture.
				_S = "LocalRes/Images/IconAttr/" + _S;
				
				Texture _MAINTEX = (Texture)Resources.Load(_S, typeof(Texture));
				
				if(null != _MAINTEX)
				{
					Material _MAT = goMonsterMagicSquare.renderer.material;
					if(null != _MAT)
					{
						_MAT.mainTexture = _MAINTEX;
					}
				}			
			}
		}

		// 属性四角表示ここまで

		// 属性シンボル表示ここから

		if(null != goMonsterAttribute) {
			string _S = string.Empty;
			
			// Unlike the texture above, attribute 6 also has a symbol here, so only values outside
			// 1 to 6 disable the symbol.
			switch (monsterParam.attr) {
			case 1:
				_S = "CommonUI01_att_tag_fire";
				break;
			case 2:
				_S = "CommonUI01_att_tag_water";
				break;
			case 3:
				_S = "CommonUI01_att_tag_thunder";
				break;
			case 4:
				_S = "CommonUI01_att_tag_light";
				break;
			case 5:
				_S = "CommonUI01_att_tag_darkness";
				break;
			case 6:
				_S = "CommonUI01_att_tag_neutral";
				break;
			}
			
			if(0 == _S.Length){
				goMonsterAttribute.GetComponent<exSprite>().enabled = false;
			}
			else
			{
				// 画像を切り替えます
				Ex2DUtil.ChangeSpriteExSprite(goMonsterAttribute.GetComponent<exSprite>(), _S);
			}
		}

		// 属性表示ここまで
		
	}
	
	private void ArrowL() {
	}
	
	private void ArrowR() {
	}
	
	protected override void Update()
	{
		base.Update();
		

	}
	
	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public override void ClosePanel(bool animation = true)
	{
		//スクロールリストを非表示にしておく。
		if(goSelectPanel != null)
		{		
			// The scroll list is hidden first, before the base close runs.
			goSelectPanel.SetActive(false);
		}
		
		base.ClosePanel(animation);
	}	
}
