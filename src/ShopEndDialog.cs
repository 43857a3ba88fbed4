/*
 * Purchase completion dialog that shows the bought item's icon, the static pPrice and the sNum
 * count. Callers set sItemId, sNum and pPrice before Show. InitChild takes the icon collider and
 * price label from under the child named Item, and the count label from V_NUM.
 */
using UnityEngine;

using System;

public class ShopEndDialog : CommonDialog
{
	public static int					sItemId;
	public static int					sNum;
	
	private GameObject					pItemIcon;
	private GameStringsFont			V_PRICE;
	private GameStringsFont			V_NUM;

	private bool m_bSealButton;
	
	public bool IsUseEX = false;

	public static string pPrice = "abc";

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "Item" ){
			pItemIcon = tran.FindChild("ITEM_COLLIDER").gameObject;
			V_PRICE = tran.FindChild("V_PRICE").GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_NUM" ){
			V_NUM	= tran.GetComponent<GameStringsFont>();
		}
	}

	private string m_sProductId;
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		if( pItemIcon != null ){
			string sItemFileName = string.Empty;
			if(IsUseEX){
				// The icon number is sItemId plus one in two digits, so 4 gives starpiece_05.
				// IsUseEX selects the _NEO folder.
				sItemFileName = string.Format("Images/ShopTmp/_NEO/starpiece_{0:00}", sItemId+1);
			}else{
				sItemFileName = string.Format("Images/ShopTmp/starpiece_{0:00}", sItemId+1);
			}
			Texture	pTexture = (Texture2D)Resources.Load(sItemFileName, typeof(Texture));
			
			if( pTexture == null ){
				Debug.Log("--[TORTADOR] ShopConfirmDialog::nullTexture =" + sItemFileName);
				// Returning here skips the price and count, so both labels stay as they were.
				return;
			}
			pItemIcon.renderer.material.mainTexture = pTexture;
		}
		
		if( V_PRICE != null ){			
			V_PRICE.text = pPrice;
		}
		
		if( V_NUM != null ){
			V_NUM.text = sNum.ToString() + "個";
		}
		
	}
	
	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}

}
