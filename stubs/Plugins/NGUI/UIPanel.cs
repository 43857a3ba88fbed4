// Stand-in of the NGUI library: UIPanel and UIRoot, the containers of widgets; they keep their settings and draw nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public RenderQueue renderQueue = RenderQueue.Automatic;

	// how far the clipped view has been scrolled
	public Vector2 clipOffset;

	[SerializeField] int mSortingOrder;
	[SerializeField] int mDepth;

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}
}

// the UI's height in its own units: manualHeight, kept between minimumHeight and maximumHeight
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 960;
	public int minimumHeight = 1;
	public int maximumHeight = int.MaxValue;
}
