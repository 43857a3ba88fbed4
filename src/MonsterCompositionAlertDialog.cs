/*
 * Confirms a monster composition by showing up to five material icons from
 * MonsterManager.monsterCompositionAbove3, along with the static totalPrice. InitChild keeps the
 * icon slots and alert objects by name. Show fills the slots in list order and sets unused ones to
 * z 101, then turns the alerts on or off by what the materials are. A material of race 8 shows the
 * evolve material alert; one of rarity 3 or more shows the star icon, the rarity 3 icon and its
 * alert.
 */
using UnityEngine;
using System;

public class MonsterCompositionAlertDialog : CommonDialog
{
	static public int totalPrice = 0;
	
	private bool isClose = false;
	
	private exSpriteFont	pPrice;
	private GameObject		goEvolveMaterialAlert;
	private GameObject		goConfirmAlert;

	private GameObject		goIconStar;
	private GameObject		goIconRare3;
	private GameObject		goRare3Alert;
	
	private GameObject[]	pMonster			= new GameObject[5];

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Slot numbers follow the child names micon_0 to micon_4, matching the list index used in
		// Show.
		if( tran.name == "micon_0" ){
			pMonster[0] = tran.gameObject;
		}
		else if( tran.name == "micon_1" ){
			pMonster[1] = tran.gameObject;
		}
		else if( tran.name == "micon_2" ){
			pMonster[2] = tran.gameObject;
		}
		else if( tran.name == "micon_3" ){
			pMonster[3] = tran.gameObject;
		}
		else if( tran.name == "micon_4" ){
			pMonster[4] = tran.gameObject;
		}
		else if( tran.name == "N_PRICE" ){
			pPrice = tran.GetComponent<exSpriteFont>();
		}
		else if( tran.name == "T_ORANGE_2" ){
			goEvolveMaterialAlert = tran.gameObject;
		}
		else if( tran.name == "T_WHITE_R" ){
			goConfirmAlert = tran.gameObject;
		}
		else if( tran.name == "iconStar" ){
			goIconStar = tran.gameObject;
		}
		else if( tran.name == "T_STAR3" ){
			goIconRare3 = tran.gameObject;
		}
		else if( tran.name == "T_ORANGE" ){
			goRare3Alert = tran.gameObject;
		}
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		// isClose is reset on each Show, so a reused dialog starts open again.
		isClose = false;

		bool bIconStar = false;
		bool bIconRare3 = false;

		int totalMonster = 0;

		// The loop covers all five slots. For example, with three materials, slots 0 to 2 get z
		// -101 and a texture, while slots 3 and 4 get z 101.
		for( int i = 0; i < 5; i++ )
		{
			if( i < MonsterManager.monsterCompositionAbove3.Count )
			{
				if( pMonster[i] != null ){
					Vector3 scale = pMonster[i].transform.localPosition;	

					scale.z = -101;
					
					pMonster[i].transform.localPosition = scale;
					
					MonsterManager.SetMonsterIconTexture( pMonster[i].renderer.material, 
									MonsterManager.monsterCompositionAbove3[i].monsterId );
					
					//合成に金額が必要があれば加算する。
					MonsterData md = MonsterManager.monsterCompositionAbove3[i];
					
					// The flags come from the monster's master parameters, and one matching
					// material is enough to raise each flag.
					if( null != md ){
						totalMonster += MonsterManager.GetEnhancePrice( md.monsterId, md.level );
						
						MonsterParameter mp = MonsterManager.GetMonsterParamByMID(md.monsterId);
						
						if( 8 == mp.race ){
							bIconStar = true;
						}
						
						// Any rarity of 3 or above counts; for example, a rarity 5 material also
						// raises this flag.
						if( 3 <= mp.rarity ){
							bIconRare3 = true;
						}
					}
				}
			}
			else
			{
				if( pMonster[i] != null )
				{
					Vector3 scale = pMonster[i].transform.localPosition;	
	
					scale.z = 101;
					
					pMonster[i].transform.localPosition = scale;
	
				}
			}
		}
		
		// Each alert is set on or off every time, so a result from an earlier Show does not carry
		// over.
		if( bIconStar ){
			goEvolveMaterialAlert.SetActive( true );
		} else {
			goEvolveMaterialAlert.SetActive( false );
		}
		
		if( bIconRare3 ){
			
			goIconStar.SetActive( true );
			goIconRare3.SetActive( true );
			goRare3Alert.SetActive( true );

		} else {

			goIconStar.SetActive( false );
			goIconRare3.SetActive( false );
			goRare3Alert.SetActive( false );
		}

		if( null != pPrice ){
			// The shown price is the static totalPrice, which must be set before Show.
			pPrice.text = totalPrice.ToString();
		}
		
	}
	
	protected override void Update()
	{
		base.Update();
	}
}
