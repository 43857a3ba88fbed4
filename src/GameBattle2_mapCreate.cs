/*
 * Holds the puzzle-board match checks and the battle scene setup for GameBattle2. The match logic
 * works on an 8-by-6 grid, pzlMas, whose cells hold an index into pzl or -1 for no piece.
 * checkConnectPzlDelete spreads deletion marks through shared flag grids, getSetBomType picks a
 * bomb type from run lengths, and the rainbow helpers find which color a rainbow swap clears.
 * mapCreate reads the battle info from masterDataManager and loads the 3D map, sky, background,
 * weather and clouds; moveStartCloud and moveCloud then keep the clouds looping through iTween
 * completion callbacks. gameDisplayController steps the unit and camera shake animations each time
 * it is called.
 */
using UnityEngine;
using System;

public partial class GameBattle2 : MonoBehaviour {

	// ドロップタイプが消せる組み合わせかチェック
	private bool checkDeleteType(gb2Puzzle._PZL_TYPE type1, gb2Puzzle._PZL_TYPE type2) {
		if(type1 == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX || type2 == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX) { return false; }	// 種類以上は比較しない
		if(type1 == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK || type2 == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) { return false; }	// ジャマドロップは比較しない
		if(type1 == gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW || type2 == gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW) { return false; }	// 虹ドロップは比較しない

		// Once the special types above are ruled out, two drops clear together only when their
		// types are equal, so a red drop next to a red drop passes and a red drop next to a blue
		// one does not.
		if(type1 != type2) { return false; }
		return true;
	}

	// パズルに穴があるかのチェック
	private int searchDownCheck(int x, int y) {
		// Scans rows y-1 down to 0 in column x and overwrites setY at every empty cell, so it
		// returns the smallest empty row index, not the nearest one. For example, with y=5 and
		// rows 1 and 3 empty, the result is 1. The result is -1 when no such cell is empty, and
		// row y itself is never checked.
		int setY = -1;
		for(int y2 = y - 1; y2 >= 0; y2--) {
			if(pzlMas[x][y2].pzl == -1) { setY = y2; }
		}
		return setY;
	}

	// ドロップボムタイプ別処理
	private gb2Puzzle._BOM_TYPE getSetBomType(int horNum, int varNum) {
		Debug.Log("getSetBomType horNum=" + horNum + " varNum=" + varNum);
		// The order of the checks sets priority: five or more in either direction beats a cross of
		// three by three. For example, horNum=5 and varNum=3 gives RAINBOW, 3 and 3 gives SPECIAL,
		// and 4 and 0 gives LINE_VAR. A horizontal four maps to the vertical line type and a
		// vertical four to the horizontal one, and runs of three in one direction only give NONE.
		if(5 <= horNum || 5 <= varNum) { Debug.Log("--------------------_BOM_TYPE_RAINBOW"); return gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW; }
		if(3 <= horNum && 3 <= varNum) { Debug.Log("--------------------_BOM_TYPE_SPECIAL"); return gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL; }
		if(4 == horNum) { Debug.Log("--------------------_BOM_TYPE_LINE_VAR"); return gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR; }
		if(4 == varNum) { Debug.Log("--------------------_BOM_TYPE_LINE_HOR"); return gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR; }
		Debug.Log("_BOM_TYPE_NONE");
		return gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE;
	}
	
	//ボム生成する箇所でボム生成
	private void setBomPuzzle(int index,bool _seOn) {
		// index is a position in pzl, not a grid coordinate, so callers convert through pzlMas
		// first.
		pzl[index].setPuzzleBom(_seOn);
	}
	
	//上下左右に繋がっていたらtrue
	private bool pzlDeleteDirection(int x,int y) {
		// A cell counts as connected when either the horizontal or the vertical delete grid
		// already marks it.
		if(true == (checkPzlDeleteHor[x][y] || checkPzlDeleteVar[x][y]))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Spreads deletion marks outward. Each live piece already marked for deletion becomes a seed.
	/// The code clears checkPzlHor/Var and the counters, calls deletePzlCheckHor/Var, and reads
	/// those grids and counts back. Any newly found cells are added to checkPzlDeleteHor/Var and
	/// checkCreateBom.
	/// </summary>
	private void checkConnectPzlDelete() {
		int i, j;
		int count = 0;
		for(i = 0; i < 8; i++) {
			for(j = 0; j < 6; j++) {
				if(pzlMas[i][j].pzl != -1 && pzlDeleteDirection(i,j) == true &&
				   pzl[pzlMas[i][j].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
					// count tracks only the cells this seed newly marks, and it decides whether
					// the scan restarts.
					count = 0;
					// The scratch grids are cleared for every seed. Without this, cells left over
					// from an earlier seed's run would be marked again under this seed's count.
					for(int k = 0; k < 8; k++) {
						for(int l = 0; l < 6; l++) {
							checkPzlHor[k][l] = false;
							checkPzlVar[k][l] = false;
						}
					}
					pzlDelCountHor = 0;
					pzlDelCountVar = 0;
					deletePzlCheckHor(i,j);
					// Only a run of three or more is promoted. Cells already in the horizontal
					// delete grid are skipped, so each cell adds to count at most once per
					// direction.
					if(pzlDelCountHor>=3) {
						for(int k = 0; k < 8; k++) {
							for(int l = 0; l < 6; l++) {
								if(checkPzlHor[k][l] && !checkPzlDeleteHor[k][l]) {
									checkPzlDeleteHor[k][l] = true;
									checkCreateBom[k][l] = true;
									count ++;
								}
							}
						}
					}
					// The vertical run is checked from the same seed independently of the
					// horizontal result, so one seed can extend both grids.
					deletePzlCheckVar(i,j);
					if(pzlDelCountVar>=3) {
						for(int k = 0; k < 8; k++) {
							for(int l = 0; l < 6; l++) {
								if(checkPzlVar[k][l] && !checkPzlDeleteVar[k][l]) {
									checkPzlDeleteVar[k][l] = true;
									checkCreateBom[k][l] = true;
									count ++;
								}
							}
						}
					}
					
					// After new marks the scan restarts near the grid's start; the inner loop's
					// j++ runs next, so it resumes at column 0, row 1. Each flag can only turn
					// from false to true, so with 8×6×2 = 96 flags there are at most 96 restarts.
					if(count > 0) { i = j = 0; }
				}
			}
		}
	}
	
	//レインボーパズルがあったらtrueを返しfalseを返す
	private bool checkRainbowPzl(SELECT_MAS_INDEX tpzl) {
		// Besides reporting a rainbow, this sets isMoved on that piece, so every caller marks the
		// rainbow as moved just by checking.
		if(pzlMas[tpzl.indexX][tpzl.indexY].pzl != -1 && pzl[pzlMas[tpzl.indexX][tpzl.indexY].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_RAINBOW) {
			pzl[pzlMas[tpzl.indexX][tpzl.indexY].pzl].isMoved = true;
			return true;
		}
		return false;
	}
	
	//ブロックパズルがあったらtrueを返しfalseを返す
	private bool checkBlockPzl(SELECT_MAS_INDEX tpzl) {
		if(pzlMas[tpzl.indexX][tpzl.indexY].pzl != -1) {
			// DROP_MAX and SPECIAL_BLOCK pieces count as blocks. An empty cell is never a block.
			if(pzl[pzlMas[tpzl.indexX][tpzl.indexY].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX || pzl[pzlMas[tpzl.indexX][tpzl.indexY].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
				return true;
			}
		}
		return false;
	}
	
	//ロック中のパズルがあったらtrueを返しfalseを返す
	private bool checkLockPzl(SELECT_MAS_INDEX tpzl) {
		// An empty cell is never locked; only the occupied piece's isLock flag is read.
		if(pzlMas[tpzl.indexX][tpzl.indexY].pzl != -1 && pzl[pzlMas[tpzl.indexX][tpzl.indexY].pzl].isLock == true) {
			return true;
		}
		return false;
	}
	
	//上記以外でボム繋がったら爆発起こす
	private bool checkBomSkillPzl(SELECT_MAS_INDEX tpzl1,SELECT_MAS_INDEX tpzl2) {
		// Both cells must be occupied. Every branch returns true, so the result is true exactly
		// when both bomb types are among LINE_HOR, LINE_VAR and SPECIAL, in any order. Pairs that
		// involve NONE or RAINBOW bomb types return false.
		if(pzlMas[tpzl1.indexX][tpzl1.indexY].pzl != -1 && pzlMas[tpzl2.indexX][tpzl2.indexY].pzl != -1) {
			if(pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR
			   ||pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR
			   ||pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR
			   ||pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR) {
				return true;
			}
			else if(pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL
			   ||pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_HOR) {
				return true;
			}
			else if(pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL
			   ||pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL && 
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_LINE_VAR) {
				return true;
			}
			else if(pzl[pzlMas[tpzl1.indexX][tpzl1.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL &&
			   pzl[pzlMas[tpzl2.indexX][tpzl2.indexY].pzl].bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_SPECIAL) {
				return true;
			}
		}
		return false;
	}
	
	private void checkSetRainbowEffect(SELECT_MAS_INDEX pzl1,SELECT_MAS_INDEX pzl2) {
		
		// Both checks run before any branching, so each rainbow piece involved gets isMoved set
		// even when no effect plays.
		bool isCheckRain1 = checkRainbowPzl(pzl1);
		bool isCheckRain2 = checkRainbowPzl(pzl2);
		
		float setRainX = 0f;
		float setRainY = 0f;
		
		float setX = 0f;
		float setY = 0f;
		
		gb2Puzzle._PZL_TYPE deleteColor = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		
		// Swapping two rainbows plays nothing here.
		if(isCheckRain1 == true && isCheckRain2 == true) {
		
		}
		else if(isCheckRain1 == true || isCheckRain2 == true) {
			// The partner piece's type becomes the color to clear. The effect is placed at the
			// rainbow piece's own local position: pzl1 here, pzl2 in the mirrored branch below.
			if(isCheckRain1 == true && isCheckRain2 != true && pzlMas[pzl2.indexX][pzl2.indexY].pzl != -1) {
				deleteColor = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].type;
				setRainX = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].getWorldPos().x;
				setRainY = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].getWorldPos().y;
				
				setX = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].getLocalPos().x;
				setY = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].getLocalPos().y;
			}
			if(isCheckRain1 != true && isCheckRain2 == true && pzlMas[pzl1.indexX][pzl1.indexY].pzl != -1) {
				deleteColor = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].type;
				setRainX = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].getWorldPos().x;
				setRainY = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].getWorldPos().y;
				
				setX = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].getLocalPos().x;
				setY = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].getLocalPos().y;
			}
			
			// Uses effect prefab 2 under eggPanel at z -30. It plays once from frame 0 and is
			// destroyed after 3 seconds.
			GameObject effectWk = (GameObject)Instantiate(bombEffectSpriteStudioPrefab[2]);
			
			effectWk.transform.parent = eggPanel.transform;
			effectWk.transform.localPosition = new Vector3(setX,setY,-30.0f);
			effectWk.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
			effectWk.SetActive(true);
			effectWk.GetComponent<SsSprite>().AnimFrame = 0;
			effectWk.GetComponent<SsSprite>().Play();
			effectWk.GetComponent<SsSprite>().PlayCount = 1;
			Destroy(effectWk,3.0f);
			
			// Starts one delayed sub-effect coroutine, with a 0.8 argument, at the world position
			// of every piece on the board whose type matches the cleared color.
			for(int i=0;i<8;i++) {
				for(int j=0;j<6;j++) {
					if(pzlMas[i][j].pzl != -1 && pzl[pzlMas[i][j].pzl].type == deleteColor) {
						StartCoroutine(setRainbowBombSubEffect(0.8f,pzl[pzlMas[i][j].pzl].getWorldPos().x,pzl[pzlMas[i][j].pzl].getWorldPos().y));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the color by the same rules as checkSetRainbowEffect but spawns nothing. It still
	/// marks rainbows as moved through checkRainbowPzl. It returns _PZL_TYPE_NONE when both or
	/// neither piece is a rainbow, or when the partner cell is empty.
	/// </summary>
	private gb2Puzzle._PZL_TYPE getRainbowDeleteColor(SELECT_MAS_INDEX pzl1,SELECT_MAS_INDEX pzl2) {
		
		bool isCheckRain1 = checkRainbowPzl(pzl1);
		bool isCheckRain2 = checkRainbowPzl(pzl2);
		gb2Puzzle._PZL_TYPE deleteColor = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
		
		if(isCheckRain1 == true && isCheckRain2 == true) {
		
		}
		else if(isCheckRain1 == true || isCheckRain2 == true) {
			//レインボー
			if(isCheckRain1 == true && isCheckRain2 != true && pzlMas[pzl2.indexX][pzl2.indexY].pzl != -1) {
				deleteColor = pzl[pzlMas[pzl2.indexX][pzl2.indexY].pzl].type;
			}
			if(isCheckRain1 != true && isCheckRain2 == true && pzlMas[pzl1.indexX][pzl1.indexY].pzl != -1) {
				deleteColor = pzl[pzlMas[pzl1.indexX][pzl1.indexY].pzl].type;
			}
		}
		
		return deleteColor;
	}
	
	//マップ生成
	private void mapCreate() {
		string prePass = "BattleMapData/3DPrefab/";
		// FieldBase is padded to four digits, so 12 becomes "BattleMap_0012". The load path below
		// becomes "BattleMapData/3DPrefab/BattleMap_0012"; the += also changes prePass itself.
		string tex2D = "BattleMap_"+string.Format("{0:0000}",masterDataManager.Instance.battleData.battleInfo.FieldBase);
	
		AssetManager assetManager = new AssetManager();

		// The map is created inside the load callback, so mapObj and mapController may not exist
		// yet when mapCreate returns. isLoadedGameMap is the flag that reports completion.
		StartCoroutine(assetManager.LoadGameObjectAsync(prePass += tex2D, tex2D,delegate (UnityEngine.Object obj) {
			Debug.Log("## LoadGameObjectAsync Comp !!!!!!");
			isLoadedGameMap = true;
			mapObj = (GameObject)Instantiate(obj);
			mapObj.transform.parent = mapRoot.transform;
			mapController = new gb2MapController(mapObj,base.gameObject.GetComponent<GameBattle2>());
			
			// White is the default for any time zone the switch does not list.
			Color lightColor = Util.convertColor(255.0f,255.0f,255.0f,255.0f);
			
			// Time zone tints: cloudiness is grey 180, evening is 255/178/107, and night is darker
			// grey 150. Alpha stays 255 in every case.
			switch((masterDataManager.MAP_TYPE)masterDataManager.Instance.battleData.battleInfo.TimeZone) {
				case masterDataManager.MAP_TYPE.MAP_TYPE_DAY_TIME:
					lightColor = Util.convertColor(255.0f,255.0f,255.0f,255.0f);
				break;
				case masterDataManager.MAP_TYPE.MAP_TYPE_CLOUDINESS:
					lightColor = Util.convertColor(180.0f,180.0f,180.0f,255.0f);
				break;
				case masterDataManager.MAP_TYPE.MAP_TYPE_EVENING:
					lightColor = Util.convertColor(255.0f,178.0f,107.0f,255.0f);
				break;
				case masterDataManager.MAP_TYPE.MAP_TYPE_NIGHT:
					lightColor = Util.convertColor(150.0f, 150.0f, 150.0f, 255.0f);
				break;
			}
			
			// The tint reaches children and grandchildren, and goes one level deeper only under
			// grandchildren that have no renderer. mapObj's own renderer is not tinted. Reading
			// renderer.material gives each renderer its own material instance.
			foreach (Transform child in mapObj.transform) {
				if(null != child.renderer) {
					Material materialWk = child.renderer.material;
					if(null != materialWk)
						child.renderer.material.color = lightColor;
				}
				
				foreach (Transform child2 in child) {
				
					if(child2.renderer != null) {
						Material materialWk = child2.renderer.material;
						if(null != materialWk)
							child2.renderer.material.color = lightColor;
					}
					else {
						foreach (Transform child3 in child2) {
							if(child3.renderer != null) {
								Material materialWk = child3.renderer.material;
								if(null != materialWk){
									child3.renderer.material.color = lightColor;
								}
							}
						}
					}
				}
			}
			
			//エフェクト用リソース取ってくる
			mapEffectType = masterDataManager.Instance.battleData.battleInfo.LensFlareType;
			// Both flare types load the same Flare01 prefab and select the _FLARE_1 sequence.
			// Thunder adds a rain object under enemyPanel and sets mapViewWaitTime to 0.5. Every
			// effect object is created inactive.
			switch ((masterDataManager.MAP_EFFECT_TYPE)mapEffectType) {
				case masterDataManager.MAP_EFFECT_TYPE.MAP_EFFECT_TYPE_NONE:
				break;
				case masterDataManager.MAP_EFFECT_TYPE.MAP_EFFECT_TYPE_FLARE_1:
				case masterDataManager.MAP_EFFECT_TYPE.MAP_EFFECT_TYPE_FLARE_2:
					mapEffectObj = (GameObject)GameObject.Instantiate(Resources.Load("BattleMapData/Flare/Flare01/Flare01"));
					mapEffectObj.transform.parent = enemyHeaderPanel.transform;
					mapEffectObj.transform.localPosition = Vector3.zero;
					mapEffectObj.transform.localScale = Vector3.one;
					mapEffectObj.SetActive(false);
					subSeqMapEffect = _SUBSEQ_MAP_EFFECT._FLARE_1;
				break;
				case masterDataManager.MAP_EFFECT_TYPE.MAP_EFFECT_TYPE_THUNDER:
					mapEffectObj = (GameObject)GameObject.Instantiate(Resources.Load("BattleMapData/Flare/Thunder_01/ThunderParent"));
					mapEffectObj.transform.parent = mapCamera.transform;
					mapEffectObj.transform.localPosition = Vector3.zero;
					mapEffectObj.transform.localRotation = Quaternion.identity;
					mapEffectObj.transform.localScale = Vector3.one;
					mapEffectObj.SetActive(false);
					
					mapEffectObj_2 = (GameObject)GameObject.Instantiate(Resources.Load("BattleMapData/Flare/Thunder_01/RainSSAnimParent"));
					mapEffectObj_2.transform.parent = enemyPanel.transform;
					mapEffectObj_2.transform.localPosition = Vector3.zero;
					mapEffectObj_2.transform.localScale = Vector3.one;
					mapEffectObj_2.SetActive(false);
					subSeqMapEffect = _SUBSEQ_MAP_EFFECT._THUNDER;
					mapViewWaitTime = 0.5f;
				break;
			}
			
		}));

		//マップ取ってくる
		string texPassSky = string.Empty;

		//空マップ生成
		if(masterDataManager.Instance.battleData.battleInfo.Sky >= 1) {
			// Only Sky values of 1 or more load a sky, so Sky 3 loads
			// "BattleMapData/Sky/2D_sora_0003". Values of 0 or less hide backGroundSky instead.
			texPassSky = string.Format("BattleMapData/Sky/2D_sora_{0:0000}",masterDataManager.Instance.battleData.battleInfo.Sky);
			string name = string.Format("2D_sora_{0:0000}",masterDataManager.Instance.battleData.battleInfo.Sky);
			StartCoroutine (AssetManager.St_LoadGameObjectAsync (texPassSky, name,delegate(UnityEngine.Object obj) {
				backGroundSky.GetComponent<UITexture>().mainTexture = (Texture)Instantiate(obj);
			}, true));
		}
		else {
			backGroundSky.SetActive(false);
		}

		// マップ生成
		#region 背景生成
		Debug.Log("##### masterDataManager.Instance.battleData.battleInfo.Background = " + masterDataManager.Instance.battleData.battleInfo.Background);
		// texPassSky is reused for the background path. Unlike the sky, the background texture
		// loads synchronously.
		if (masterDataManager.Instance.battleData.battleInfo.Background != MAP2D_NONE)//背景
		{
			texPassSky = string.Format ("BattleMapData/BackGround/2D_bg_{0:0000}", masterDataManager.Instance.battleData.battleInfo.Background);
			Texture ts = AssetManager.LoadTexture(texPassSky, 1, 1, TextureFormat.ARGB4444, false, false);

			backGround.GetComponent<UITexture> ().mainTexture = ts;
		}
		else
		{
			backGround.SetActive(false);
		}
		#endregion

		//天気
		switch ((masterDataManager.MAP_WEATHER)masterDataManager.Instance.battleData.battleInfo.Weather) {
			// Sunny marks weather as loaded at once. The other types set isLoadedWeather only when
			// their load callback runs, and a value outside these cases never sets it. The spawned
			// weather object is not parented or stored.
			case masterDataManager.MAP_WEATHER.MAP_WEATHER_SUNNY:
				isLoadedWeather = true;
			break;
			case masterDataManager.MAP_WEATHER.MAP_WEATHER_RAIN:
				StartCoroutine (AssetManager.St_LoadGameObjectAsync ("BattleMapData/Rain/RainSpAnim", "RainSpAnim",delegate(UnityEngine.Object obj) {
					isLoadedWeather = true;
					GameObject wkObj = (GameObject)GameObject.Instantiate(obj);
				}, true));
			break;
			case masterDataManager.MAP_WEATHER.MAP_WEATHER_SNOW:
				StartCoroutine (AssetManager.St_LoadGameObjectAsync ("BattleMapData/Rain/SnowSpAnim","SnowSpAnim",delegate(UnityEngine.Object obj) {
					isLoadedWeather = true;
					GameObject wkObj = (GameObject)GameObject.Instantiate(obj);
				}, true));
			break;
			case masterDataManager.MAP_WEATHER.MAP_WEATHER_FOG:
				StartCoroutine (AssetManager.St_LoadGameObjectAsync ("BattleMapData/Rain/FogSpAnim","FogSpAnim",delegate(UnityEngine.Object obj) {
						isLoadedWeather = true;
						GameObject wkObj = (GameObject)GameObject.Instantiate(obj);
				}, true));
			break;
			case masterDataManager.MAP_WEATHER.MAP_WEATHER_LIGHTNING:
				StartCoroutine (AssetManager.St_LoadGameObjectAsync ("BattleMapData/Rain/LightningSpAnim","LightningSpAnim",delegate(UnityEngine.Object obj) {
						isLoadedWeather = true;
						GameObject wkObj = (GameObject)GameObject.Instantiate(obj);
				}, true));
			break;
		}
		
		//雲
		switch ((masterDataManager.MAP_CLOUD)masterDataManager.Instance.battleData.battleInfo.Cloud) {
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NONE:
			break;
			// The thunderhead and aurora use one static texture each. The normal colors go through
			// moveStartCloud, whose number picks the cloud texture file.
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_THUNDERHEAD:
				backGroundCloudType2.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("BattleMapData/Cloud/cloud_01",1,1,TextureFormat.ARGB4444,false,false);
				backGroundCloudType2.SetActive(true);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL://通常雲（青白）
				moveStartCloud(3);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL_PURPLE://通常雲（紫）
				moveStartCloud(1);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL_ORANGE://通常雲（オレンジ）
				moveStartCloud(2);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL_GREEN://通常雲（緑）
				moveStartCloud(4);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL_YELLOW://通常雲（黄）
				moveStartCloud(5);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_NOMAL_DARK_ORANGE://通常雲（黄土色）
				moveStartCloud(6);
			break;
			case masterDataManager.MAP_CLOUD.MAP_CLOUD_AUROLA://オーロラ
				backGroundAurora.SetActive(true);
				backGroundAurora.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("BattleMapData/Cloud/z_aurora_01",1,1,TextureFormat.ARGB4444,false,false);
			break;
		}
	}
	
	private void moveStartCloud(int _cloudColor) {
		// The color number is padded to four digits, so 3 loads "BattleMapData/Cloud/cloud2_0003".
		// The one texture is shared by all four cloud objects.
		string texPassCloud = string.Format("BattleMapData/Cloud/cloud2_{0:0000}",_cloudColor);
		
		Texture ts = AssetManager.LoadTexture(texPassCloud,1,1,TextureFormat.ARGB4444,false,false);
		
		foreach(GameObject wkCloud in backGroundCloud) {
			wkCloud.GetComponent<UITexture>().mainTexture = ts;
		}
		
		// Each cloud first tweens from where it stands to x 420 or 460, over 20, 10, 60 and 50
		// seconds respectively, then calls moveCloud. The enum name is passed as a string because
		// moveCloud parses it back.
		backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_1].SetActive(true);
		iTween.MoveTo(backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_1],
		              		iTween.Hash("x", 420.0f,
								"time", 20.0f,
					            "islocal", true,
					            "easetype", iTween.EaseType.linear,
					            "onComplete","moveCloud",
					            "oncompleteparams", Convert.ToString(_CLOUD_OBJ._CLOUD_OBJ_1),
					            "onCompleteTarget", gameObject));
		backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_2].SetActive(true);
		iTween.MoveTo(backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_2],
		              		iTween.Hash("x",460.0f,
								"time", 10.0f,
					            "islocal", true,
					            "easetype", iTween.EaseType.linear,
					            "onComplete","moveCloud",
					            "oncompleteparams", Convert.ToString(_CLOUD_OBJ._CLOUD_OBJ_2),
					            "onCompleteTarget", gameObject));
		backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_3].SetActive(true);
		iTween.MoveTo(backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_3],
		              		iTween.Hash("x",460.0f,
								"time", 60.0f,
					            "islocal", true,
					            "easetype", iTween.EaseType.linear,
					            "onComplete","moveCloud",
					            "oncompleteparams", Convert.ToString(_CLOUD_OBJ._CLOUD_OBJ_3),
					            "onCompleteTarget", gameObject));
		backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_4].SetActive(true);
		iTween.MoveTo(backGroundCloud[(int)_CLOUD_OBJ._CLOUD_OBJ_4],
		              		iTween.Hash("x",420.0f,
								"time", 50.0f,
					            "islocal", true,
					            "easetype", iTween.EaseType.linear,
					            "onComplete","moveCloud",
					            "oncompleteparams", Convert.ToString(_CLOUD_OBJ._CLOUD_OBJ_4),
					            "onCompleteTarget", gameObject));
	}
	
	// 雲移動
	private void moveCloud(string index) {
		// Convert.ToString on the enum gives its name, such as "_CLOUD_OBJ_2", and Enum.Parse
		// turns that name back into the value.
		_CLOUD_OBJ _index = (_CLOUD_OBJ)(int)Enum.Parse(typeof(_CLOUD_OBJ), index);
		Vector3 tPos = backGroundCloud[(int)_index].transform.localPosition;
		// Each pass restarts from x -460. A cloud's own moveCloud tween then names moveCloud again
		// with the same index, so the loop repeats until the tween is stopped. Cloud 1, for
		// example, crosses 810 units in 60 seconds.
		tPos.x = -460.0f;
		backGroundCloud[(int)_index].transform.localPosition = tPos;
		switch(_index) {
			case _CLOUD_OBJ._CLOUD_OBJ_1:
			iTween.MoveTo(backGroundCloud[(int)_index],
			              		iTween.Hash("x",350.0f,
									"time", 60.0f,
						            "islocal", true,
						            "easetype", iTween.EaseType.linear,
						            "onComplete","moveCloud",
						            "oncompleteparams", index,
						            "onCompleteTarget", gameObject));
			break;
			case _CLOUD_OBJ._CLOUD_OBJ_2:
			iTween.MoveTo(backGroundCloud[(int)_index],
			              		iTween.Hash("x",370.0f,
									"time", 65.0f,
						            "islocal", true,
						            "easetype", iTween.EaseType.linear,
						            "onComplete","moveCloud",
						            "oncompleteparams", index,
						             "onCompleteTarget", gameObject));
			break;
			case _CLOUD_OBJ._CLOUD_OBJ_3:
			iTween.MoveTo(backGroundCloud[(int)_index],
			              		iTween.Hash("x",380.0f,
									"time", 70.0f,
						            "islocal", true,
						            "easetype", iTween.EaseType.linear,
						            "onComplete","moveCloud",
						            "oncompleteparams", index,
						             "onCompleteTarget", gameObject));
			break;
			case _CLOUD_OBJ._CLOUD_OBJ_4:
			iTween.MoveTo(backGroundCloud[(int)_index],
			              		iTween.Hash("x",360.0f,
									"time", 75.0f,
						            "islocal", true,
						            "easetype", iTween.EaseType.linear,
						            "onComplete","moveCloud",
						            "oncompleteparams", index,
						             "onCompleteTarget", gameObject));
			break;
		}
	}
	
	//地面を3D地面の後ろに移動
	public void move3DMap(GameObject mapGround) {
		
		// Finds the smallest z among mapGround's siblings, including itself. The search starts
		// from 0, so the result is never above 0.
		GameObject baseObj = mapGround.transform.parent.gameObject;
		
		Vector3 tPos;
		float backMapY = 0;
		
		foreach (Transform child in baseObj.transform) {
			if(backMapY > child.localPosition.z) {
				backMapY = child.localPosition.z;
			}
		}
		
		tPos = mapGround.transform.localPosition;
		// Places the ground 40 below that z. Siblings at z -10 and -25 put it at -65.
		tPos.z = backMapY - 40.0f;
		mapGround.transform.localPosition = tPos;
		
		// The ground fades from alpha 0 to 1 over 1.5 seconds. The fade also covers children with
		// renderers, and the grandchildren of children that have no renderer.
		Util.SetA(mapGround.renderer.material,0.0f);
		iTween.FadeTo(mapGround,iTween.Hash("alpha",1,
		                                    "time",1.5f,
		                                    "easetype",iTween.EaseType.linear));
		
		foreach (Transform child in mapGround.transform) {
			if(child.gameObject.renderer != null) {
				Util.SetA(child.gameObject.renderer.material,0.0f);
				iTween.FadeTo(child.gameObject,iTween.Hash("alpha",1,
				                                    "time",1.5f,
				                                    "easetype",iTween.EaseType.linear));
			}
			else {
				foreach (Transform child1 in child) {
					if(child1.gameObject.renderer != null) {
						Util.SetA(child1.gameObject.renderer.material,0.0f);
						iTween.FadeTo(child1.gameObject,iTween.Hash("alpha",1,
				                                    "time",1.5f,
				                                    "easetype",iTween.EaseType.linear));
					}
				}
			}
		}
		
	}
	
	// 戦闘画面アニメーション制御
	private void gameDisplayController() {
		// delPlayer counts units still shaking. The damage screens are hidden only once no unit
		// has shake left, which is one call after the last shake step.
		int delPlayer = 0;
		
		foreach(gb2PlayerUnit pUnit in unitData) {
			if(pUnit.shakeCount >= 1)
				delPlayer ++;
		}
		
		//ダメージカット描画コントロール
		if(delPlayer == 0) {
			foreach(gb2PlayerUnit pUnit in unitData) {
				pUnit.unitDamageScreen.SetActive(false);
			}
		}

		// flg flips on every call and the shake steps run only when it becomes true, so shaking
		// advances once per two calls.
		if(flg == true) { flg = false; } else { flg = true; }
		if(flg == false) { return; }
		
		// Each step lowers shakeCount and offsets x from dPosition with an alternating sign. For
		// example, 4 gives -3, then +2, then -1, then 0, so the unit ends exactly at dPosition.x.
		foreach(gb2PlayerUnit pUnit in unitData) {
			if(pUnit.shakeCount > 0) {
				pUnit.shakeCount --;
				if(pUnit.shakeCount % 2 == 0)
					pUnit.obj.transform.localPosition = new Vector3(pUnit.dPosition.x + pUnit.shakeCount * 1.0f,pUnit.obj.transform.localPosition.y,pUnit.obj.transform.localPosition.z);
				else
					pUnit.obj.transform.localPosition = new Vector3(pUnit.dPosition.x + pUnit.shakeCount * -1.0f,pUnit.obj.transform.localPosition.y,pUnit.obj.transform.localPosition.z);
			}
		}
		
		// The camera shakes about local x 1000 by 0.1 per remaining count, with alternating sign,
		// and settles at 1000 when the count reaches 0.
		if(gameDispShake > 0) {
			gameDispShake --;
			if(gameDispShake % 2 == 0)
				Util.SetLocalX(mapCamera.transform,1000 + gameDispShake * 0.1f);
			else
				Util.SetLocalX(mapCamera.transform,1000 + gameDispShake * -0.1f);
		}
	}
}
