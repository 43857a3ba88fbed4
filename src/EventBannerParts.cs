/*
 * Shows one event banner inside a list. Awake caches the GUICollider on this object, and
 * InitChild, given each child transform, caches objects and text components by the child names
 * OpenIcon, DateTime, Condition and OnlyTime. SetItem then works only through those cached
 * references: it sets the condition text, hides either the time-only or the date-time group, and
 * passes the item's callback target and method name to the collider. SetItem therefore needs those
 * children found first; a null item leaves the part unchanged.
 */
using UnityEngine;

public class EventBannerParts : GUIListPart {
	
	public class BannerItem
	{
		public bool OpenStatus;
		public int Time;
		public GameObject CallBackClass;
		public string MethodToInvoke;
	}
	
	private GameObject			m_OpenIconObj;
	private GameObject			m_OnlyTimeObj;
	private GameObject			m_DateTimeObj;
	private GameStringsFont		m_ConditionFont;
	private GameStringsFont		m_OnlyTimeFont;				// @時間のみの場合
	private GameStringsFont		m_DateTimeFont;				// 日にちも表示する場合 
	
	private BannerItem			m_MyBannerItem;				// 自分のアイテムデータ
	
	private GUICollider			m_Collider;

	
	protected override void Awake ()
	{
		base.Awake ();
		
		m_Collider = gameObject.GetComponent<GUICollider>();
	}
	
	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
		
		if( tran.name == "OpenIcon" )
		{
			m_OpenIconObj = tran.gameObject;
		}
		else if( tran.name == "DateTime" )
		{
			m_DateTimeObj = tran.gameObject;
			m_DateTimeFont = tran.FindChild("Time").GetComponent<GameStringsFont>();
		}
		else if( tran.name == "Condition" )
		{
			m_ConditionFont = tran.GetComponent<GameStringsFont>();
		}
		else if( tran.name == "OnlyTime" )
		{
			m_OnlyTimeObj = tran.gameObject;
			m_OnlyTimeFont = tran.GetComponent<GameStringsFont>();
		}
	}

	
	
	/** バナーのアイテムデータを表示する */
	public void SetItem( BannerItem Item )
	{
		
		// このパーツにはアイテムデータがnullできます。
		if(null == Item ){ return; }
		
		// 開催状況
		if( Item.OpenStatus)
		{
			m_ConditionFont.text = "終了まで";
		}
		else
		{
			m_ConditionFont.text = "開催まで";
			m_OpenIconObj.SetActive(false);
		}
		
		// @時間しか表示しない場合
		if( Item.Time < 172800)
		{
			// An item whose Time is below 172800 hides the date-time group and fills the time-only
			// text; any other value hides the time-only group and fills the date-time text.
			m_DateTimeObj.SetActive(false);
			m_OnlyTimeFont.text = "12:34";
		}
		// 日にちと時間表示する場合
		else
		{
			m_OnlyTimeObj.SetActive(false);
			m_DateTimeFont.text = "２";
		}
		
		// コールバック
		if( m_Collider != null)
		{
			m_Collider.CallBackClass  = Item.CallBackClass;
			m_Collider.MethodToInvoke = Item.MethodToInvoke;
		}

		
		
		m_MyBannerItem = Item;
	}
}
