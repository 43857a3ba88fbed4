/*
 * Shows the stage result by copying the stage name, gold and experience from GameManager into
 * three text labels once, during Awake. Its end button returns to world select and then resets
 * GameManager's data.
 */
using UnityEngine;

public class GUIScreenGameResult : GUIScreen
{
	public static GUIScreenGameResult instance;
	private exSpriteFont stageName;
	private exSpriteFont goldFont;
	private exSpriteFont expFont;
	
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
		// The labels are filled only here, so values that change after this screen wakes up are
		// not shown.
		setResultData();	// Init Data
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	private void setResultData(){
		// Searches only two levels deep (children and grandchildren), and each label is bound
		// once; a later duplicate name is ignored.
		foreach( Transform tran in gameObject.transform )
		{
			foreach( Transform child in tran ){
				if( stageName==null && child.name=="stageTitleName" ){
					stageName = child.GetComponent<exSpriteFont>();
					stageName.text = GameManager.instance.StageName;
					
				}else if( goldFont==null && child.name=="stageGoldNum" ){
					goldFont = child.GetComponent<exSpriteFont>();
					goldFont.text = GameManager.instance.GetGoldNum.ToString();
				}else if( expFont==null && child.name=="stageExpNum" ){
					expFont = child.GetComponent<exSpriteFont>();
					expFont.text = GameManager.instance.GetExpNum.ToString();
				}
			}
		}
	}
	
	// Call By Button
	private void btnEvenGameResultEnd(){
		// The screen change is requested before the reset.
		GUIMain.ConnectReqScreenWorldSelect();
		
		// Init Data
		GameManager.instance.initData();
	}
}
