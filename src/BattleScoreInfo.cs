/// <summary>
/// Score thresholds and scoring points for a battle. All values start at zero and are filled in
/// through the setters.
/// </summary>
public class BattleScoreInfo
{
    /// <summary>
    /// 金アイコン化スコア
    /// </summary>
    int goldStarScore;
    /// <summary>
    /// 銀アイコン化スコア
    /// </summary>
    int silverStarScore;
    /// <summary>
    /// 銅アイコン化スコア
    /// </summary>
    int copperStarScore;
    /// <summary>
    /// 最大ダメージ基礎点
    /// </summary>
    int maxDamageBasePoint;
    /// <summary>
    /// 最大ダメージ補正値
    /// </summary>
    int maxDamageCorrectionValue;
    /// <summary>
    /// 爆弾生成基礎点
    /// </summary>
    int createBomBasePoint;
    /// <summary>
    /// 爆弾生成補正値
    /// </summary>
    int createBomAdjustedValue;
    /// <summary>
    /// クリアターン基礎点
    /// </summary>
    int clearTurnBasePoint;
    /// <summary>
    /// チェイン基礎点
    /// </summary>
    int chainBasePoint;
    /// <summary>
    /// チェイン補正値
    /// </summary>
    int chainCorrectionValue;
    /// <summary>
    /// コンティニュー補正値
    /// </summary>
    int continueAdjustedValue;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleScoreInfo()
    {
        // With every threshold at zero, until values are assigned the gold, silver and bronze
        // thresholds cannot be told apart.
        this.goldStarScore = 0;
        this.silverStarScore = 0;
        this.copperStarScore = 0;
        this.maxDamageBasePoint = 0;
        this.maxDamageCorrectionValue = 0;
        this.createBomBasePoint = 0;
        this.createBomAdjustedValue = 0;
        this.clearTurnBasePoint = 0;
        this.chainBasePoint = 0;
        this.chainCorrectionValue = 0;
        this.continueAdjustedValue = 0;
    }
    
    /// <summary>
    /// 金アイコン化スコアのプロパティ
    /// </summary>
    public int GoldStarScore
    {
        get { return this.goldStarScore; }
        set { this.goldStarScore = value; }
    }
    /// <summary>
    /// 銀アイコン化スコアのプロパティ
    /// </summary>
    public int SilverStarScore
    {
        get { return this.silverStarScore; }
        set { this.silverStarScore = value; }
    }
    /// <summary>
    /// 銅アイコン化スコアのプロパティ
    /// </summary>
    public int CopperStarScore
    {
        get { return this.copperStarScore; }
        set { this.copperStarScore = value; }
    }
    /// <summary>
    /// 最大ダメージ基礎点のプロパティ
    /// </summary>
    public int MaxDamageBasePoint
    {
        get { return this.maxDamageBasePoint; }
        set { this.maxDamageBasePoint = value; }
    }
    /// <summary>
    /// 最大ダメージ補正値のプロパティ
    /// </summary>
    public int MaxDamageCorrectionValue
    {
        get { return this.maxDamageCorrectionValue; }
        set { this.maxDamageCorrectionValue = value; }
    }
    /// <summary>
    /// 爆弾生成基礎点のプロパティ
    /// </summary>
    public int CreateBomBasePoint
    {
        get { return this.createBomBasePoint; }
        set { this.createBomBasePoint = value; }
    }
    /// <summary>
    /// 爆弾生成補正値のプロパティ
    /// </summary>
    public int CreateBomAdjustedValue
    {
        get { return this.createBomAdjustedValue; }
        set { this.createBomAdjustedValue = value; }
    }
    /// <summary>
    /// クリアターン基礎点のプロパティ
    /// </summary>
    public int ClearTurnBasePoint
    {
        get { return this.clearTurnBasePoint; }
        set { this.clearTurnBasePoint = value; }
    }
    /// <summary>
    /// チェイン基礎点のプロパティ
    /// </summary>
    public int ChainBasePoint
    {
        get { return this.chainBasePoint; }
        set { this.chainBasePoint = value; }
    }
    /// <summary>
    /// チェイン補正値のプロパティ
    /// </summary>
    public int ChainCorrectionValue
    {
        get { return this.chainCorrectionValue; }
        set { this.chainCorrectionValue = value; }
    }
	/// <summary>
    /// コンティニュー補正値のプロパティ
    /// </summary>
    public int ContinueAdjustedValue
    {
        get { return this.continueAdjustedValue; }
        set { this.continueAdjustedValue = value; }
    }

    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {
    }
}
