/*
 * Shows one row of the endless dungeon history list. ShowGUI fills the time text, the reached
 * floor number and a dungeon-type sprite from historyData, and does nothing beyond the base call
 * while historyData is null. Assigning the public historyData field does not redraw the row,
 * unlike the colosseumData setter, so ShowGUI has to be called after setting it. Select opens the
 * team view dialog and hands it the same history entry.
 */
using UnityEngine;

public class GUIListPartsEndlesDungeonHistory : GUIListPart
{
	private ColosseumData	_colosseumData = null;
	public EndlessDungeonHistoryListItem historyData;

	private GameObject monsterIcon		= null;
	private exSpriteBorder exsbWindow	= null;
	
	private GameStringsFont lvText		= null;
	private GameStringsFont lastTimeText= null;
	private GameStringsFont nameTextFont= null;
	private GameStringsFont hpText		= null;
	private GameStringsFont atkText		= null;

	private GameStringsFont m_day = null;
	private exSpriteFont m_score_val = null;
	private GameObject m_sprite_dungeon_typeA = null;
	private GameObject m_sprite_dungeon_typeB = null;

	public ColosseumData colosseumData { 
		get { return _colosseumData; }
		set { _colosseumData = value; ShowGUI(); }
	}
	/// <summary>
	/// Each reference is bound from the first child with its name. ShowGUI toggles both type
	/// sprites directly whenever historyData is set, so both named children are expected under the
	/// row.
	/// </summary>
	protected override void InitChild(Transform tran)			{	base.InitChild(tran);
		if(m_day == null && tran.name == "Time")
		{
			m_day = tran.GetComponent<GameStringsFont>();
		}
		else if(m_score_val == null && tran.name == "ScoreVal")
		{
			m_score_val = tran.GetComponent<exSpriteFont>();
		}
		else if(m_sprite_dungeon_typeA == null && tran.name == "sprite_dungeon_typeA")
		{
			m_sprite_dungeon_typeA = tran.gameObject;
		}
		else if(m_sprite_dungeon_typeB == null && tran.name == "sprite_dungeon_typeB")
		{
			m_sprite_dungeon_typeB = tran.gameObject;
		}
	}
	
	protected Vector2	nowPostion;
	protected Vector2	beganPostion;
	
	public virtual void	ShowGUI()
	{	
		base.ShowGUI();

		if(historyData == null)
		{
			return;
		}
		
		if(m_day != null)
		{
			m_day.text = historyData.Time;
		}

		if(m_score_val != null)
		{
			m_score_val.text = historyData.Floor.ToString();
		}
		
		// Floor 30 or below shows type A, and 31 to 60 shows type B. For example, floor 45 fails
		// the first test and passes the second. A floor above 60 leaves both sprites as they were.
		if(historyData.Floor <= 30)
		{
			m_sprite_dungeon_typeA.SetActive(true);
			m_sprite_dungeon_typeB.SetActive(false);
		}
		else if(historyData.Floor <= 60)
		{
			m_sprite_dungeon_typeA.SetActive(false);
			m_sprite_dungeon_typeB.SetActive(true);
		}
	}
	
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{	
		if (!activeCollider) 
		{
			return;
		}
		nowPostion		= pos;
		beganPostion	= pos;
		base.OnTouchBegan(touch, pos);
	}
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{	
		if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
	}
	
	protected void Update()
	{
	}
	
	protected override void OnDestroy()
	{ 
		base.OnDestroy ();
	}

	public void Select()
	{
		// The dialog is looked up by object name right after it is shown, so the name shown and
		// the name passed to Find must match for the history entry to reach it.
		GUIMain.ShowCommonDialog(null, "EndlesDungeonTeamViewDialog", true);

		GUIDialogEndlesDungeonTeamView dialog
			= GameObject.Find ("EndlesDungeonTeamViewDialog").GetComponent<GUIDialogEndlesDungeonTeamView>();

		if(dialog != null)
		{
			dialog.HistoryData = historyData;
		}
	}
}
