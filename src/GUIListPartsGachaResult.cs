using UnityEngine;

/// <summary>
/// Shows a gacha result. ShowGUI loads the UIGachaResult_Item common GUI under this object and
/// shows it. It then uses GUIGachaMain.LastGachaList to show the normal or rare command panel, and
/// finally hides goPanelNormal. Assigning Dummy triggers ShowGUI. On the first Update, the loaded
/// result object is moved up once.
/// </summary>
public class GUIListPartsGachaResult : GUIListPart {


	/// <summary>
	/// Backing value for Dummy. Setting it matters only because the setter calls ShowGUI.
	/// </summary>
	int	_dummy;

	// 上パネル
	public GameObject   goPanelNormal;
	// 下コマンド
	public GameObject   goNormal;
	public GameObject   goRare;

	public GameStringsFont  V_N_POINT_1;
	public GameStringsFont  V_N_POINT_10;
	public GameStringsFont  V_N_AVAILABLE;

	public GameStringsFont  V_R_POINT_1;
	public GameStringsFont  V_R_POINT_10;
	public GameStringsFont  V_R_AVAILABLE;

	GUIGachaResultItem	m_pResultObj;
	/// <summary>
	/// Starts false and is set on the first Update, so the position shift happens at most once.
	/// </summary>
	bool                m_bOnce;

	protected Vector2 nowPostion;
	protected Vector2 beganPostion;

	public int Dummy
	{
		get{ return _dummy; }
		set{
			_dummy = value;
			ShowGUI();
		}
	}

	//----------------------------------------------

	protected override void InitChild(Transform tran) {
		base.InitChild(tran);
	}

	/// <summary>
	/// Declared virtual rather than override, so a call through a GUIListPart reference runs the
	/// base ShowGUI instead of this one.
	/// </summary>
	public virtual void ShowGUI()
	{
		base.ShowGUI ();

		// -->
		// リザルトウインドウ表示
		GameObject obj = GUIManager.LoadCommonGUI( "GachaResult/UIGachaResult_Item", gameObject );
		// If loading fails, m_pResultObj stays null and the shift in Update is skipped.
		if( obj != null )
		{
			m_pResultObj = obj.GetComponent<GUIGachaResultItem>();
			m_pResultObj.ShowGUI();
		}
		// <--

		// 最後に実施したガチャ
		GachaList _gList = null;
		if( GUIGachaMain.LastGachaList != null )
		{
			_gList = GUIGachaMain.LastGachaList;
		}
		// With no last gacha, it returns early: both command panels and goPanelNormal are left as
		// they were.
		if( _gList == null ) {
			return ;
		}

		// 通常かレアか
		if( goNormal != null && goRare != null ) {
			// Both panels are hidden first, so a category other than normal or rare leaves both
			// hidden.
			goNormal.SetActive( false );
			goRare.SetActive( false ) ;
			if( _gList.GachaCategory == (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL ) {
				goNormal.SetActive( true ); 
			}else 
			if( _gList.GachaCategory == (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE ) {
				goRare.SetActive( true ); 
			}
		}

		if( V_N_POINT_1 != null )		{
		}
		if( V_N_POINT_10 != null )		{
		}
		if( V_N_AVAILABLE != null )		{
		}

		if( V_R_POINT_1 != null )		{
		}
		if( V_R_POINT_10 != null )		{
		}
		if( V_R_AVAILABLE != null )		{
		}

		// goPanelNormal is used without a check, so it must be assigned.
		goPanelNormal.SetActive( false );
	}

	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		
		nowPostion = pos;
		beganPostion = pos;
		
		Debug.Log ("touchStart");
		base.OnTouchBegan (touch, pos);

		Debug.Log ("touchEnd");
	}

	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
			Debug.Log ("GUILIstPartsProfile::OnTouchEnded()");
		}
	}

	protected override void Update () {
		base.Update();

		// If the first Update runs before ShowGUI has loaded the result object, the flag is still
		// set and the object is never shifted.
		if( !m_bOnce )
		{
			m_bOnce = true;
			// 前詰めのため
			if( m_pResultObj != null ) {
				Vector3 v = m_pResultObj.transform.localPosition;
				// Example: a local y of -50 becomes 150.
				v.y += 200.0f;
				m_pResultObj.transform.localPosition = v;
			}
			
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	public enum ePROFILETYPE : int
	{
		NORMAL = 0,
		SELF_ORANGE = 1,
	}

}
