/*
 * A background widget whose texture property reads and writes the required UITexture's
 * mainTexture. Once hidden, its whole GameObject is destroyed.
 */
using UnityEngine;

/// <summary>
/// UIBackground
/// 背景用OBJ(１つのTexture2Dしか使わない）
/// </summary>
[RequireComponent(typeof(UITexture))]
public class UIBackground : UIBase {
	public Texture texture{
		set{ gameObject.GetComponent<UITexture>().mainTexture = value ; }
		get{ return gameObject.GetComponent<UITexture>().mainTexture ; }
	}
	
	protected override void OnHidden(){
		base.OnHidden();
		GameObject.Destroy(this.gameObject);
	}
}
