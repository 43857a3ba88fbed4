/*
 * Runs one in-app purchase as a step machine that moves forward on repeated Update calls.
 * SetAccess stores the product id and starts at PURCHASE. Store callbacks then move the step on,
 * and the final steps notify the client and reset. IsValid and IsBlockUI are both derived from the
 * current step.
 */
using UnityEngine;
using System.Collections;

public class APIAccessPurchase : APIAccessBase
{
	private enum STEP
	{
		INVALID,
		PURCHASE,
		WAIT_FOR_RESULT,
		SUCCESS,
		PRODUCT_ERROR,
		PURCHASE_ERROR,
		CANCEL_ERROR,
		WAIT_FOR_ERROR,
	};

	private STEP	m_eStep;

	private string	m_oStrProductId;

	public APIAccessPurchase()
	{
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		
		m_eStep	= STEP.INVALID;
		
		m_oStrProductId = null;
	}

	/// <summary>
	/// Reset runs first, so the step and product id of an earlier purchase never carry over.
	/// </summary>
	public void SetAccess( string productId, UnityEngine.Component client, string strSuccessCB, string strErrorCB )
	{
		Reset();
		base.SetAccess( client, strSuccessCB, strErrorCB );
		
		m_oStrProductId = productId;
		m_eStep = STEP.PURCHASE;
	}

	public override bool IsValid()
	{
		return( m_eStep != STEP.INVALID );
	}
	public override bool IsBlockUI()
	{
		return( m_eStep != STEP.INVALID && m_eStep != STEP.WAIT_FOR_ERROR );
	}

	public override IEnumerator Update()
	{
		switch( m_eStep )
		{
		case STEP.PURCHASE:
			// The store calls are chained: Purchase starts only if the id is available and
			// consumeProduct then succeeds. Either failure sets PRODUCT_ERROR.
			NpPurchaseController.IsAvailableProductId( m_oStrProductId, delegate(bool res) {
				if (res) {
					NpPurchaseController.consumeProduct( delegate(bool isSuccess){
			            if(isSuccess){
							NpPurchaseController.Purchase( m_oStrProductId, cbSuccessForPurchase, cbErrorForPurchase );
			            }else{
							m_eStep = STEP.PRODUCT_ERROR;
						}
					});
				}else{
					m_eStep = STEP.PRODUCT_ERROR;
				}
			});

			// Set right after the chain is issued so that the next Update does not start it again.
			// The callbacks later replace this step.
			m_eStep = STEP.WAIT_FOR_RESULT;
			break;
			
		case STEP.WAIT_FOR_RESULT:
			break;
			
		case STEP.SUCCESS:
			SetCallbackForSuccess();
			ActionForEnd( 0 );
			break;
			
		case STEP.PRODUCT_ERROR:
			SetDialog( "商品エラー","商品の確認に失敗しました。｜申し訳ございませんが、エラーコードを｜記載の上お問い合わせください", "E-CL121", ActionForEnd, true, false );
			m_eStep = STEP.WAIT_FOR_ERROR;
			break;
			
		case STEP.PURCHASE_ERROR:
			SetDialog( "購入エラー","通信エラーが発生しましたが｜課金処理が正常に行われている場合、｜スターピースは付与されています｜アプリを再起動してからご確認ください", "E-CL122", ActionForEnd, true, false );
			m_eStep = STEP.WAIT_FOR_ERROR;
			break;
			
		case STEP.CANCEL_ERROR:
			ActionForEnd( 0 );
			break;
			
		case STEP.WAIT_FOR_ERROR:
			break;
		}
		
		return null;
	}
	
	/// <summary>
	/// 成功.
	/// </summary>
	void cbSuccessForPurchase( string responseSt )
	{
		APIAgent.purchaseRetrySuccess( responseSt );		// 失敗キャッシュ消去.
		m_eStep = STEP.SUCCESS;
	}

	/// <summary>
	/// 失敗.
	/// </summary>
	void cbErrorForPurchase( int purchaseState, string responseSt )
	{
		// State 402 ends through CANCEL_ERROR, with no retry entry and no dialog.
		if ( purchaseState == 402 ) {
			m_eStep = STEP.CANCEL_ERROR;
		} else {
			APIAgent.purchaseRetryError( purchaseState, responseSt );			// 失敗キャッシュ登録.
			m_eStep = STEP.PURCHASE_ERROR;
		}
	}
	
	/// <summary>
	/// The client callback fires before Reset, so IsValid is still true while the client runs.
	/// </summary>
	void ActionForEnd( int select )
	{
		CallbackForClient();
		Reset();
	}
}
