/*
 * Drives a screen that shows shake-monster information. ShowGUI first walks the screen's hierarchy
 * to cache the description button and panel. It then records the triangle marker's resting local
 * position, starts an endless back-and-forth tween of that marker, and may open a reward popup.
 * The description button moves the panel between two x positions and swaps the button sprite, with
 * a two-value page state tracking which side is showing. When the reward popup closes it calls
 * back by message name, which destroys it and hides the dialog barrier shown with it.
 */
using UnityEngine;

public class GUIScreenShakeMonsterInformation : GUIScreen {
	private GUIScreenShakeMonsterInformation.eMonsterInfoPage m_ePageNow;
	private exSprite descriptionBtn;
	private exSpriteFont descriptionName;
	private GameObject monsterDescription;
	
	[SerializeField] private GameObject triMarker;
    [SerializeField] private float triMarkerAnimToTargetTime = 1f;
    [SerializeField] private iTween.EaseType triMarkerAnimToTargetEaseType;
    [SerializeField] private float triMarkerAnimToBaseTime = 1f;
    [SerializeField] private iTween.EaseType triMarkerAnimToBaseEaseType;
    [SerializeField] private Vector3 triMarkerAnimPositionAdd;
    private Vector3 triMarkerAnimPositionBase;
	private Vector3 triMarkerAnimPositionTarget;
	private GameObject PopupObject = null;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no screen of this type exists.
	/// </summary>
	public static GUIScreenShakeMonsterInformation instance = null;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}
	
	protected void OnDestroy()
	{
		instance = null;
	}

	private enum eMonsterInfoPage {
		PAGE_0,
		PAGE_1,
	}

	public override void ShowGUI()
	{
		base.ShowGUI ();
		GUIFace.HideLocator(false);
		init();

		// Base and target must be captured before the first tween starts, since phase 1 returns to
		// the base and phase 0 moves to base plus triMarkerAnimPositionAdd.
		triMarkerAnimPositionBase = triMarker.transform.localPosition;
		triMarkerAnimPositionTarget = triMarker.transform.localPosition + triMarkerAnimPositionAdd;
		
		StartTriMarkerAnim(0);

		CheckRewardListItemGet();
	}

	public override void HideGUI()
	{
		base.HideGUI ();
	}

	protected override void Update()
	{
		base.Update();
	}

	public void screenReturnBtn()
	{
		GUIMain.BackScreen(true);
	}

	private void UIHelp()
	{
		if(GUITitle.instance.checkTitleHelp())
		{
			GUITitle.instance.ButtonHelp();
		}
	}

	/// <summary>
	/// Flips between the two pages, and the page state starts as PAGE_0, so the first press sets
	/// PAGE_1 with the panel at world x 0. The next press moves the panel back to x -700 and clears
	/// descriptionName. This depends on ShowGUI having already found MonsterDescription.
	/// </summary>
	public void ButtonMonsterInfoChangePage(GUICollider _push) {
		Vector3 pos;
		if(m_ePageNow == eMonsterInfoPage.PAGE_0) {
			m_ePageNow = eMonsterInfoPage.PAGE_1;
			if(descriptionBtn != null) {
				Ex2DUtil.ChangeSpriteExSprite(descriptionBtn, "CommonUI01_btn_close4");
			}
			
			pos = monsterDescription.transform.position;
			pos.x = 0.0f;
			monsterDescription.transform.position = pos;
		}
		else {
			m_ePageNow = eMonsterInfoPage.PAGE_0;
			if(descriptionBtn != null) {
				Ex2DUtil.ChangeSpriteExSprite(descriptionBtn, "CommonUI01_btn_description");
			}
			if(descriptionName != null) {
				descriptionName.text = string.Empty;
			}
			
			pos = monsterDescription.transform.position;
			pos.x = -700f;
			monsterDescription.transform.position = pos;
		}
	}
	private void init(){
		InitChild(this.transform);
	}
	
	/// <summary>
	/// Searches depth-first, checking children before the node itself, and each match overwrites
	/// the field, so if several objects share a name the last one visited is kept.
	/// </summary>
	private void InitChild(Transform shakeMonsterInformationChild)
	{
		foreach (Transform shakeMonsterInformationChildTransform in shakeMonsterInformationChild) {
			InitChild(shakeMonsterInformationChildTransform);
		}
		if (shakeMonsterInformationChild.name == "DescriptionBtn"){
			descriptionBtn = shakeMonsterInformationChild.GetComponent<exSprite>();
		}
		else if (shakeMonsterInformationChild.name == "MonsterDescription"){
			monsterDescription = shakeMonsterInformationChild.gameObject;
		}
	}

	/// <summary>
	/// Each tween's onComplete calls this method again on this object with the other phase, so
	/// phase 0 moves to the target, phase 1 returns to the base, and the cycle repeats without end.
	/// Any other phase value does nothing.
	/// </summary>
	private void StartTriMarkerAnim(int InPhase)
    {
        switch (InPhase)
        {
            case 0:
                iTween.MoveTo(triMarker,
                        iTween.Hash(
                            "x", triMarkerAnimPositionTarget.x,
                            "y", triMarkerAnimPositionTarget.y,
							"z", triMarkerAnimPositionTarget.z,
                            "time", triMarkerAnimToTargetTime,
                            "islocal", true,
                            "easetype", triMarkerAnimToTargetEaseType,
                            "onComplete", "StartTriMarkerAnim",
                            "oncompleteparams", 1,
                            "onCompleteTarget", this.gameObject
                        )
                    );
                break;
            case 1:
                iTween.MoveTo(triMarker,
                        iTween.Hash(
                            "x", triMarkerAnimPositionBase.x,
                            "y", triMarkerAnimPositionBase.y,
							"z", triMarkerAnimPositionBase.z,
                            "time", triMarkerAnimToBaseTime,
                            "islocal", true,
                            "easetype", triMarkerAnimToBaseEaseType,
                            "onComplete", "StartTriMarkerAnim",
                            "oncompleteparams", 0,
                            "onCompleteTarget", this.gameObject
                        )
                    );
                break;
        }
    } 

	/// <summary>
	/// Offers the reward only when arriving from the UIMShakeTop screen, and checks only the first
	/// result detail. The popup is told to send ClosePriceGetDialog to this object when it closes.
	/// </summary>
	private void CheckRewardListItemGet()
	{
		if(GUIMain.GetBeforeUIName() != "UIMShakeTop")
		{
			return;
		}

		if(masterDataManager.Instance.shakeData.shakeMonsterResultDetails.Length <= 0)
		{
			return;
		}

		ShakeMonsterRewardListItem shakeMonsterRewardListItem = masterDataManager.Instance.shakeData.shakeMonsterResultDetails[0].CheckReward();

		if(shakeMonsterRewardListItem == null)
		{
			return;
		}

		PopupObject = GUIManager.LoadCommonGUI("PriceGet/GUIViewShakePriceGet", base.gameObject);
		GUIViewShakePriceGet viewShakePriceGet = PopupObject.GetComponent<GUIViewShakePriceGet>();
		
		viewShakePriceGet.shakeMonsterRewardListItem = shakeMonsterRewardListItem;
		viewShakePriceGet.CloseSendMessageObject = this.gameObject;
		viewShakePriceGet.CloseSendMessage = "ClosePriceGetDialog";		
		
		GUIManager.ShowGUI("ListViewDialogBarrier");
	}
	
	/// <summary>
	/// The null check makes repeated close messages do nothing, so the barrier is hidden only once.
	/// </summary>
	private void ClosePriceGetDialog()
	{
		if(PopupObject != null)
		{
			UnityEngine.GameObject.Destroy (PopupObject);
			PopupObject = null;
			
			GUIManager.HideGUI ("ListViewDialogBarrier");
		}
	}
}
