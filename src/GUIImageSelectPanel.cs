/*
 * A vertical list view that pairs existing sprite objects with generated list parts by a
 * three-digit number in their names. ShowGUI gathers the sprites into image, detaches them, lets
 * the base build partsList, then moves each sprite under its matching part and destroys any left
 * without a part. HideGUI moves sprites back under listViewParts and clears both collections.
 */
using UnityEngine;

public class GUIImageSelectPanel :  GUIVerticalListView {
		protected System.Collections.Generic.Dictionary<int,GameObject> image = new System.Collections.Generic.Dictionary<int,GameObject>();	
		
		/// <summary>
		/// Identity mappings between item number and image key, as virtual hooks.
		/// </summary>
		virtual protected int Item2Image(int pn)
		{
			return pn;			
		}
		
		virtual protected int Image2Item(int pn)
		{
			return pn;			
		}
	
		
		public override void ShowGUI(){
			if(this.listViewParts != null)
			{				
				GUIListViewParts gp = this.listViewParts.GetComponent<GUIListViewParts>();
				if( gp != null)
				{
					SearchImage(this.listViewParts);				
				}
			}
			foreach(GameObject im in this.image.Values)
			{
				im.transform.parent = null;
			}
				
			base.ShowGUI();
			if(this.partsNum > 0)
			{
  				foreach(GameObject obj in this.partsList)
				{
					GUICollider ctl = obj.GetComponent<GUICollider>();
					// The part number is the three characters starting at index 5 of the part's
					// name.
					int im = int.Parse((obj.name.Substring(5,3)));
					int tmp = im;
					ctl.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
						if (flag) {
							// The touch selects the item by the name "item" plus that number
							// padded to three digits, for example item007.
							this.SelectPanel("item"+tmp.ToString("D3"));
						}
					};
					if(this.image.ContainsKey(this.Item2Image(im)))
					{
						this.image[this.Item2Image(im)].transform.parent = obj.transform;
						Util.ClearTransform(this.image[this.Item2Image(im)]);
						Vector3 pos = this.image[this.Item2Image(im)].transform.localPosition;
						// Shifts the sprite one unit lower in local z than its reset position
						// inside the part.
						this.image[this.Item2Image(im)].transform.localPosition = new Vector3(pos.x,pos.y,pos.z - 1);
					}
				}
			}
			
			// Sprites that found no matching part still have no parent here and are destroyed.
			foreach(GameObject im in this.image.Values)
			{
				if(im.transform.parent == null){
					Destroy(im);
				}
			}
		}


	private void SearchImage(GameObject obj) {
		foreach(Transform child in obj.transform){
			SearchImage(child.gameObject);
			int place;
			exSprite ims = child.gameObject.GetComponent<exSprite>();
			// Only exSprites with names of at least 7 characters and digits at index 4 to 6 are
			// keyed; abcd012 gives key 12.
			if ((ims != null)&&(ims.name.Length >= 7)&&(int.TryParse(ims.name.Substring(4,3),out place))){
				image.Add(place,child.gameObject);				
			}
		}
	}
	
	private void SelectPanel(string name)
	{
		// Selection is passed to the GUIScreen on this panel's direct parent; without one the
		// touch does nothing.
		GUIScreen scr = this.transform.parent.gameObject.GetComponent<GUIScreen>();
		if(scr != null)
		{
			scr.SelectItem(name);
		}
	}

	public override void HideGUI()
	{
		foreach(GameObject obj in this.partsList)
		{
			foreach(Transform child in obj.transform)
			{
				GameObject o = child.gameObject;
				exSprite ims = o.GetComponent<exSprite>();
				if(ims != null)
				{
					// Sprites are returned to listViewParts before the part is destroyed, so the
					// next SearchImage can find them again.
					ims.gameObject.transform.parent = this.listViewParts.transform;
				}
			}
			Destroy(obj);
		}
		this.partsList = new System.Collections.Generic.List<GameObject>();		
		this.image.Clear();
		base.HideGUI();
	}
}
