/*
 * Asks the host whether to let a joining player into the room, showing that player's profile card
 * and a message built around their nickname. Setup builds the card and stores the callback. OK
 * reports PERMIT with the user's ID through that callback, No or Back report REJECT, and OnClose
 * closes without reporting.
 */
using System;
using UnityEngine;


public class UIMultiPlayRoomPermitDialog : UIDialog
{
    [SerializeField]
    private GameObject playerPartParent;
    [SerializeField]
    private GameStringsFont messageText;
    [SerializeField]
    private String tagText = "<color=#FF0000>";
    [SerializeField]
    private String postsetText = "</color>さんが\n参加しようとしています";

    private Action<MatchingPermitStatus, int> onReceiveStatus;
    private int userId;

    protected override void OnShown()
    {
        base.OnShown();
    }

    public void Setup(Action<MatchingPermitStatus, int> receiveStatus, APISocketMatchingCommonUser userInfo)
    {
        this.BuildPlayerPart(userInfo);
        this.onReceiveStatus = receiveStatus;
    }

    /// <summary>
    /// 参加中のプレイヤー情報
    /// </summary>
    private void BuildPlayerPart(APISocketMatchingCommonUser userInfo)
    {
        GameObject playerPartObj = RsGUIManager.CreateUI("Multiplay/UIMultiPlayPlayerParts", playerPartParent);
        UIMultiPlayPlayerParts logic = playerPartObj.GetComponent<UIMultiPlayPlayerParts>();

        UIMultiPlayPlayerParts.PlayerPartsData data = new UIMultiPlayPlayerParts.PlayerPartsData();

        data.Type = 0;
        // True when the joining user's ID equals the local user's ID.
        data.IsPlayer = userInfo.userId == APIAgent.Instance.userId ? true : false;
        data.UserName = userInfo.nickname;
        data.Comment = userInfo.profileMessage;
        data.UserLv = userInfo.level;
        data.Hp = userInfo.hp;
        data.Atk = userInfo.attack;
        data.Magic = userInfo.magic;
        data.FriendStatus = userInfo.isFriend;
        data.DungeonLevel = userInfo.dungeonLevel;

        data.MonsterIdArray = new int[userInfo.userDeckMonsterList.Count];
        for (int i = 0; i < data.MonsterIdArray.Length; i++)
        {
            data.MonsterIdArray[i] = userInfo.userDeckMonsterList[i].monster_id;
        }

        logic.Initialize(data);

        // マスク機能を効かせるためにレイヤー調整
        int defaultLayer = LayerMask.NameToLayer("Default");
        NGUITools.SetChildLayer(playerPartObj.transform, defaultLayer);

        playerPartObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        string message = tagText + userInfo.nickname + postsetText;
        this.messageText.text = message;

        userId = userInfo.userId;
    }

    private void OnPressOk()
    {
        // Calls the base close directly so the REJECT report in the override is skipped and only
        // PERMIT is sent.
        base.OnClick_BackButton();
        this.onReceiveStatus(MatchingPermitStatus.PERMIT, userId);
    }

    private void OnPressNo()
    {
        this.OnClick_BackButton();
    }

    public override void OnClick_BackButton()
    {
        // Every close through this override, OnPressNo included, reports REJECT before closing, so
        // Setup must have set onReceiveStatus first.
        this.onReceiveStatus(MatchingPermitStatus.REJECT, userId);
        base.OnClick_BackButton();
    }

    public void OnClose()
    {
        // Closes without reporting any status.
        base.OnClick_BackButton();
    }
}
