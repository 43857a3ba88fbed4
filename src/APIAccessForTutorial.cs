/*
 * Builds and applies the two tutorial server calls, one setting the tutorial step and one ending
 * the tutorial. Each call has a precheck that validates parameters, a setRequestOnline method that
 * fills the request, and an updateOnline method that applies the response to masterDataManager's
 * tutorial data. The step number is stored in userTemporary when the request is built and copied
 * into tutorialData once the response is handled.
 */
using UnityEngine;

//-----------------------------------------------------------
// Tutorial用API一覧
/// <summary>
/// Tutorial用API一覧
/// </summary>
public class APIAccessForTutorial
{
	//-----------------------------------------------------------
	// APIパラメータチェック処理.
	// API: TUTORIAL_SET_STEP
	// 事前チェック関数.
	public static CheckDataErrorItem precheck_SET_STEP( APIRequest request, APIAccessParameter param )
	{
		// A null parameter yields an INVALID_PARAM error item; returning null means the check
		// passed.
		if( null == param ) return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );

		return null;
	}
	// API: TUTORIAL_END
	// 事前チェック関数.
	public static CheckDataErrorItem precheck_END( APIRequest request, APIAccessParameter param )
	{
		// Ending takes no parameters, so this check always passes.
		return null;
	}

	//-----------------------------------------------------------
	// API 設定処理.
	// API: TUTORIAL_SET_STEP
	// オンライン用リクエストパラメータセット.
	public static void setRequestOnline_SET_STEP( APIRequest request, APIAccessParameter param )
	{
		if( null == param )
		{
		}

		UserTemporary userTemp = masterDataManager.Instance.userTemporary;
		// The step waits in userTemporary and reaches tutorialData only in updateOnline_SET_STEP,
		// so the local step advances after the server answers.
		userTemp.m_nTutorialStep = param.m_nTutorialStep;
		request.AddRequestParam( "statusId", param.m_nTutorialStep );

		request.SetRequestId( APIRequest.REQUEST_ID.TUTORIAL_SET_STEP );
	}
	// オンライン用リクエストパラメータセット.
	public static void setRequestOnline_END( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.TUTORIAL_END	);
		// The same request also carries user info, monster, party and album request ids;
		// updateOnline_END reads the album and end responses back from the result.
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_INFO	);
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER	);
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY	);
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY	);
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY	);
		APIAccessForMonster.setRequestOnline_GET_ALBUM( request, null );
	}

	//-----------------------------------------------------------
	// API 更新処理.
	// API: TUTORIAL_SET_STEP
	// オンライン用更新データ取得処理.
	public static void updateOnline_SET_STEP( APIRequestResult result )
	{
		// Responses handled after the tutorial has ended change nothing.
		if( true == masterDataManager.Instance.tutorialData.IsTutorial ) {
			JSONObject jn = result.GetActivityResponse( APIRequest.REQUEST_ID.TUTORIAL_SET_STEP );
			response_TUTORIAL_SET_STEP res = new response_TUTORIAL_SET_STEP( jn );

			UserTemporary userTemp = masterDataManager.Instance.userTemporary;
			TutorialData tuto = masterDataManager.Instance.tutorialData;

			tuto.Step = userTemp.m_nTutorialStep;
		} else {
			// Nothing to do.
			return;
		}
	}
	// オンライン用更新データ取得処理.
	public static void updateOnline_END( APIRequestResult result )
	{
		if( true == masterDataManager.Instance.tutorialData.IsTutorial ) {
			APIAccessForMonster.updateOnline_GET_ALBUM( result );
			JSONObject jn = result.GetActivityResponse( APIRequest.REQUEST_ID.TUTORIAL_END );
			response_TUTORIAL_END res = new response_TUTORIAL_END( jn );

			TutorialData tuto = masterDataManager.Instance.tutorialData;
			// The tutorial is marked finished and the world quest data is adjusted for the
			// tutorial clear screen.
			tuto.Status = TutorialData.STATUS.FINISH;

			masterDataManager.Instance.worldQuestData.FixForTutorialClearScreen();
		} else {
			// Nothing to do.
			return;
		}
	}

}
