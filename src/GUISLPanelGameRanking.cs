/*
 * Shows a scrollable ranking list with a title and a close button, each picked from the selected
 * dungeon type and the ranking's rank and score type. Awake caches the frame's child objects, sets
 * up the close-button scale tween and creates two clip objects. AllBuild then places one row per
 * entry and hides the player's own row. Update plays the close tween once that row's slide effect
 * has ended, re-shows the row when the ranking window opens, and on its first pass turns on one
 * title. The flags isBtnClosePlayed, isSet and isInit make each of these one-shot steps run a
 * single time.
 */
using System;
using UnityEngine;

public class GUISLPanelGameRanking : GUISelectPanelBSPartsUD
{

	public GUISLPanelGameRanking()
	{
	}

	protected override void Awake()
	{
		// AllBuild reads both spacings: verticalMargin widens the row pitch and verticalBorder
		// pads the top and bottom of the list.
		this.verticalBorder = 8f;
		this.verticalMargin = 8f;
		base.Awake();
		foreach (Transform child in base.transform)
		{
			if (child.name == "ListPanelFrameS")
			{
				this.goListPanelFrameS = child.gameObject;
				if (this.goListPanelFrameS != null)
				{
					this.sprListPanelFrameS = this.goListPanelFrameS.GetComponent<exSprite>();
				}
				foreach (Transform frameChild in child)
				{
					if (frameChild.name == "SPR_TITLE")
					{
						this.spTitle = frameChild.gameObject.GetComponent<exSprite>();
					}
					if (frameChild.name == "SPR_ENDLESS_TITLE_WORLD")
					{
						this.goEndlessTitleWorld = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_ENDLESS_TITLE_FRIEND")
					{
						this.goEndlessTitleFriend = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_EVENT_TITLE")
					{
						this.goEventTitle = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_EVENT_TITLE_SCORE_WORLD")
					{
						this.goEventTitleScoreWorld = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_EVENT_TITLE_SCORE_FRIEND")
					{
						this.goEventTitleScoreFriend = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_EVENT_TITLE_KNOCK_WORLD")
					{
						this.goEventTitleKnockWorld = frameChild.gameObject;
					}
					if (frameChild.name == "SPR_EVENT_TITLE_KNOCK_FRIEND")
					{
						this.goEventTitleKnockFriend = frameChild.gameObject;
					}
					if (frameChild.name == "BtnCloseL")
					{
						// Both close buttons are cached, but only one gets the tween: this button
						// outside endless dungeons, BtnCloseEndless inside them. They share
						// twBtnCloseL, and Update plays it on the matching object.
						this.goBtnCloseL = frameChild.gameObject;
						if (this.goBtnCloseL != null)
						{
							if (!GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
							{
								this.twBtnCloseL = this.goBtnCloseL.GetComponent<iTweenEx>();
								this.twBtnCloseL.Clear();
								// Spring-eased scale to (1, 1) over 0.3 seconds; the callback then
								// resets the collider's stored scale to match.
								this.twBtnCloseL.Add(iTween.Hash(new object[]
								{
									"x",
									1f,
									"y",
									1f,
									"time",
									0.3,
									"easeType",
									"spring"
								}), iTweenEx.iTweenType.ScaleTo);
								this.twBtnCloseL.CallBack = new Action<GameObject>(this.BtnCloseCallBack);
							}
						}
					}
					if (frameChild.name == "BtnCloseEndless")
					{
						this.goBtnCloseEndless = frameChild.gameObject;
						if (this.goBtnCloseEndless != null)
						{
							if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
							{
								this.twBtnCloseL = this.goBtnCloseEndless.GetComponent<iTweenEx>();
								this.twBtnCloseL.Clear();
								this.twBtnCloseL.Add(iTween.Hash(new object[]
								{
									"x",
									1f,
									"y",
									1f,
									"time",
									0.3,
									"easeType",
									"spring"
								}), iTweenEx.iTweenType.ScaleTo);
								this.twBtnCloseL.CallBack = new Action<GameObject>(this.BtnCloseCallBack);
							}
						}
					}
					if (frameChild.name == "RankingViewMaxBorder")
					{
						this.goRankingViewMaxBorder = frameChild.gameObject;
						// Shown at once here, and Update shows it again while the ranking window
						// is open if anything has hidden it.
						this.goRankingViewMaxBorder.SetActive(true);
					}
				}
			}
		}
		// Two clip objects are created, one for the top edge and one for the bottom edge of the
		// list view; Update sets their positions every frame.
		this.goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", base.gameObject);
		this.csUPClip = this.goUPClip.GetComponent<DrawClip>();
		this.goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", base.gameObject);
		this.csDWClip = this.goDWClip.GetComponent<DrawClip>();
	}

	private void BtnCloseCallBack(GameObject go)
	{
		// Stores the tween's final scale of 1 as the collider's original scale, so later scale
		// changes start from the size the tween left.
		GUICollider buttonCollider = go.GetComponent<GUICollider>();
		if (buttonCollider != null)
		{
			buttonCollider.originalScale = new Vector3(1f, 1f, 1f);
		}
	}

	protected override void Update()
	{
		// When the player has a row, the close button waits for that row's slide effect to finish.
		// Without one (empty list or iPlayerIndex still -1), it plays on the first frame.
		if (this.partObjs.Count > 0 && this.iPlayerIndex >= 0)
		{
			GUIListPartsGameRanking playerRow = (GUIListPartsGameRanking)this.partObjs[this.iPlayerIndex];
			if (playerRow != null && playerRow.IsEndSlideEfc())
			{
				if (!this.isBtnClosePlayed)
				{
					this.isBtnClosePlayed = true;
					if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
					{
						this.twBtnCloseL.Play(this.goBtnCloseEndless);
					}
					else
					{
						this.twBtnCloseL.Play(this.goBtnCloseL);
					}
				}
			}
		}
		else if (!this.isBtnClosePlayed)
		{
			this.isBtnClosePlayed = true;
			if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
			{
				this.twBtnCloseL.Play(this.goBtnCloseEndless);
			}
			else
			{
				this.twBtnCloseL.Play(this.goBtnCloseL);
			}
		}
		base.Update();
		// The frame is put back at Y = -44 every frame after base.Update has run.
		Util.SetY(this.goListPanelFrameS.transform, -44f);
		float z;
		// With no rows the clip depth falls back to 1000; otherwise it is the first row's world Z
		// plus 1.
		if (this.partObjs.Count >= 1)
		{
			z = this.GetOnePart(0).transform.position.z;
		}
		else
		{
			z = 1000f;
		}
		// Each clip sits 4 units outside its edge of the view rect; 40 is passed as the last
		// value.
		this.csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, this.ListWindowViewRect.yMax + 4f, z + 1f, 40f);
		this.csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, this.ListWindowViewRect.yMin - 4f, z + 1f, 40f);
		if (CMDGameRanking.IsWindowOpened() && !this.goRankingViewMaxBorder.activeSelf)
		{
			this.goRankingViewMaxBorder.SetActive(true);
		}
		// Runs once the ranking window reports open: the player's row, hidden in AllBuild so it
		// can slide in, is activated here.
		if (CMDGameRanking.IsWindowOpened() && !this.isSet)
		{
			this.isSet = true;
			if (this.partObjs.Count > 0 && this.iPlayerIndex >= 0)
			{
				GUIListPartsGameRanking playerRow = (GUIListPartsGameRanking)this.partObjs[this.iPlayerIndex];
				if (playerRow != null && playerRow.UseSlideEfc)
				{
					this.partObjs[this.iPlayerIndex].gameObject.SetActive(true);
				}
			}
		}
		// Title setup runs on the first Update only. Every title is hidden first, then at most one
		// is shown: event dungeons pick score or knock × world or friend, endless dungeons pick
		// world or friend, and any other dungeon swaps the sprite on spTitle.
		if (!this.isInit)
		{
			this.isInit = true;
			this.spTitle.gameObject.SetActive(false);
			this.goEndlessTitleWorld.SetActive(false);
			this.goEndlessTitleFriend.SetActive(false);
			this.goEventTitle.SetActive(false);
			this.goEventTitleScoreWorld.SetActive(false);
			this.goEventTitleScoreFriend.SetActive(false);
			this.goEventTitleKnockWorld.SetActive(false);
			this.goEventTitleKnockFriend.SetActive(false);
			if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
			{
				this.goEventTitle.SetActive(true);
				CMDGameRanking.SCORE_TYPE scoreType = CMDGameRanking.ScoreType;
				if (scoreType != CMDGameRanking.SCORE_TYPE.SCORE)
				{
					if (scoreType == CMDGameRanking.SCORE_TYPE.KNOCK)
					{
						CMDGameRanking.RANK_TYPE rankType = CMDGameRanking.RankType;
						if (rankType != CMDGameRanking.RANK_TYPE.WORLD)
						{
							if (rankType == CMDGameRanking.RANK_TYPE.FRIEND)
							{
								this.goEventTitleKnockFriend.SetActive(true);
							}
						}
						else
						{
							this.goEventTitleKnockWorld.SetActive(true);
						}
					}
				}
				else
				{
					CMDGameRanking.RANK_TYPE rankType = CMDGameRanking.RankType;
					if (rankType != CMDGameRanking.RANK_TYPE.WORLD)
					{
						if (rankType == CMDGameRanking.RANK_TYPE.FRIEND)
						{
							this.goEventTitleScoreFriend.SetActive(true);
						}
					}
					else
					{
						this.goEventTitleScoreWorld.SetActive(true);
					}
				}
			}
			else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ENDLESS_NORMAL))
			{
				CMDGameRanking.RANK_TYPE rankType = CMDGameRanking.RankType;
				if (rankType != CMDGameRanking.RANK_TYPE.WORLD)
				{
					if (rankType == CMDGameRanking.RANK_TYPE.FRIEND)
					{
						this.goEndlessTitleFriend.SetActive(true);
					}
				}
				else
				{
					this.goEndlessTitleWorld.SetActive(true);
				}
			}
			else
			{
				this.spTitle.gameObject.SetActive(true);
				string newSpriteKey = string.Empty;
				CMDGameRanking.RANK_TYPE rankType = CMDGameRanking.RankType;
				if (rankType != CMDGameRanking.RANK_TYPE.WORLD)
				{
					if (rankType == CMDGameRanking.RANK_TYPE.FRIEND)
					{
						newSpriteKey = "GameRanking01_quest_ranking_title_friend_ranking";
					}
				}
				else
				{
					newSpriteKey = "GameRanking01_quest_ranking_title_world_ranking";
				}
				// A rank type that is neither WORLD nor FRIEND leaves the key empty, so spTitle
				// keeps whatever sprite it already had.
				if (newSpriteKey != string.Empty)
				{
					Ex2DUtil.ChangeSpriteExSprite(this.spTitle, newSpriteKey);
				}
			}
		}
	}

	public void AllBuild(DungeonRankingListItem[] dtl)
	{
		this.InitBuid();
		// A null list returns right after InitBuid, so no rows are placed and iPlayerIndex is
		// unchanged.
		if (dtl == null)
		{
			return;
		}
		this.partsCount = dtl.Length;
		if (this.selectCollider != null)
		{
			userData userDataInfo = masterDataManager.Instance.userDataInfo;
			// The first entry whose UserId equals the signed-in user's ID becomes the player's
			// row; later matches are ignored.
			for (int i = 0; i < dtl.Length; i++)
			{
				if (dtl[i].UserId == userDataInfo.UserId)
				{
					this.iPlayerIndex = i;
					break;
				}
			}
			// Rows are centred on zero. For example, collider height 60 and margin 8 give a pitch
			// of 68. With 3 entries the height is 3·68 + 16 = 220, the first row sits at 110 − 8 −
			// 34 = 68, and the next rows sit at 0 and −68.
			float pitch = this.selectCollider.height + this.verticalMargin;
			float listHeight = this.partsCount * pitch + this.verticalBorder * 2f;
			float rowY = listHeight / 2f - this.verticalBorder - pitch / 2f;
			int partIndex = 0;
			foreach (DungeonRankingListItem data in dtl)
			{
				GameObject partObject = this.AddBuidPart();
				partObject.name = partIndex.ToString();
				partObject.transform.localPosition = new Vector3(-8f, rowY, -5f);
				GUIListPartsGameRanking listPart = partObject.GetComponent<GUIListPartsGameRanking>();
				if (listPart != null)
				{
					// The player's row starts inactive and flagged for the slide effect; Update
					// activates it once the window opens.
					if (partIndex == this.iPlayerIndex)
					{
						listPart.UseSlideEfc = true;
						listPart.gameObject.SetActive(false);
					}
					listPart.Data = data;
				}
				rowY -= pitch;
				partIndex++;
			}
			this.height = listHeight;
			this.InitMinMaxLocation();
			// With no matching row, selection falls back to the top row.
			this.SetSelectedIndex(Mathf.Max(this.iPlayerIndex, 0));
		}
	}

	private void OnClickedClose()
	{
		// Every row is deactivated before the dialog is closed.
		if (this.partObjs != null)
		{
			foreach (GUIListPartBS listPart in this.partObjs)
			{
				listPart.gameObject.SetActive(false);
			}
		}
		CMDGameRanking.Close();
	}

	private GameObject goListPanelFrameS;

	private exSprite sprListPanelFrameS;

	private GameObject goUPClip;

	private DrawClip csUPClip;

	private GameObject goDWClip;

	private DrawClip csDWClip;

	private exSprite spTitle;

	private GameObject goBtnCloseL;

	private iTweenEx twBtnCloseL;

	private GameObject goRankingViewMaxBorder;

	private bool isBtnClosePlayed;

	private GameObject goEndlessTitleWorld;

	private GameObject goEndlessTitleFriend;

	private GameObject goBtnCloseEndless;

	private GameObject goEventTitle;

	private GameObject goEventTitleScoreWorld;

	private GameObject goEventTitleScoreFriend;

	private GameObject goEventTitleKnockWorld;

	private GameObject goEventTitleKnockFriend;

	/// <summary>
	/// −1 means no entry matched the user; Update and AllBuild both check for values of 0 or more
	/// before indexing partObjs.
	/// </summary>
	private int iPlayerIndex = -1;

	private bool isInit;

	private bool isSet;
}
