/*
 * Scales this object's exSpriteBorder along the height, the width or both, to the fraction Num/Max
 * of the size it had in Awake.
 */
using UnityEngine;

public class GUIGauge : GameBehaviour {
	[SerializeField]
	public bool Height;
	[SerializeField]
	public bool Width;
		
	private exSpriteBorder exsbBorder;
	private float maxW;
	private float maxH;
		
	[SerializeField]
	private float num = 0;
	/// <summary>
	/// Setting Num or Max resizes the border at once through Refresh.
	/// </summary>
	public float Num{
		get {
			return this.num;
		}
		set {
			this.num = value;
			this.Refresh();
		}
	}
	[SerializeField]
	private float max = 100;
	public float Max{
		get {
			return this.max;
		}
		set {
			this.max = value;
			this.Refresh();
		}
	}
	
	protected void Awake()
	{
		this.exsbBorder = this.gameObject.GetComponent<exSpriteBorder>();
		// The starting size is the 100% size; for example, maxW 200 with Num 25 and Max 100 gives
		// width 50.
		this.maxW = this.exsbBorder.width;
		this.maxH = this.exsbBorder.height;
	}
	
	// Use this for initialization
	void Start () {
		this.Refresh();
	}
	
	private void Refresh()
	{
		if(this.Height)
		{
			// A zero Max would divide by zero, so the border is set to zero and the return also
			// skips the width branch.
			if(this.Max == 0)
			{
				this.exsbBorder.height = 0;
				return;
			}
			
			float h = this.Num / this.Max * this.maxH;
			this.exsbBorder.height = h;
		}
		
		if(this.Width)
		{
			if(this.Max == 0)
			{
				this.exsbBorder.width = 0;
				return;
			}
			
			float w = this.Num / this.Max * this.maxW;
			this.exsbBorder.width = w;		
		}
	}
	
}
