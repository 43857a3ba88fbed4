/*
 * Runs the bottom bar of the favorites list. Awake records the start position, finds three number
 * labels anywhere below this object and wires the sort button's touch to open a pull-down. The
 * chosen index is stored both in the static sortItemNum and in MonsterManager.sortBehaviour, and
 * Update copies the manager's value back into the label whenever the two differ. Each frame Update
 * also writes the favorite count out of 100, the summed price of selected monsters, and the summed
 * cost of all monsters against MonsterManager.MonsterCostMax.
 */
using UnityEngine;

/// <summary>
/// モンスターの一覧TOP 下段にくるトップの部分のクラスが入っています
/// </summary>
public class GUIUserFaveTop : Singleton<GUIMonsterTop>
{
	[SerializeField]
	protected GameObject sortOrderSelectPullDown_ = null;
	public GameObject sortOrderSelectPullDown
	{
		get { return sortOrderSelectPullDown_; }
		set{ sortOrderSelectPullDown_ = value; }
	}
	
	/// <summary>
	/// Static, so the chosen index carries across instances; it indexes sortPullDownItems, so it
	/// has to stay between 0 and 8.
	/// </summary>
	static int sortItemNum = 0;                  //ソートの選択番号
    static string[] sortPullDownItems = new string[] { "属性", "レベル", "入手順", "攻撃力", "魔法力", "HP", "レアリティ", "コスト", "種族" };

	
	private exSprite sortSelectBase;             //ソートの選択ボタンのスプライト
	
	private GameObject sortBehaviourButton;       //ソートの動作ボタンゲームオブジェクト
	private GameStringsFont sortBehaviourTextFont;   //ソートの動作ボタンのテキスト
	
	
	
	//モンスター情報掲示板関連
	private GameStringsFont OWN_NUM;             //所有するモンスターの数
	private GameStringsFont SELL_NUM;            //売却金額
	private GameStringsFont COST_NUM;            //コスト
	
	
	private Vector3 originalPos;
	
	/// <summary>
	/// SearchString 文字を見つける
	/// </summary>
	/// <param name="tran">Tran.</param>
	void SearchString(Transform tran)
	{
		// Children are visited before the node itself, which covers the whole subtree; if several
		// nodes share a name, the last one visited in this walk wins.
		foreach(Transform tr in tran)
		{   
			SearchString(tr);
		}
        if (tran.name == "OWN_NUM")
        {
			OWN_NUM = tran.GetComponent< GameStringsFont >();
		}
        else if (tran.name == "SELL_NUM")
        {
			SELL_NUM = tran.GetComponent< GameStringsFont>();
		}
        else if (tran.name == "COST_NUM")
        {
			COST_NUM = tran.GetComponent< GameStringsFont>();
		}
	}
	
	void Awake()
	{   
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		SearchString(this.transform);
		
        foreach(Transform tr in transform)
        {   // 子のトランスフォーム群
            
            if(tr.name == "SortBehaviourButton")
            {   // ソートの動作ボタン
                
                // ゲームオブジェクトを格納
                sortBehaviourButton = tr.gameObject;
                
				// タッチクラスに設定
                if(sortBehaviourButton != null)
                {   // nullじゃない場合
					
					GUICollider collider = sortBehaviourButton.GetComponent<GUICollider>();
					if(collider != null)
					{   // nullではない場合
						
						// tmTmp keeps the button's transform for the lambda, which hands it to
						// OpenSortPullDown to place the list.
						Transform tmTmp = tr;
                        collider.onTouchBegan += (touch, pos) => { OpenSortPullDown(tmTmp); };
					}
					
				}
				
				
				
				foreach(Transform tr2 in tr)
				{   // 子のトランスフォーム群２
					

					
                    if (tr2.name == "SORT_BEHAVIOR_BTN_TEXT")
                    {   // ソートの動作ボタンのテキスト
						
						
						// ソートの動作ボタンのテキストを格納する
						sortBehaviourTextFont = tr2.GetComponent< GameStringsFont>();
						
					}
					
					
					
				}
				
			}
			
		}
		
		
	}
	
	/// <summary>
	/// スクリーンの初期化
	/// </summary>
	void Start()
	{
        // The label starts from the static index; with 0 it shows the first entry of
        // sortPullDownItems.
        if (sortBehaviourTextFont != null)
        {   // nullじゃない場合

            // 名前で初期化
            sortBehaviourTextFont.text = sortPullDownItems[sortItemNum];
        }

    }

    /// <summary>
    /// ソートのプルダウンを開く
    /// </summary>    
    void OpenSortPullDown(Transform tr)
    {   // ソートのプルダウンを開く

        // テキストするスプライトコンポーネントを取得
        GUITextPullDown obj = sortBehaviourButton.GetComponent<GUITextPullDown>();

        if (obj != null)
        {   // nullじゃない場合

            // The pull-down opens at the button's world position with z reduced by 1000.
            Vector3 ve = new Vector3(tr.position.x, tr.position.y, tr.position.z - 1000);

            // The pull-down records the chosen index here and in MonsterManager.sortBehaviour,
            // which Update copies back whenever the two differ.
            obj.Show(new System.Action<int>(x => { sortItemNum = x; MonsterManager.sortBehaviour = x; }), ve, sortPullDownItems, 0, sortBehaviourTextFont);
        }
    }
        
	/// <summary>
    /// 更新
    /// </summary>
    void Update()
    {   // 更新
        
		// ソートの動作ボタンのテキストがnullではない、動作が違う場合
        if (sortBehaviourTextFont != null && MonsterManager.sortBehaviour != sortItemNum)
        {   // ソートの動作ボタンのテキストがnullではないの場合
			
			// ソート順を入れ込む
			sortItemNum = MonsterManager.sortBehaviour;
			
			// テキストを変更する
			sortBehaviourTextFont.text = sortPullDownItems[sortItemNum];
			
		}
        if (OWN_NUM != null)
		{
			ProfileData profile = masterDataManager.Instance.profileData;
			// Shown as a count over a fixed 100, so 12 favorites reads 12/100.
			OWN_NUM.text = profile.favoriteUserListItems.Length +"/" + 100;
		}
        
        if(SELL_NUM != null)
        {

            // 金額
            int zeni = 0;

            // 全てのモンスターデータからget            
			foreach(MonsterData obj in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All,false))
			{
                // Only monsters whose selection count is above zero add their price, which is
                // looked up at their own level.
                if(obj.numberSelect > 0)
                {   // 選択数は1以上の場合
                    
                    // 現在のお金
                    zeni += MonsterManager.GetMonsterPrice( obj.monsterId, obj.level );                    
				}
				
            }
            
			SELL_NUM.text = zeni.ToString();
            
		}
		
		//コストテキストデータの更新
        if(COST_NUM != null)
        {   // コストがnullではない場合
            
            int cost = 0;
            
            // 一覧には表示されているモンスターのコストを足す
            foreach(MonsterData obj in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All,false))
            {
                // Unlike the price loop, every monster in the list adds its master cost, with no
                // selection filter.
                cost += MonsterManager.GetMonsterParamByMID( obj.monsterId ).cost;
            }
            
            COST_NUM.text = cost + "/" + MonsterManager.MonsterCostMax;
            
        }
        
    }   // 更新終り    
}
