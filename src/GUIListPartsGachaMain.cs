/*
 * Shows one gacha as an egg sprite in a rotating list. Awake takes the sprite and collider on this
 * same object, and InitChild binds the "LOCK" child. Assigning GData calls ShowGUI, which picks an
 * egg image from the gacha category, loads it into the renderer's material, resizes the sprite,
 * and clears the lock when the gacha is open. The public helpers change the egg's sprite, colour,
 * scale or collider, and each does nothing if that component is missing.
 */
using UnityEngine;

public class GUIListPartsGachaMain : GUIListPartROT {
	/// <summary>
	/// ShowGUI reads this without a null check, so it must be set first.
	/// </summary>
	GachaList _GData;
	
	exSprite sprEgg;
	exSprite sprLock;
	
	GUICollider collEgg;
	
	Vector2 nowPostion;
	Vector2 beganPostion;

	public GachaList GData
	{
		get{
			return _GData;
		}
		set{
			_GData = value;
			ShowGUI();
		}
	}

	protected override void Awake()
	{
			base.Awake ();
			
			//取得
			sprEgg = gameObject.GetComponent< exSprite >();		
			// Both components come from this object, not from a child. SetColliderActive toggles
			// this collider.
			collEgg = gameObject.GetComponent<GUICollider>();
	}
	

	
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		if(tran.name == "LOCK")
		{
			sprLock = tran.gameObject.GetComponent<exSprite>();
		}
	}
	
	
	/**
	スプライト差し替え
	*/
	public void ChangeSprite( string sprName )
	{
		if( sprEgg != null )
		{
			Ex2DUtil.ChangeSpriteExSprite( sprEgg, sprName );
		}
	}
	
	/**
	スプライトカラー差し替え
	*/
	public void ChangeSpriteColor( Color col)
	{
		if(sprEgg != null)
		{
			sprEgg.color = col;
		}
	}
	
	/**
	スプライトスケール差し替え
	*/
	public void ChangeSpriteScale( Vector2 scale)
	{
		if(sprEgg != null)
		{
			sprEgg.scale = scale;
		}
	}

	
	
	/**
	コライダーセット
	*/
	public void SetColliderActive(bool flg)
	{
		if(collEgg != null)
		{
			collEgg.activeCollider = flg;
		}	
	}
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
				
		string sprName=string.Empty;
		GachaData.GACHA_CATEGORY gachaCate;
		// The stored integer category is cast to the enum for the switch below.
		gachaCate = (GachaData.GACHA_CATEGORY)GData. GachaCategory;
		
		// ガチャ種類で差し替え
		switch(gachaCate)
		{
		// Rare and event share one egg. Any category without its own case falls back to the normal
		// egg.
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL:
			sprName = "Gacha01_nomal_egg";
			break;
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE:
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_EVENT:
			sprName = "Gacha01_rea_egg";
			break;
		case GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD:
			sprName = "Gacha01_world_egg";
			break;
		default:
			sprName = "Gacha01_nomal_egg";
			break;
		}
		
		// テクスチャを動的に読み込む
		string texturePath = "Images/Gacha/" + sprName;
		// Loads an RGBA4444 texture from "Images/Gacha/" plus the chosen name.
		Texture tex = AssetManager.LoadTexture(texturePath, 1, 1, TextureFormat.RGBA4444, false, false );
		// If loading fails, the material and the sprite size stay unchanged.
		if( tex != null )
		{
			// サイズ更新のため
			gameObject.renderer.material.mainTexture = tex;
			// The width and height are copied from the texture so the sprite matches the new
			// image. sprEgg is used here without a check.
			sprEgg.width = tex.width;
			sprEgg.height = tex.height;
		}
		
		// 解除済みならロックを消す
		if( sprLock != null && GData.GachaOpen == 1 ) {
			sprLock.Clear();
		}
	}
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved (touch, pos);
	}

	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		base.OnTouchEnded (touch, pos, flag);
		
		// Distance between the start and release points. The branch below runs only when it is
		// under 20 units.
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
		}
	}

	protected override void Update () {
		base.Update();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
