/*
 * Shows one monster in a list and opens its information on a long press. OnTouchBegan publishes
 * the monster to MonsterManager.monsterDataInformation, stamps the time and arms a one-shot flag.
 * Once the hold passes MonsterManager.informationDisplayTime and information is not disabled,
 * OnTouchMoved checks TouchDistance, ends and drops the touch, and opens either the album screen
 * or a dialog, as showAlbumInformation chooses.
 */
using UnityEngine;

public class GUIListPartMonsterA : GUIListPart
{
	private			MonsterData 					monster_ ;
	
	/// <summary>
	/// モンスターの情報を持つ
	/// </summary>
	/// <value>The monster data.</value>
	public MonsterData monster
	{
		get { return monster_; }
		set { monster_ = value; }
	}
	
	/// <summary>
	/// 情報表示を禁止する場合にオンにしてください（デフォルトはオフ）
	/// </summary>		
	[SerializeField]
	private			bool							disableInformation_ = false ;
	/// <summary>
	/// 情報を表示しない
	/// </summary>
	/// <value><c>true</c> if disable information; otherwise, <c>false</c>.</value>	
	public bool disableInformation
	{
		get { return disableInformation_; }
		set { disableInformation_ = value; }
	}
	[SerializeField]
	private			bool							showAlbumInformation_ = false ;
	public bool showAlbumInformation
	{
		get { return showAlbumInformation_; }
		set { showAlbumInformation_ = value; }
	}
	
	/// <summary>
	/// ユニークID
	/// </summary>
	[SerializeField]
	private			int								uniqueID_ = 0 ;
	public	int										uniqueID
	{
		get { return uniqueID_; }
		set {
			if( value != uniqueID_ ){
				uniqueID_ = value ;
				
			}
		}
	}
	
	
	
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected void Start ()
	{
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI ()
	{
		// This reads the monster's unique ID, not this part's uniqueID field; a negative value
		// skips the base display.
		if( monster.uniqueID < 0 )
		{
			return;
		}
		
		base.ShowGUI ();
	}
	
	public override void UpdateShowCard ()
	{
	}

	protected override void Update ()
	{
		base.Update ();
		
	}
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		MonsterManager.monsterDataInformation = monster_;
		
		// Real time ignores Time.timeScale, so the hold still counts while the game is paused or
		// slowed.
		touchStartTime			= Time.realtimeSinceStartup ;
		_showInfomode			= true ;

		base.OnTouchBegan (touch, pos);
	}

	float touchStartTime ;
	bool _showInfomode ;
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		// Example: with informationDisplayTime 0.5 and a touch begun at 10.0, the first move after
		// 10.5 runs this check.
		if( !disableInformation && _showInfomode && Time.realtimeSinceStartup > ( touchStartTime + MonsterManager.informationDisplayTime ) && _showInfomode == true ) 
		{
			if( TouchDistance(pos))
			{
				OnTouchEnded(touch, pos,false);
				GUIManager.RemoveTouch(touch);
				ShowInformation ();
			}
			// The flag clears even when TouchDistance fails, so each touch gets one check; the
			// next OnTouchBegan re-arms it.
			_showInfomode = false ;
		}
		
		base.OnTouchMoved (touch, pos);
	}
	
	private void ShowInformation()
	{
		// The info page gets the monster in both branches; the dialog branch also gives it to the
		// dialog.
		GUIScreenMonsterInfoPage.monsterView = monster;
		if (showAlbumInformation) {
			GUIMain.ReqScreen("UIMonsterInformationAlbum", true);
		} else {
			GUIScreenMonsterInfoDLG.monsterView = monster;
			GUIMain.ShowCommonDialog (null, "UIMonsterInformationDLG", true);
		}
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}
}
