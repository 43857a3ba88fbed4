using System;

/// <summary>
/// One player monster in the battle party. FixData copies attribute, tribe, effects and cost from
/// the monster master data.
/// </summary>
public class BattlePlayerMonsterList
{
    /// <summary>
    /// モンスターＩＤ
    /// </summary>
    int monsterId;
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
    /// 回復
    /// </summary>
    int recover;
    /// <summary>
    /// オートスキルID
    /// </summary>
    int[] auto_skill_ids;
    /// <summary>
    /// バトルスキルID
    /// </summary>
    int battle_skill_id;
    /// <summary>
    /// パズルスキルID
    /// </summary>
    int puzzle_skill_id;
    /// <summary>
    /// フェローかどうか
    /// </summary>
    bool fellow;
    
    /// <summary>
    /// 属性
    /// </summary>
    int attribute;
    /// <summary>
    /// 種族
    /// </summary>
    int tribe;
    /// <summary>
    /// 攻撃エフェクトID
    /// </summary>
    int attack_effect;
    /// <summary>
    /// 攻撃サウンドID
    /// </summary>
    int sound_effect;
    /// <summary>
    /// コスト
    /// </summary>
	int cost;
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattlePlayerMonsterList()
    {
        this.monsterId = 0;
        this.level = 0;
        this.hp = 0;
        this.attack = 0;
        this.recover = 0;
        // Starts as a one-element array holding 0, not an empty array, so anything that walks it
        // sees one entry until a real array is assigned.
        this.auto_skill_ids = new int[1];
        this.battle_skill_id = 0;
        this.puzzle_skill_id = 0;
        this.fellow = false;
        this.attribute = 0;
        this.tribe = 0;
        this.attack_effect = 0;
        this.sound_effect = 0;
    }
    
    
    /// <summary>
    /// モンスターＩＤのプロパティ
    /// </summary>
    public int MonsterId
    {
        get { return this.monsterId; }
        set { this.monsterId = value; }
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
    /// 回復のプロパティ
    /// </summary>
    public int Recover
    {
        get { return this.recover; }
        set { this.recover = value; }
    }
    /// <summary>
    /// オートスキルIDのプロパティ
    /// </summary>
    public int[] AutoSkillIds
    {
        get { return this.auto_skill_ids; }
        set { this.auto_skill_ids = value; }
    }
    /// <summary>
    /// バトルスキルIDのプロパティ
    /// </summary>
    public int BattleSkillId
    {
        get { return this.battle_skill_id; }
        set { this.battle_skill_id = value; }
    }
    /// <summary>
    /// バトルスキルＬｖのプロパティ
    /// </summary>
    public int BattleSkillLv
    {
        // Always 1. The stored battle skill id has no level of its own here.
        get { return 1; }
    }
    /// <summary>
    /// パズルスキルIDのプロパティ
    /// </summary>
    public int PuzzleSkillId
    {
        get { return this.puzzle_skill_id; }
        set { this.puzzle_skill_id = value; }
    }
    /// <summary>
    /// フェローかどうかのプロパティ
    /// </summary>
    public bool Fellow
    {
        get { return this.fellow; }
        set { this.fellow = value; }
    }
    
    /// <summary>
    /// 属性
    /// </summary>
	public int Attribute
	{
		get { return this.attribute; }
		set { this.attribute = value; }
	}
    /// <summary>
    /// 種族
    /// </summary>
	public int Tribe
	{
		get { return this.tribe; }
		set { this.tribe = value; }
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
    /// コスト
    /// </summary>
	public int Cost
	{
		get { return this.cost; }
		set { this.cost = value; }
	}

    /// <summary>
    /// Call after MonsterId is set. Unlike the enemy version, a missing master entry leaves the
    /// five fields unchanged instead of resetting them.
    /// </summary>
    public void FixData()
    {
        monsterMasterData monsterData =
            masterDataManager.Instance.getMonsterMasterData( this.monsterId );
        if( monsterData != null ){
            this.attribute = monsterData.Attribute;
            this.tribe = monsterData.Tribe;
            this.attack_effect = monsterData.AttackEffect;
            this.sound_effect = monsterData.SoundEffect;
            // Cost is set only here. The constructor does not assign it, so it is zero until a
            // master entry is found.
            this.cost = monsterData.Cost;
        }
    }

    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {
    }
}
