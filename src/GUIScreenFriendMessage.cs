/*
 * Lists the player's friends so one can be chosen for a message. ShowGUI shows the return button,
 * loads fresh parts and panel prefabs (destroying earlier copies), points the panel at the
 * "FriendMessageParts" child, and builds the panel from the friend list. Choosing an entry opens
 * the MessageDialog01 common dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenFriendMessage : GUIScreenMultiView
{

  [SerializeField]
  private GUISelectPanelFriendMessage friendSelectPanel;

  /// <summary>
  /// The friends listed: ShowGUI takes the player's friend list before it builds the panel.
  /// </summary>
  private static List<userFriendData> friendList; 

  private GameObject loadedParts;

  private GameObject loadedPanel;

  protected override void Awake()
  {

    base.Awake();
  }

  private void SetCommonUI()
  {
    if (GUIManager.IsLoadedGUI("UIFriendMessage"))
    {
      // Destroying the previous copies keeps repeated ShowGUI calls from stacking duplicate parts
      // and panels under this screen.
      if (loadedParts != null) Destroy(loadedParts);
      if (loadedPanel != null) Destroy(loadedPanel);
      GameObject parts = GUIManager.LoadCommonGUI("FriendMessage/Parts", this.gameObject);
      GameObject selectPanel = GUIManager.LoadCommonGUI("FriendMessage/SelectListPanel", this.gameObject);
      loadedParts = parts;
      loadedPanel = selectPanel;
      GUISelectPanelFriendMessage fsPanel = selectPanel.GetComponent<GUISelectPanelFriendMessage>();
      selectPanel.GetComponent<GUISelectPanelFriendMessage>().SetParentListView(this.gameObject);

      foreach (Transform tran in parts.transform)
      {
        if (tran.gameObject.name == "FriendMessageParts")
        {
          selectPanel.GetComponent<GUISelectPanelFriendMessage>().selectParts = tran.gameObject;
        }
      }

      multilistViewObject[0] = selectPanel;     
    }
  }

  public override void ShowGUI()
  {
    GUIFaceIndicator.ShowReturnButton();

    base.ShowGUI();

    SetCommonUI();

    // Read after SetCommonUI so the panel placed in slot 0 is built with the current list.
    friendList = masterDataManager.Instance.userFriend.friendList;

    if (multilistViewObject != null)
    {
      foreach (GameObject panel in multilistViewObject)
      {
        if (panel.name.EndsWith("Panel"))
        {
          friendSelectPanel = panel.GetComponent<GUISelectPanelFriendMessage>();
          if (friendSelectPanel != null)
          {
            friendSelectPanel.initLocation = true;
            friendSelectPanel.AllBuild(friendList);
          }
        }
      }
    }
  }

  public override void HideGUI()
  {
    base.HideGUI();


  }

  /// <summary>
  /// The chosen friend is not used; the method only opens the common message dialog.
  /// </summary>
  public static void ListPartsSelected(userFriendData friendData)
  {
    GUIMain.ShowCommonDialog(null, "MessageDialog01");
  }
}
