/*
 * Lays out a horizontal list of evolution parts from an array of list items. AllBuild resets the
 * panel, creates one part per item, gives each part its item and sets the scroll axis length
 * before starting at the left end.
 */
using UnityEngine;

/// <summary>
/// 進化リストのコモンパネルクラス
/// </summary>
public class CMDEvolveAvailablePanel : GUISelectPanelBSPartsLR {

	private float addBorder;
	private float addBorderPI;

	/// <summary>
	/// 余白余裕
	/// </summary>
	/// <returns>The border.</returns>
	public float AddBorder()
	{
		return addBorder;
	}

	/// <summary>
	/// 余白余裕
	/// </summary>
	/// <returns>The border.</returns>
	public float AddBorderPI()
	{
		return addBorderPI;
	}

	protected override void Awake()
	{
		base.Awake();
	}


	/// <summary>
	/// 選択されているインデックスを得ます
	/// </summary>
	/// <returns>選択されているインデックス</returns>
	public int GetSelectedIDX() {
		int idx = GetSelectedIdx();
		return idx;
	}

	protected override void Update()
	{
		base.Update();
  
	}

	/// <summary>
	/// 再ビルドしたい時はこれを使って下さい。
	/// Panelを作る前に行います。指定したリストでコモンパネルを再構築します。
	/// </summary>
	public void AllBuild( CheckEvolutionMonsterListItem[] list){

		InitBuid();			//初期化

		// If selectCollider is null, only this count is updated and no parts are created.
		partsCount = list.Length;


		if(selectCollider != null){
			float partWidth;					//部品幅(間隔を含める)
			float halfMaxWidth;					//リストが増えたとき構築位置が変わらないようにするための最大リスト数での半幅x
			float startOffsetX;					//スタートオフセットx
			int idx;
			
			// With a collider width of 100, a margin of 10, a border of 20 and 3 items: partWidth
			// is 110, the total width is 370, and the start x is 185 - 20 - 55 = 110.
			partWidth = selectCollider.width + horizontalMargin;
			halfMaxWidth = (float)partsCount * partWidth + horizontalBorder * 2.0f;
			startOffsetX = halfMaxWidth / 2.0f - horizontalBorder - partWidth / 2.0f ;
			
			idx = 0;
			
			// Items are placed from the last one to the first while x decreases, so list[0] ends
			// up leftmost; in the example above, list[2] sits at 110, list[1] at 0 and list[0] at
			// -110, named "2 (0)", "1 (1)" and "0 (2)".
			for(int i = list.Length - 1;i >= 0;i--){
				GameObject pp = AddBuidPart();
				pp.name = i.ToString() + " (" + idx.ToString() + ")";			//名前変更
				//モンスターの数だけ並べる
				pp.transform.localPosition = new Vector3(startOffsetX, 0.0f, 0.0f);
				
				CMDEvolveAvailableParts wp = pp.GetComponent<CMDEvolveAvailableParts>();
				if(wp != null){
					wp.MonsterListItem = list[i];
				}
				
				startOffsetX -= partWidth;
				idx++;
			}
			
			width = halfMaxWidth;

			InitMinMaxLocation();

			
			
			coaxPartNum = 5.0f;
			
			// For 5 or fewer parts, the axis spans the first to last centre; 3 parts of width 110
			// give 220, with a part count of min(110, 220) = 110. Above 5 parts, the axis is fixed
			// at 5 part widths.
			if(partsCount <= coaxPartNum){
				coaxSize = (float)(partsCount - 1) * partWidth;			//軸上の長さ
				coaxPartCount = Mathf.Min(partWidth, (((float)(partsCount - 1) * partWidth) ));
			}else{
				coaxSize = Mathf.Min(coaxPartNum * partWidth , ((float)((float)(partsCount) * partWidth )) );
				coaxPartCount = 0;	//最少単位
			}
			
			selectLoc = GetLocationByIdxRev(0);		//左端から開始する
		}
	}
};
