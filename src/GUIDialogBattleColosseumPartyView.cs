/*
 * Shows one colosseum league entry: assigning DeckData puts a monster icon on each renderer in
 * mrenderer_teama_params and then adds a ranking row built from a loaded prefab. Because the
 * DeckData setter does all the work, RankingData must be assigned before it; otherwise the row is
 * built with whatever RankingData held before.
 */
using UnityEngine;


public class GUIDialogBattleColosseumPartyView : CommonDialog {
	[SerializeField] private MeshRenderer[] mrenderer_teama_params;

	private ColosseumLeagueRankingItem rankingData;	//!< 表示する内容
	
	private ColosseumLeagueRankingDeck deckData;
	public ColosseumLeagueRankingItem RankingData
	{
		set { rankingData = value; }
	}
	public ColosseumLeagueRankingDeck DeckData
	{
		set { 
			deckData = value; 
			SetUpRankingData();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild( tran );
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}


	private void SetUpRankingData()
	{
		if(deckData == null || deckData.MonsterIds == null){
			Debug.LogWarning("this.deckData == null || this.deckData.Decks == null");
			return;
		}
		// mrenderer_teama_params needs at least as many entries as MonsterIds, because index i is
		// used on both arrays.
		for(int i=0; i<deckData.MonsterIds.Length; i++){
			ChangeMonsterImage(deckData.MonsterIds[i],mrenderer_teama_params[i], false);
		}

		GameObject parts = GUIManager.LoadCommonGUI("Stage/Dungeon/BattleColosseum/Dialog/Ranking/Parts", gameObject);
		GameObject obj = Instantiate (parts) as GameObject;
		// The row component is looked up on the instance's first child. If it is missing, the
		// instance is left unnamed, unparented and unconfigured.
		GUIListPartsBattleColosseumRanking partsComponent = obj.transform.GetChild(0).GetComponent<GUIListPartsBattleColosseumRanking> ();
		if (partsComponent != null) {
			partsComponent.Data = rankingData;
			partsComponent.activeCollider = false;
			obj.name = "parts";
			obj.SetActive (true);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0.0f, 226.0f, -2f);
			parts.SetActive(false);
		}

	}

	
	private void ChangeMonsterImage(int id, MeshRenderer mrenderer, bool is_ranking)
	{
		MonsterParameter mparam = MonsterManager.GetMonsterParamByMID(id);
		// The texture is set before the parameter check. An id with no monster parameter still
		// gets a texture, but its renderer is hidden.
		MonsterManager.SetMonsterIconTexture(mrenderer.material, id);
		
		if(mparam == null){
			mrenderer.gameObject.SetActive(false);
			return;
		}else{
			mrenderer.gameObject.SetActive(true);
		}
	}

	public void Close()
	{
		ClosePanel (true);
	}
}
