/*
 * Runs the sort-order dialog for the monster list screens. Awake caches named child objects and
 * builds a two-tab switch whose starting tab follows the shared static
 * GUISortBehaviourButton.Sort_StoL. Show picks which children are visible from the monster GUI
 * that is loaded, then places the switch. Either tab callback sets Sort_StoL and selects its tab.
 * ChangeSort then re-sorts the last list of the first open list screen it finds, rebuilds that
 * screen's panel and, for three of the screens, refreshes the endless party list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CMDSortDialog : CommonDialog
{
	/// <summary>
	/// Child objects found by name in Awake and shown or hidden by Show; goB110 is cached but Show
	/// never toggles it.
	/// </summary>
	GameObject	goB104;
	GameObject	goB105;
	GameObject	goB106;
	GameObject	goB107;
	GameObject	goB108;
	GameObject	goB110;
	/// <summary>
	/// Text component on B110's CONFIRM_TEXT child, found one level below B110 in Awake.
	/// </summary>
	GameStringsFont gsfB110;
	GameObject	goB117;

	GameObject	goDoubleTab;
	GUIDoubleTab	csDoubleTab;
	/// <summary>
	/// Local position for the tab switch. Show sets it to y 300 for the sell screen, and since
	/// nothing resets it, later Show calls on this instance keep that value.
	/// </summary>
	Vector3		swPos = new Vector3(0.0f, 259.0f, -10.0f);

	public CMDSortDialog () : base()
	{			
	}

	protected override void Awake()
	{
		base.Awake();

		// Enumerating a Transform yields only its direct children, so every name here must sit
		// directly under this dialog.
		foreach (Transform tran in transform)
		{
			if ( tran.name == "B104")
			{
				goB104 = tran.gameObject;
			}
			else if (tran.name == "B105") 
			{
				goB105 = tran.gameObject;
			} 
			else if (tran.name == "B106") 
			{
				goB106 = tran.gameObject;
			} 
			else if (tran.name == "B107") 
			{
				goB107	= tran.gameObject;
			} 
			else if (tran.name == "B108") 
			{
				goB108	= tran.gameObject;
			} 
			else if (tran.name == "B110") 
			{
				goB110 = tran.gameObject;
				if ( goB110 != null ) 
				{
					foreach ( Transform tran2 in goB110.transform )
					{
						if ( tran2.name == "CONFIRM_TEXT" )
						{
							gsfB110 = tran2.gameObject.GetComponent<GameStringsFont>();
						}						
					}					
				}
			} 
			else if (tran.name == "B117") 
			{
				goB117	= tran.gameObject;
			} 
		}
		// The common tab prefab is loaded with this dialog's object passed in; if loading fails,
		// the switch is skipped here and in Show.
		goDoubleTab = GUIManager.LoadCommonGUI("Util/DoubleTab", gameObject);
		if (goDoubleTab != null)
		{
			csDoubleTab = goDoubleTab.GetComponent<GUIDoubleTab>();
			if (csDoubleTab != null)
			{
				// Left tab is index 0 and calls OnSwLeft; right tab is index 1 and calls
				// OnSwRight. Both handlers live on this object.
				csDoubleTab.SetTabParam("昇順", "降順", gameObject, "OnSwLeft", gameObject, "OnSwRight");
				csDoubleTab.SelectTab ( 0 );
				// The starting tab follows the shared flag: true selects tab 0 (left), false
				// selects tab 1 (right).
				if (GUISortBehaviourButton.Sort_StoL ) {
					csDoubleTab.SelectTab( 0 );				

				} else {
					csDoubleTab.SelectTab( 1 );				
				}
			}
		}		
	}
	
	/// <summary>
	/// The base dialog is shown first, then visibility is set. The branches are tested in order and
	/// the first loaded GUI wins, so with both UIMonsterList and UIMonsterSell loaded the list
	/// layout applies. Every branch calls SetActive on the six cached children, so each must exist
	/// under the dialog.
	/// </summary>
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if (GUIManager.IsLoadedGUI("UIMonsterList"))
		{
			goB104.SetActive(true);
			goB105.SetActive(false);
			goB106.SetActive(false);
			goB107.SetActive(false);
			goB108.SetActive(true);
			goB117.SetActive(false);			
		}
		else if ( GUIManager.IsLoadedGUI("UIMonsterEvolution") || GUIManager.IsLoadedGUI("UIMonsterComposition") )
		{
			goB104.SetActive(false);
			goB105.SetActive(false);
			goB106.SetActive(false);
			goB107.SetActive(false);
			goB108.SetActive(true);
			goB117.SetActive(false);			
		}
		else if ( GUIManager.IsLoadedGUI("UIMonsterCompositionConfirmation") )
		{
			goB104.SetActive(true);
			goB105.SetActive(false);
			goB106.SetActive(false);
			goB107.SetActive(false);
			goB108.SetActive(true);
			goB117.SetActive(false);			
		}
		else if ( GUIManager.IsLoadedGUI( "UIMonsterSell" ) )
		{
			swPos = new Vector3(0.0f, 300.0f, -10.0f);
			goB104.SetActive(true);
			goB105.SetActive(false);
			goB106.SetActive(false);
			goB107.SetActive(true);
			goB108.SetActive(true);
			goB117.SetActive(true);			
		}
		else
		{
			goB104.SetActive(false);
			goB105.SetActive(false);
			goB106.SetActive(false);
			goB107.SetActive(false);
			goB108.SetActive(false);
			goB117.SetActive(false);			
		}
		
		// The position is applied after the layout is chosen and passed to SetOriginalPos, so the
		// switch keeps the same base position as the one it was placed at.
		if (goDoubleTab != null)
		{
			goDoubleTab.transform.localPosition = swPos;
			if (csDoubleTab != null)
			{
				csDoubleTab.SetOriginalPos(goDoubleTab.transform.localPosition);		
			}		
		}		
	}
	
	/// <summary>
	/// Sets the shared flag to false (the right tab) before re-sorting, so the next Awake of this
	/// dialog opens on tab 1.
	/// </summary>
	private void OnSwRight()
	{
		if (csDoubleTab != null)
		{
			GUISortBehaviourButton.Sort_StoL = false;
			csDoubleTab.SelectTab(1);
			ChangeSort();
		}
	}
	
	/// <summary>
	/// Sets the shared flag to true (the left tab) before re-sorting, so the next Awake opens on
	/// tab 0.
	/// </summary>
	private void OnSwLeft()
	{
		if (csDoubleTab != null)
		{
			GUISortBehaviourButton.Sort_StoL = true;
			csDoubleTab.SelectTab(0);
			ChangeSort();
		}
	}
	
	/// <summary>
	/// Checks the list screens in a fixed order and acts only on the first whose instance and
	/// lastPanel are both set. Each branch sorts that list with MonsterManager.sortBehaviour,
	/// refreshes its icons and rebuilds the panel from the same list. The last four branches also
	/// require selectPanelMonster to be set.
	/// </summary>
	private void ChangeSort()
	{
		if ( GUIScreenMonsterCompositionListDLG.instance != null && GUIScreenMonsterCompositionListDLG.instance.lastPanel != null ) 
		{
			List<MonsterData>	list = GUIScreenMonsterCompositionListDLG.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );

			GUIScreenMonsterCompositionListDLG.instance.selectPanelMonster.AllBuild( list, null );

			EndressSort();
		}
		else if( GUIScreenEndlessPartySetListDLG.instance != null && GUIScreenEndlessPartySetListDLG.instance.lastPanel != null )
		{
			List<MonsterData>	list = GUIScreenEndlessPartySetListDLG.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenEndlessPartySetListDLG.instance.selectPanelMonster.AllBuild( list, null );	
			
			EndressSort();

			// When numNumberSelect is above zero, the list view is shifted with
			// ModifyListView(100, 0).
			if( MonsterManager.numNumberSelect> 0 )
			{
				GUIScreenEndlessPartySetListDLG.instance.ModifyListView(100.0f, 0.0f);
			}
		}
		else if ( GUIScreenMonsterPartyMonsterListDLG.instance != null && GUIScreenMonsterPartyMonsterListDLG.instance.lastPanel != null )
		{
			List<MonsterData>	list = GUIScreenMonsterPartyMonsterListDLG.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenMonsterPartyMonsterListDLG.instance.selectPanelMonster.AllBuild( list, null );	

			EndressSort();
		}
		else if ( GUIScreenMonsterSell.instance != null && GUIScreenMonsterSell.instance.lastPanel != null && GUIScreenMonsterSell.instance.selectPanelMonster != null )
		{
			List<MonsterData>	list = GUIScreenMonsterSell.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenMonsterSell.instance.selectPanelMonster.AllBuild( list, null );	
		}
		else if ( GUIScreenMonsterEvolution.instance != null && GUIScreenMonsterEvolution.instance.lastPanel != null && GUIScreenMonsterEvolution.instance.selectPanelMonster != null )
		{
			List<MonsterData>	list = GUIScreenMonsterEvolution.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenMonsterEvolution.instance.selectPanelMonster.AllBuild( list, null );	
		}
		else if ( GUIScreenMonsterList.instance != null && GUIScreenMonsterList.instance.lastPanel != null && GUIScreenMonsterList.instance.selectPanelMonster != null )
		{
			List<MonsterData>	list = GUIScreenMonsterList.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenMonsterList.instance.selectPanelMonster.AllBuild( list, null );	
		}
		else if ( GUIScreenMonsterComposition.instance != null && GUIScreenMonsterComposition.instance.lastPanel != null && GUIScreenMonsterComposition.instance.selectPanelMonster != null )
		{
			List<MonsterData>	list = GUIScreenMonsterComposition.instance.lastPanel;

			MonsterManager.SortMonsterData( list, MonsterManager.sortBehaviour ) ;
			MonsterManager.IconSetMonsterData( list, MonsterManager.sortBehaviour, true );
			
			GUIScreenMonsterComposition.instance.selectPanelMonster.AllBuild( list, null );	
		}
	}

	/// <summary>
	/// Acts only while the endless stage-select GUI is loaded; it fetches the party-set dialog by
	/// name and calls ResetCrapOnTop on its component.
	/// </summary>
	void EndressSort()
	{
		if ( GUIManager.IsLoadedGUI("UIStageSelectEndless") )
		{
			GameObject go = GUIManager.GetDialog("UIEndlessPartySetListDLG");
			GUIScreenEndlessPartySetListDLG csd = go.GetComponent<GUIScreenEndlessPartySetListDLG>() ;
			if ( csd != null )
				csd.ResetCrapOnTop( );
		}
	}
	
	/// <summary>
	/// Only forwards to the base dialog's Update.
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}

}
