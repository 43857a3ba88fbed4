/*
 * Shows up to six shake partner candidates from masterDataManager's shakeData, and asks the server
 * for new candidates every POLLING_TIME seconds. Each successful poll rebuilds the cards. Cards
 * come from a prefab, one per slot of the layout that matches the count. They start with their
 * colliders off, and the StartUserListFadeIn chain reveals them one at a time before enabling
 * taps. Tapping an OK-status card stores its index in ShakeMonsterSelectUser and opens the confirm
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScreenMShakeSelect : GUIScreen
{
	/// <summary>
	/// Seconds between SHAKE_MONSTER_SEND_REQUEST calls; the loop waits before each call, so the
	/// first request goes out this long after the screen is shown.
	/// </summary>
	private const float POLLING_TIME = 7.0f;

	public static GUIScreenMShakeSelect instance = null;
	[SerializeField]
	private GameObject[] userInfoLayoutList = new GameObject[6];
	List<GameObject> userInfoList = new List<GameObject>();
	GameObject userInfoLayout = null;
	/// <summary>
	/// Items currently on screen; entry i-1 belongs to slot i and to the card whose
	/// GUICollider.pullDownVal is i-1.
	/// </summary>
	List<ShakeMonsterUserListItem> userListItem = new List<ShakeMonsterUserListItem>();
	List<ShakeMonsterUserListItem> TempUserLists = new List<ShakeMonsterUserListItem>();

	protected override void Awake()
	{
		base.Awake();

		// -1 marks no selection; btnSelectUser later writes the chosen item's index in the master
		// array.
		masterDataManager.Instance.shakeData.ShakeMonsterSelectUser = -1;

		instance = this;
	}

	protected void OnDestroy()
	{
		instance = null;
	}

	void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIMShakeSelect"))
		{
			updateShakeLists();
		}
		// Started by name and never exits, so it keeps polling until the GameObject is deactivated
		// or destroyed, or the coroutine is stopped by name.
		StartCoroutine("UpdateMonsterSendRequest");
	}

	IEnumerator UpdateMonsterSendRequest()
	{
		while(true){
			yield return new WaitForSeconds(POLLING_TIME);
			// The callbacks are passed by method name; success rebuilds every card from shakeData,
			// and failure leaves the current cards as they are.
			APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_SEND_REQUEST, this , "SuccessShakeMonsterSendRequest",  "ErrorShakeMonsterSendRequest");
		}
	}

	public override void ShowGUI()
	{
		SetCommonUI();

		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	protected override void Update()
	{
		base.Update();
	}

	void updateShakeLists()
	{
		int num = masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length;

		// Old cards are destroyed first so repeated polls replace the cards rather than stacking
		// them.
		foreach(GameObject go in userInfoList)
		{
			Destroy(go);
		}
		userInfoList.Clear();

		userListItem.Clear();
		if(num <= 6)
		{
			foreach(ShakeMonsterUserListItem item in masterDataManager.Instance.shakeData.shakeMonsterUserListItems)
			{
				userListItem.Add(item);
			}
		}
		else
		{
			// With more than six candidates, six are drawn at random without replacement. For
			// example, with 9 items the draws pick from 9, 8, 7, 6, 5 and then 4 remaining, and 3
			// are never shown.
			TempUserLists.Clear();
			foreach(ShakeMonsterUserListItem item in masterDataManager.Instance.shakeData.shakeMonsterUserListItems)
			{
				TempUserLists.Add(item);
			}

			for(int i=0; i<6; ++i)
			{
				int index = Random.Range(0,TempUserLists.Count);
				userListItem.Add(TempUserLists[index]);
				TempUserLists.Remove(TempUserLists[index]);
			}
			TempUserLists.Clear();
			// Capped so the layout index and the slot loop below use six.
			num = 6;
		}

		// With zero candidates no layout is picked, and the fade chain below goes straight to
		// enabling colliders on an empty list.
		if(num >= 1)
		{
			// Example: num 3 selects userInfoLayoutList[2] and fills ListItem1 to ListItem3.
			userInfoLayout = userInfoLayoutList[num-1];
			for(int i=1; i<=num; ++i)
			{
				GameObject objItem = (userInfoLayout.transform.FindChild("ListItem"+i)).gameObject;

				Transform n = objItem.transform;
				GameObject boxItem = GameObject.Instantiate(Resources.Load("Screen/UIMShakeUserInfoBase"),n.position, n.rotation) as GameObject;

				// pullDownVal links the card back to userListItem for btnSelectUser.
				boxItem.GetComponent<GUICollider>().pullDownVal = i-1;
				boxItem.GetComponent<GUICollider>().CallBackClass = this.gameObject;
				boxItem.GetComponent<GUICollider>().MethodToInvoke = "btnSelectUser";
				userInfoList.Add(boxItem);
				boxItem.transform.parent = userInfoLayout.transform;

				// Taps stay blocked until StartUserListFadeIn re-enables both colliders after the
				// last card starts animating.
				boxItem.GetComponent<GUICollider>().enabled = false;
				boxItem.GetComponent<BoxCollider>().enabled = false;
				
				boxItem.GetComponent<GUIScreenMShakeUserInfo>().SetListInfo(userListItem[i-1]);
			}
		}

		StartCoroutine("StartUserListFadeIn",0);
	}

	public void UIReturn()
	{
		GUIMain.ReqScreen("UIMShakeTop", true);

		return;

	}

	void UIHelp()
	{
		if(GUITitle.instance.checkTitleHelp()){
			GUITitle.instance.ButtonHelp();
		}
	}

	void SuccessShakeMonsterSendRequest()
	{
		updateShakeLists();
	}

	void ErrorShakeMonsterSendRequest()
	{
	}

	void btnSelectUser(GUICollider _push)
	{
		// Looks up the tapped item in the master array by equality, so the stored selection is
		// that array's index and not the on-screen slot. Non-OK items stop the search without any
		// action.
		for(int i=0; i<masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length; ++i)
		{
			if(userListItem[_push.pullDownVal] == masterDataManager.Instance.shakeData.shakeMonsterUserListItems[i])
			{
				if(userListItem[_push.pullDownVal].Status == ShakeMonsterUserStatus.STATUS.OK)
				{
					masterDataManager.Instance.shakeData.ShakeMonsterSelectUser = i;
					GUIMain.ReqScreen("UIMShakeConfirm", true);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Step 0 shrinks every card to zero scale. Each later step n takes card n, moves it to a far
	/// off-screen point with depth n, and tweens it back to its saved local position while it
	/// scales to 1 over 0.8 s. Each step queues the next one 0.15 s later. When nIndex reaches the
	/// card count, every collider is enabled. With 3 cards this happens on the fourth call, about
	/// 0.45 s in, while the tweens are still running.
	/// </summary>
	IEnumerator StartUserListFadeIn(int nIndex)
	{
		if(nIndex == 0)
		{
			foreach(GameObject go in userInfoList)
			{
				go.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			}
		}
		else
		{
			GameObject go = userInfoList[nIndex-1];
			Vector3 temppos = go.transform.localPosition;
			go.transform.localPosition = new Vector3(-16000.0f,-8000.0f, (float)nIndex);

			iTween.ScaleTo(go, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
			iTween.MoveTo(go, iTween.Hash("x",temppos.x, "y",temppos.y, "z",temppos.z, "time",0.8f, "islocal",true, "easetype",iTween.EaseType.easeInOutBack));
		}
		
		if(nIndex < userInfoList.Count)
		{
			yield return new WaitForSeconds(0.15f);
			StartCoroutine("StartUserListFadeIn", nIndex+1);
		}
		else
		{
			foreach(GameObject go in userInfoList)
			{
				go.GetComponent<GUICollider>().enabled = true;
				go.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
}
