/*
 * Builds the trade top screen: one cloned entry per exchange in the multiplayer master data, each
 * showing the monster's name, icon, rarity and stars, plus its NEW and lock markers. Initialize
 * rebuilds the list from scratch, destroying the clones left from the previous build first.
 * Clicking an entry opens the details dialog with that entry's exchange id. Start runs a fade to
 * black, shows the base panel, then fades back in. GetItemNum looks up owned material counts so
 * that entries the player cannot afford get a grayscale icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMultiplayTradeTopDialog : UIDialog
{

	#region variable
    
    
    /// <summary>
    /// ベースオブジェクト
    /// </summary>
	[SerializeField]
	GameObject m_BaseObj;
    /// <summary>
    /// フェードオブジェクト
    /// </summary>
	[SerializeField]
	GameObject m_FadeObj;
    /// <summary>
    /// パーツオブジェクト
    /// </summary>
	[SerializeField]
	GameObject m_PartsObj;
    /// <summary>
    /// Gridオブジェクト
    /// </summary>
	[SerializeField]
	GameObject m_GridObj;

	/// <summary>
	/// Holds only the clones made by Initialize, never the m_PartsObj template, so the next rebuild
	/// can destroy exactly these.
	/// </summary>
	List<GameObject> m_PartsObjList = new List<GameObject>();

	[SerializeField]
	Shader m_ShaderGrayScale;	//GrayScale用シェーダー
	
	#endregion
	
	void Start ()
	{
		//入場演出
		StartCoroutine(StartFade ());
	}

	protected override void OnShown ()
	{
		base.OnShown ();
	}

    /// <summary>
    /// イベント：フォーカスが当たった(ダイアログが表示された)ら呼ばれる.
    /// </summary>
    /// <param name="_isFocusIn">フォーカスが当たった（手前にくる）場合は true が、外れた(奥に移動)場合にはfalse が引数で渡されます.</param>
    /// <returns>処理が完了したかどうか</returns>
    public override bool OnForcus(bool _isFocusIn)
    {
		// Called for both focus in and focus out, so the whole list is rebuilt on every focus
		// change.
		Initialize ();
        return base.OnForcus(_isFocusIn);
    }

	/// <summary>
	/// 初期化
	/// </summary>
	void Initialize()
	{
		//一覧の作成
		for (int i = 0; i < m_PartsObjList.Count; ++i) 
		{
			// Destroy is deferred to the end of the frame, so the clone is first moved out of the
			// grid; otherwise the Reposition call below would still lay it out.
			m_PartsObjList[i].transform.parent = this.transform;
			GameObject.Destroy(m_PartsObjList[i]);
		}
		m_PartsObjList.Clear ();

		// Each exchange info gets one clone; an empty array leaves the grid empty.
		MultiExchangeInfo[]	exchangeInfos = masterDataManager.Instance.worldQuestData.multiInfo.exchangeInfos;
		for(int i = 0; i < exchangeInfos.Length; ++i)
		{
			//アイテム情報取得
			AssetData item = exchangeInfos[i].GetToItem();
			//パーツのオブジェクト
			var base_obj = m_PartsObj;
			var partsObj = Instantiate(base_obj) as GameObject;

			// The AssetValue of the item received in the exchange is used as the monster id for
			// every lookup below.
			var mon_id = item.AssetValue;
			var monsterParameter = MonsterManager.GetMonsterParamByMID(mon_id);
			
			var isSecretItem = exchangeInfos[i].isSecret;
			
			partsObj.SetActive(true);

			//@GridObj
			partsObj.transform.parent = m_GridObj.transform;
			partsObj.transform.localScale = base_obj.transform.localScale;
			
			//モンスター名
			UILabel txtMonsterName = partsObj.transform.FindChild("Text").gameObject.GetComponent<UILabel> ();
			// Secret entries show a fixed placeholder name instead of the monster's name.
			if(isSecretItem == true)
			{
				txtMonsterName.text = "？？？？？？";
			}
			else
			{
				txtMonsterName.text = monsterParameter.name;
			}
			
			// Secret entries keep the template's gradient; the others get a top and bottom colour
			// taken from the monster's attribute.
			if(isSecretItem == false)
			{
				//文字の色を属性の色にする
				Color top_color = Color.white, bottom_color = Color.white;
				
				var monsterMasterData = masterDataManager.Instance.getMonsterMasterData(mon_id);
				// If the master data is missing or the attribute matches none of the five cases,
				// both gradient colours stay white.
				if( monsterMasterData != null ){
					if(monsterMasterData.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED) {
						// Each channel is written as a 0–255 value divided by 255 to fit Unity's
						// 0–1 colour range.
						top_color = new Color(255 / 255.0f, 171 / 255.0f, 0 / 255.0f);
						bottom_color = new Color(255 / 255.0f, 36 / 255.0f, 0 / 255.0f);
					} else if(monsterMasterData.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE) {
						top_color = new Color(0 / 255.0f, 244 / 255.0f, 241 / 255.0f);
						bottom_color = new Color(0 / 255.0f, 155 / 255.0f, 255 / 255.0f);
					} else if(monsterMasterData.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN) {
						top_color = new Color(0 / 255.0f, 253 / 255.0f, 50 / 255.0f);
						bottom_color = new Color(0 / 255.0f, 158 / 255.0f, 141 / 255.0f);
					} else if(monsterMasterData.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW) {
						top_color = new Color(255 / 255.0f, 253 / 255.0f, 98 / 255.0f);
						bottom_color = new Color(255 / 255.0f, 206 / 255.0f, 4 / 255.0f);
					} else if(monsterMasterData.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE) {
						top_color = new Color(241 / 255.0f, 50 / 255.0f, 254 / 255.0f);
						bottom_color = new Color(180 / 255.0f, 21 / 255.0f, 236 / 255.0f);
					}
				}
				
				txtMonsterName.gradientTop = top_color;
				txtMonsterName.gradientBottom = bottom_color;
			}
			
			//モンスター画像
			if(isSecretItem == false)
			{
                partsObj.transform.FindChild("MonsterIcon").gameObject.GetComponent<UITexture>().mainTexture = MonsterManager.SetMonsterIconTexture(null, mon_id);

				bool isHave = true;
				//交換素材が所持分足りているかチェック
				AssetData[] assetDatas = exchangeInfos [i].GetFromItems ();
				// Every required material must be owned in at least its AssetNum. For example,
				// needing 3 and owning 2 stops the loop and makes the icon grayscale.
				for(int j = 0; j < assetDatas.Length; ++j)
				{
					var itemNum = GetItemNum(assetDatas [j].AssetValue);
					if(itemNum < assetDatas [j].AssetNum)
					{
						isHave = false;
						break;
					}
				}
				if(isHave == false)
				{
					partsObj.transform.FindChild("MonsterIcon").gameObject.GetComponent<UITexture>().shader = m_ShaderGrayScale;
				}
			}

			//モンスター レアリティ
            UISprite rarity = partsObj.transform.FindChild("Rarity").gameObject.GetComponent<UISprite>();
            // The sprite name is a fixed prefix plus the rarity text.
            rarity.spriteName = "CommonIcon01_rarity_" + MonsterRarityText.GetText(monsterParameter.rarity);
            rarity.MakePixelPerfect();
            rarity.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);

            //星
            GameObject star_base_obj = partsObj.transform.FindChild("Star").gameObject;
            // Adds one star per rarity point, each shifted right by its sprite width times j. With
            // width 20 and rarity 3, the stars sit at +0, +20 and +40. The template star is hidden
            // afterwards.
            for (int j = 0; j < monsterParameter.rarity; ++j)
            {
                GameObject star_obj = Instantiate(star_base_obj) as GameObject;
                star_obj.transform.parent = star_base_obj.transform.parent;
                star_obj.transform.localPosition = star_base_obj.transform.localPosition;
                star_obj.transform.localScale = star_base_obj.transform.localScale;
                star_obj.transform.localPosition += new Vector3(star_obj.GetComponent<UISprite>().width * j, 0.0f, 0.0f);
            }
            star_base_obj.SetActive(false);
			
			//ボタン
			partsObj.GetComponent<UIButtonTween> ().CallbackOnClick.Add (new EventDelegate(this, "ButtonListParts", exchangeInfos[i].exchangeId));


			//NEWの判断
			bool isNew = false;
			// Linear scan of the new-id list; the entry counts as new on the first match.
			for(int j = 0; j < masterDataManager.Instance.worldQuestData.multiInfo.newExchangeIds.Length; ++j)
			{
				if(exchangeInfos[i].exchangeId == masterDataManager.Instance.worldQuestData.multiInfo.newExchangeIds[j])
				{
					isNew = true;
					break;
				}
			}

			//NEWの表示
			if(isNew == false)
			{
				// The template shows NEW and Lock by default, so each clone hides whichever marker
				// does not apply.
				partsObj.transform.FindChild("New").gameObject.SetActive(false);
			}
			//ロックの表示
			if(isSecretItem == false)
			{
				partsObj.transform.FindChild("Lock").gameObject.SetActive(false);
			}
			//ボタンを非活性
			if(isSecretItem == true)
			{
				// Turning off the collider makes secret entries unclickable, even though they are
				// still listed.
				partsObj.collider2D.enabled = false;
			}


			//リストに入れる
			m_PartsObjList.Add (partsObj);
		}
		//テンプレート用のオブジェクトは非表示
		m_PartsObj.SetActive (false);

		// Lays out all the new clones once the loop has finished adding them to the grid.
		m_GridObj.GetComponent<UIGrid> ().Reposition ();
	}

	/// <summary>
	/// 交換部品一覧
	/// </summary>
	void ButtonListParts(int ExchangeIndex)
	{
		Debug.Log ("ButtonListParts : " + ExchangeIndex);
		
		// The dialog is requested first and then initialized with the clicked exchange id.
		UIMultiplayTradeDetailsDialog dlg = 
			RsGUIManager.ReqDialog<UIMultiplayTradeDetailsDialog>("UIMultiplayTradeDetailsDialog",false);
        
		dlg.Initialize (ExchangeIndex);
	}
	
	/// <summary>
	/// 戻るボタン
	/// </summary>
	public 	override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
		
		//マルチトップ画面へ
		RsGUIManager.ReqDialog ("UIMultiPlayTopDialog",false);
	}

	/// <summary>
	/// アイテム一覧
	/// </summary>
	void ButtonItem()
	{
		RsGUIManager.ReqDialog ("UIMultiplayTradeItemListDialog",false);
	}

	IEnumerator StartFade()
	{
		UITexture fade_texture = m_FadeObj.GetComponent<UITexture> ();

		float timer = 0.0f;
		const float DURATION = 0.3f;
		
		fade_texture.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);

		while(true)
		{
			// Alpha rises linearly with elapsed time: at 0.15 s it is 0.5. Because timer can
			// overshoot DURATION, the final frame clamps alpha to exactly 1.
			fade_texture.color = new Color (0.0f, 0.0f, 0.0f, 1.0f * (timer / DURATION));
			if(timer >= DURATION)
			{
				fade_texture.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
				break;
			}
			timer += Time.deltaTime;
			yield return 0;
		}

		//panelを入れ込む
		m_BaseObj.SetActive(true);

		// Waits until the end of the frame after activating the panel before starting to fade back
		// in.
		yield return new WaitForEndOfFrame();

		timer = 0.0f;
		
		while(true)
		{
			// Mirror of the first loop: alpha falls from 1 to 0 over the same duration and is
			// clamped to 0 at the end.
			fade_texture.color = new Color (0.0f, 0.0f, 0.0f, 1.0f - 1.0f * (timer / DURATION));
			if(timer >= DURATION)
			{
				fade_texture.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
				break;
			}
			timer += Time.deltaTime;
			yield return 0;
		}
	}
	
	/// <summary>
	/// 指定アイテム数を取得
	/// </summary>
	int GetItemNum( int AssetValue )
	{
		int val = 0;

		// Returns the count of the first entry whose AssetValue matches, or 0 when the item is not
		// owned.
		AssetData[] itemDatas = masterDataManager.Instance.worldQuestData.multiInfo.itemDatas;
		foreach (AssetData itemData in itemDatas)
		{
			if(itemData.AssetValue == AssetValue)
			{
				val = itemData.AssetNum;
				break;
			}
		}

		return val;
	}
}
