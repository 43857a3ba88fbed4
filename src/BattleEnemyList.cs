using System;

/// <summary>
/// Holds one enemy's battle stats as loaded, plus display fields that FixData copies from the
/// monster master data keyed by MonsterId.
/// </summary>
public class BattleEnemyList
{
    /// <summary>
    /// モンスターid
    /// </summary>
    int monsterId;
    /// <summary>
    /// 開始フロア
    /// </summary>
    int floor;
    /// <summary>
    /// 敵タイプ
    /// </summary>
    int type;
    /// <summary>
    /// レベル
    /// </summary>
    int level;
    /// <summary>
    /// ＨＰ
    /// </summary>
    int hp;
    /// <summary>
    /// 攻撃
    /// </summary>
    int attack;
    /// <summary>
    /// 防御
    /// </summary>
    int deffence;
    /// <summary>
    /// 状態異常防御
    /// </summary>
    int stateDef;
    /// <summary>
    /// 初回行動ターン
    /// </summary>
    int firstAttackTern;
    /// <summary>
    /// 攻撃周期
    /// </summary>
    int attackTern;
    /// <summary>
    /// サイズ
    /// </summary>
    int scale;
    /// <summary>
    /// ＡＩの詳細データ
    /// </summary>
    DungeonFloorMonsterAI aiData;
    /// <summary>
    /// ドロップモンスターID
    /// </summary>
    int dropMonsterId;
    /// <summary>
    /// ドロップゴールド
    /// </summary>
    int dropGold;
    /// <summary>
    /// ドロップトレードアイテムID
    /// </summary>
    int dropTradeItem;
    /// <summary>
    /// キャラクター属性
    /// </summary>
    int attribute;
    /// <summary>
    /// キャラクター種族
    /// </summary>
    int tribe;
    /// <summary>
    /// 影サイズ
    /// </summary>
    int shadowScale;
    /// <summary>
    /// 攻撃エフェクトID
    /// </summary>
    int attack_effect;
    /// <summary>
    /// 攻撃サウンドID
    /// </summary>
    int sound_effect;
    
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleEnemyList()
    {
        this.monsterId = 0;
        this.floor = 0;
        this.type = 0;
        this.level = 0;
        this.hp = 0;
        this.attack = 0;
        this.deffence = 0;
        this.stateDef = 0;
        this.firstAttackTern = 0;
        this.attackTern = 0;
        this.scale = 0;
        // AiData starts as an empty object rather than null, so readers can use it before any AI
        // data is assigned.
        this.aiData = new DungeonFloorMonsterAI();
        this.dropMonsterId = 0;
        this.dropGold = 0;
        this.dropTradeItem = 0;
		this.attribute = 0;
		this.tribe = 0;
		this.shadowScale = 0;
		this.attack_effect = 0;
		this.sound_effect = 0;
    }
    
    
    
    /// <summary>
    /// モンスターidのプロパティ
    /// </summary>
    public int MonsterId
    {
        get { return this.monsterId; }
        set { this.monsterId = value; }
    }
    /// <summary>
    /// 開始フロアのプロパティ
    /// </summary>
    public int Floor
    {
        get { return this.floor; }
        set { this.floor = value; }
    }
    /// <summary>
    /// 敵タイプのプロパティ
    /// </summary>
    public int Type
    {
        get { return this.type; }
        set { this.type = value; }
    }
    /// <summary>
    /// レベルのプロパティ
    /// </summary>
    public int Level
    {
        get { return this.level; }
        set { this.level = value; }
    }
    /// <summary>
    /// ＨＰのプロパティ
    /// </summary>
    public int Hp
    {
        get { return this.hp; }
        set { this.hp = value; }
    }
    /// <summary>
    /// 攻撃のプロパティ
    /// </summary>
    public int Attack
    {
        get { return this.attack; }
        set { this.attack = value; }
    }
    /// <summary>
    /// 防御のプロパティ
    /// </summary>
    public int Deffence
    {
        get { return this.deffence; }
        set { this.deffence = value; }
    }
    /// <summary>
    /// 状態異常防御のプロパティ
    /// </summary>
    public int StateDef
    {
        get { return this.stateDef; }
        set { this.stateDef = value; }
    }
    /// <summary>
    /// 初回行動ターンのプロパティ
    /// </summary>
    public int FirstAttackTern
    {
        get { return this.firstAttackTern; }
        set { this.firstAttackTern = value; }
    }
    /// <summary>
    /// 攻撃周期のプロパティ
    /// </summary>
    public int AttackTern
    {
        get { return this.attackTern; }
        set { this.attackTern = value; }
    }
    /// <summary>
    /// サイズのプロパティ
    /// </summary>
    public int Scale
    {
        get { return this.scale; }
        set { this.scale = value; }
    }
    /// <summary>
    /// ＡＩの詳細データのプロパティ
    /// </summary>
    public DungeonFloorMonsterAI AiData
    {
        get { return this.aiData; }
        set { this.aiData = value; }
    }
    /// <summary>
    /// ドロップモンスターIDのプロパティ
    /// </summary>
    public int DropMonsterId
    {
        get { return this.dropMonsterId; }
        set { this.dropMonsterId = value; }
    }
    /// <summary>
    /// ドロップゴールドのプロパティ
    /// </summary>
    public int DropGold
    {
        get { return this.dropGold; }
        set { this.dropGold = value; }
    }
    /// <summary>
    /// ドロップトレードアイテムIDのプロパティ
    /// </summary>
    public int DropTradeItem
    {
        get { return this.dropTradeItem; }
        set { this.dropTradeItem = value; }
    }
    /// <summary>
    /// キャラクター属性
    /// </summary>
	public int Attribute
	{
		get { return this.attribute; }
		set { this.attribute = value; }
	}
    /// <summary>
    /// キャラクター種族
    /// </summary>
	public int Tribe
	{
		get { return this.tribe; }
		set { this.tribe = value; }
	}
    /// <summary>
    /// 影サイズ
    /// </summary>
	public int ShadowScale
	{
		get { return this.shadowScale; }
		set { this.shadowScale = value; }
	}
    /// <summary>
    /// 攻撃エフェクトID
    /// </summary>
	public int AttackEffect
	{
		get { return this.attack_effect; }
		set { this.attack_effect = value; }
	}
    /// <summary>
    /// 攻撃サウンドID
    /// </summary>
	public int SoundEffect
	{
		get { return this.sound_effect; }
		set { this.sound_effect = value; }
	}
    

    /// <summary>
    /// Overwrites attribute, tribe, shadow scale, attack effect and sound effect from the monster
    /// master data, so any values set earlier through the properties are lost. Call it after
    /// MonsterId is set.
    /// </summary>
    public void FixData()
    {
        // A MonsterId with no master entry returns null here and takes the else branch below.
        monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData( this.monsterId );
        if( monsterData != null ){
            this.attribute = monsterData.Attribute;
            this.tribe = monsterData.Tribe;
            this.shadowScale = monsterData.ShadowSize;
            this.attack_effect = monsterData.AttackEffect;
            this.sound_effect = monsterData.SoundEffect;
        } else {
            this.attribute = 0;
            this.tribe = 0;
            this.shadowScale = 0;
            this.attack_effect = 0;
            this.sound_effect = 0;
        }
    }
    
    
    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {
    
        return;
    }
}
