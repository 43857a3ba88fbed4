/*
 * Coin purchase dialog that shows the selected coin count and its star cost, read from the
 * GUIScreenShop instance on each Show. InitChild caches the first children named coinNum and
 * starNum.
 */
using UnityEngine;

public class ShopGoldDialog : CommonDialog {
	private bool isClose = false;

	private GameStringsFont	COIN_NUM;				// 購入数値
	private GameStringsFont	STAR_NUM;				// 支払数値


	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}

	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( COIN_NUM == null && tran.name == "coinNum" ) COIN_NUM = tran.GetComponent<GameStringsFont>();
		if( STAR_NUM == null && tran.name == "starNum" ) STAR_NUM = tran.GetComponent<GameStringsFont>();
	}


	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		isClose = false;

		//コイン枚数
		if( COIN_NUM != null )
		{
			// The values are read at Show time, so the shop selection must already be made when
			// the dialog opens.
			COIN_NUM.text = GUIScreenShop.instance.SelectedGoldNum.ToString();
		}

		//コスト
		if( STAR_NUM != null )
		{
			STAR_NUM.text = GUIScreenShop.instance.SelectedGoldPrice.ToString();
		}
	}

	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}
}
