/*
 * Tabbed dialog. InitChild places children named ONTab, OFFTab or CONTENTTab plus a number into
 * per-tab arrays. SetTab activates the chosen tab's on button and content, and shows the off
 * button for every other tab. Touching an OFFTab collider selects that tab, and Show reapplies
 * onTab.
 */
using UnityEngine;

public class TabDialog : CommonDialog
{
	public int numTabs = 2;
	public int onTab = 0;

	GameObject[] tabsOn = null;
	GameObject[] tabsOff = null;
	GameObject[] tabsContent = null;

	override protected void Awake()
	{
		// The arrays are sized by numTabs as set on the component, and they are created before
		// base.Awake runs.
		tabsOn = new GameObject[numTabs];
		tabsOff = new GameObject[numTabs];
		tabsContent = new GameObject[numTabs];

		base.Awake ();
	}

	override protected void InitChild(Transform tran)
	{
		base.InitChild(tran);

		string name = tran.name;
		if (name.IndexOf("ONTab") == 0) {
			// The name suffix is the tab index, so ONTab1 gives 1. It must be below numTabs.
			int i = int.Parse(name.Substring("ONTab".Length));
			tabsOn[i] = tran.gameObject;

		} else if (name.IndexOf("OFFTab") == 0) {
			int i = int.Parse(name.Substring("OFFTab".Length));
			tabsOff[i] = tran.gameObject;

			GUICollider col = tran.gameObject.GetComponent<GUICollider>();
			if (col != null) {
				// Each handler captures its own i, so touching OFFTab0 selects tab 0. The handler
				// acts only when flag is true.
				col.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag) {
					if (flag == true) {
						SetTab(i);
					}
				};
			}
		} else if (name.IndexOf("CONTENTTab") == 0) {
			int i = int.Parse(name.Substring("CONTENTTab".Length));
			tabsContent[i] = tran.gameObject;
		}
	}

	public virtual void SetTab(int otb) {
		onTab = otb;
		for (int i = 0; i < numTabs; i++) {
			if (i == onTab) {
				if (tabsOn[i] != null) tabsOn[i].SetActive(true);
				if (tabsOff[i] != null) tabsOff[i].SetActive(false);
				if (tabsContent[i] != null) tabsContent[i].SetActive(true);
			} else {
				if (tabsOn[i] != null) tabsOn[i].SetActive(false);
				if (tabsOff[i] != null) tabsOff[i].SetActive(true);
				if (tabsContent[i] != null) tabsContent[i].SetActive(false);
			}
		}
	}

	protected GameObject GetContent(int i) {
		return tabsContent[i];
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);

		SetTab (onTab);
	}


}
