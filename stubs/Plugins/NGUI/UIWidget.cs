// Stand-in of the NGUI library: UIRect and UIWidget, the base of NGUI's drawn elements; they keep colour, alpha, depth and size, and draw nothing.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	[SerializeField] protected float mAlpha = 1f;

	public virtual float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}

	protected virtual void OnDisable() { }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected Material mMat;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// a widget's alpha is its colour's alpha, kept as set (past 0 or 1 too, as the fades that overshoot read it)
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set {
			mWidth = value;
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public int height
	{
		get { return mHeight; }
		set {
			mHeight = value;
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public virtual Texture mainTexture
	{
		get { return mMat != null ? mMat.mainTexture : null; }
		set { if (mMat != null) mMat.mainTexture = value; }
	}

	// the four corners in world space, from bottom-left clockwise, for a widget centred on its object
	public Vector3[] worldCorners
	{
		get {
			Transform t = transform;
			float x = mWidth * 0.5f;
			float y = mHeight * 0.5f;
			return new Vector3[] {
				t.TransformPoint(new Vector3(-x, -y, 0f)),
				t.TransformPoint(new Vector3(-x, y, 0f)),
				t.TransformPoint(new Vector3(x, y, 0f)),
				t.TransformPoint(new Vector3(x, -y, 0f)),
			};
		}
	}

	// the BoxCollider on the object follows the widget's size
	public bool autoResizeBoxCollider;

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) {
			box.center = Vector3.zero;
			box.size = new Vector3(mWidth, mHeight, box.size.z);
		}
	}

	// sizes the widget to its content; with nothing drawn the size stays as it is
	public virtual void MakePixelPerfect()
	{
	}
}
