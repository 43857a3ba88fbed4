/**
  * エラー情報を保持する
  */
public class CheckDataErrorItem {
	/// <summary>
	/// Error kind, defaulting to NONE; GetErrorId, GetErrorCode and GetErrorMessage are all derived
	/// from this value.
	/// </summary>
	public CheckData.ERROR m_eError = CheckData.ERROR.NONE;	// エラー種別
	/// <summary>
	/// Extra integer kept with the error; within this class only GetOption reads it.
	/// </summary>
	public int m_nOption		    = 0;			// オプション

	/// <summary>
	/// Resets both fields to the same defaults as their initializers: NONE and 0.
	/// </summary>
	public CheckDataErrorItem() {
		m_eError = CheckData.ERROR.NONE;
		m_nOption = 0;
	}

	/// <summary>
	/// The option may be left out, in which case it is 0, as with the parameterless constructor.
	/// </summary>
	public CheckDataErrorItem( CheckData.ERROR errorType, int option = 0 ) {
		m_eError   = errorType;
		m_nOption  = option;
	}
	
	/// <summary>
	/// Casts the enum to its underlying integer, which is what the error code is built from.
	/// </summary>
	public int GetErrorId() {
		return (int)this.m_eError;
	}
	
	public int GetOption() {
		return this.m_nOption;
	}
	
	/**
	  * エラーコードを取得する
	  */
	public string GetErrorCode() {
		// The code is the prefix plus the id padded to at least two digits, so id 5 gives "E-CL05"
		// and id 123 gives "E-CL123".
		int errId = this.GetErrorId();
		return "E-CL" + errId.ToString( "D02" );
	}

	/**
	  * エラータイトルを取得する
	  */	
	public string GetErrorTitle() {
		// Every error kind gets this same fixed title; only the message varies.
		string title = "エラー";
		return title;
	}
	
	/**
	  * エラーメッセージを取得する
	  */	
	public string GetErrorMessage() {
		// Starts empty, so NONE, or any kind without a case below, yields an empty message.
		string message = string.Empty;
		switch(m_eError) {
			case CheckData.ERROR.NO_STAMINA:
				message = "LIFEが不足しています。";
				break;
			
			case CheckData.ERROR.NO_GAME_MONEY:
				message = "ゴールドが不足しています。";
				break;
			
			case CheckData.ERROR.NO_STAR_PIECE:
				message = "スターピースが不足しています。";
				break;
			
			case CheckData.ERROR.NO_FRIEND_POINT:
				// Several messages contain a full-width vertical bar, which this method returns
				// unchanged as part of the text.
				message = "ガチャポイントが｜不足しています。";
				break;
			
			case CheckData.ERROR.NO_MONSTER:
				message = "モンスターが不足しています。";
				break;
			
			case CheckData.ERROR.LOCKED_MONSTER:
				message = "消費できないモンスターが｜指定されています。";
				break;
			
			case CheckData.ERROR.INVALID_FRIEND:
				message = "フレンドデータの取得に｜失敗しました。";
				break;
			
			case CheckData.ERROR.INVALID_MONSTER:
				message = "モンスターデータの取得に｜失敗しました。";
				break;
			
			case CheckData.ERROR.INVALID_GACHA:
				message = "ガチャデータの取得に｜失敗しました。";
				break;
			
			case CheckData.ERROR.INVALID_PARTY:
				message = "パーティーデータの取得に｜失敗しました。";
				break;

			case CheckData.ERROR.INVALID_DUNGEON:
				message = "ダンジョンデータの取得に｜失敗しました。";
				break;

			case CheckData.ERROR.LIMIT_FRIEND:
				message = "フレンド数が上限に｜達しています。";
				break;
			
			case CheckData.ERROR.LIMIT_MONSTER:
				message = "モンスター数が上限に｜達しています。";
				break;
			
			case CheckData.ERROR.MAX_MONSTER_MAX:
				message = "モンスター枠が上限に達しています。";
				break;

			case CheckData.ERROR.MAX_STAMINA:
				message = "LIFEはすでに最大です。";
				break;
			
			case CheckData.ERROR.MAX_BP:
				message = "BPはすでに最大です。";
				break;
			
			case CheckData.ERROR.PARTY_COST_OVER:
				message = "合計モンスターコストが｜上限を超えています。";
				break;

			case CheckData.ERROR.PARTY_COST_OVER_BY_EVOLUTION:
				message = "進化をすると合計モンスター｜コストが上限を超えてしまう｜パーティーがあります。";
				break;

			case CheckData.ERROR.PARTY_COST_OVER_BY_FUSION:
				message = "究極進化をすると合計モンス｜ターコストが上限を超えてしまう｜パーティーがあります。";
				break;
			
			// DATA_LOGICAL, INVALID_PARAM and OTHER all share this one generic message, so only
			// the error code tells them apart.
			case CheckData.ERROR.DATA_LOGICAL:
				message = "予期せぬエラーが発生しました｜アプリを再起動しても解決しない場合は｜エラーコードを記載の上お問い合わせ下さい";
				break;
			
			case CheckData.ERROR.INVALID_PARAM:
				message = "予期せぬエラーが発生しました｜アプリを再起動しても解決しない場合は｜エラーコードを記載の上お問い合わせ下さい";
				break;
				
			case CheckData.ERROR.OTHER:
				message = "予期せぬエラーが発生しました｜アプリを再起動しても解決しない場合は｜エラーコードを記載の上お問い合わせ下さい";
				break;
		}
		
		return message;
	}
}
