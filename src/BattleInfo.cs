/*
 * Stores the settings of one battle stage: dungeon and stage ids, luck and lead values, piece
 * rates, rewards, field environment and BGM. Callers fill most values through setters. FixData
 * then copies the environment, BGM, intro flags, continue flag and puzzle rule from the world
 * dungeon record for dungeon_id. For a guerrilla stage, it also replaces the environment with
 * values from the field dungeon linked to stage_id. DungeonId and StageId must therefore be set
 * before FixData runs. Any environment or BGM value set through a setter before that call is
 * overwritten whenever a master record is found.
 */
using System;
using UnityEngine;

/// <summary>
/// CanContinue, PuzzleRule, LensFlareType and the four BGM intro flags have no setter, so only the
/// constructor defaults and FixData give them values.
/// </summary>
public class BattleInfo
{
    /// <summary>
    /// ダンジョンID１
    /// </summary>
    int dungeon_id;
    /// <summary>
    /// ステージＩＤ
    /// </summary>
    int stage_id;
    /// <summary>
    /// 運数値
    /// </summary>
    int fluke;
    /// <summary>
    /// パネル難度
    /// </summary>
    int panel_diffic;
    /// <summary>
    /// 先頭モンスター１
    /// </summary>
    int lead1;
    /// <summary>
    /// 先頭モンスター２
    /// </summary>
    int lead2;
    /// <summary>
    /// 先頭モンスター３
    /// </summary>
    int lead3;
    /// <summary>
    /// 先頭能力ダウン確率
    /// </summary>
    int lead_down_rate;
    /// <summary>
    /// 先頭チェインストップ
    /// </summary>
    int lead_stop_chain;
    /// <summary>
    /// 爆弾出現確率
    /// </summary>
    int bomb_rate;
    /// <summary>
    /// クリアボーダーターン数
    /// </summary>
    int clear_border_turn;
    /// <summary>
    /// リーダー経験値
    /// </summary>
    int add_exp;
    /// <summary>
    /// ゴールド
    /// </summary>
    int add_money;
    /// <summary>
    /// 最大フロア数
    /// </summary>
    int floorMax;
    /// <summary>
    /// 回復ピース出現率
    /// </summary>
    float recovery_piece_appear_rate;
    /// <summary>
    /// 回復ピースパラメータ上昇率
    /// </summary>
    float recovery_piece_parameter_rate;
    /// <summary>
    /// 攻撃力アップピース出現率
    /// </summary>
    float attack_up_piece_appear_rate;
    /// <summary>
    /// 攻撃力アップピースパラメータ上昇率
    /// </summary>
    float attack_up_piece_parameter_rate;
    /// <summary>
    /// コンティニューできるかどうか
    /// </summary>
    int can_continue;
    /// <summary>
    /// パズルルール
    /// </summary>
    int puzzle_rule;
    /// <summary>
    /// フィールド地形
    /// </summary>
    int field_base;
    /// <summary>
    /// フィールドタイプ
    /// </summary>
    int field_type;
    /// <summary>
    /// バトル背景
    /// </summary>
    int background;
    /// <summary>
    /// 空
    /// </summary>
    int sky;
    /// <summary>
    /// 時間帯
    /// </summary>
    int time_zone;
    /// <summary>
    /// 天候
    /// </summary>
    int weather;
    /// <summary>
    /// 雲
    /// </summary>
    int cloud;
    /// <summary>
    /// レンズフレア
    /// </summary>
    int lens_flare_type;
    /// <summary>
    /// 環境音
    /// </summary>
    int environment_sound;
    /// <summary>
    /// バトルBGM
    /// </summary>
    int bgm;
    /// <summary>
    /// ボスBGM
    /// </summary>
    int boss_bgm;
    /// <summary>
    /// スーパーボスBGM
    /// </summary>
    int super_boss_bgm;
    /// <summary>
    /// 侵入ボスBGM
    /// </summary>
    int intrusion_boss_bgm;
    /// <summary>
    /// バトルBGM導入
    /// </summary>
    int bgm_intro_flg;
    /// <summary>
    /// ボスBGM導入
    /// </summary>
    int boss_bgm_intro_flg;
    /// <summary>
    /// スーパーボスBGM導入
    /// </summary>
    int super_boss_bgm_intro_flg;
    /// <summary>
    /// 侵入ボスBGM導入
    /// </summary>
    int intrusion_boss_bgm_intro_flg;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleInfo()
    {
        // Numeric settings start at zero, so an instance that is never filled has no luck, rates,
        // rewards or environment selection.
        this.dungeon_id = 0;
        this.stage_id = 0;
        this.fluke = 0;
        this.panel_diffic = 0;
        this.lead1 = 0;
        this.lead2 = 0;
        this.lead3 = 0;
        this.lead_down_rate = 0;
        this.lead_stop_chain = 0;
        this.bomb_rate = 0;
        this.clear_border_turn = 0;
        this.add_exp = 0;
        this.add_money = 0;
        this.floorMax = 0;
        // The four piece rates are floats; the literal 0 converts implicitly to 0f.
        this.recovery_piece_appear_rate = 0;
        this.recovery_piece_parameter_rate = 0;
        this.attack_up_piece_appear_rate = 0;
        this.attack_up_piece_parameter_rate = 0;
        // Environment and BGM fields keep these zeros if FixData finds no dungeon master record
        // and the stage is not guerrilla.
        this.field_base = 0;
        this.field_type = 0;
        this.background = 0;
        this.sky = 0;
        this.time_zone = 0;
        this.weather = 0;
        this.cloud = 0;
        this.lens_flare_type = 0;
        this.environment_sound = 0;
        this.bgm = 0;
        this.boss_bgm = 0;
        this.super_boss_bgm = 0;
        this.intrusion_boss_bgm = 0;
        // The intro flags stay zero until FixData copies them from a dungeon record found by
        // dungeon_id.
        this.bgm_intro_flg = 0;
        this.boss_bgm_intro_flg = 0;
        this.super_boss_bgm_intro_flg = 0;
        this.intrusion_boss_bgm_intro_flg = 0;

        // can_continue is the only field with a non-zero default. It stays 1 when FixData finds no
        // dungeon record, because only the first lookup writes it.
        this.can_continue = 1;
        // puzzle_rule also has no setter, so a value other than zero comes only from the dungeon
        // record in FixData.
        this.puzzle_rule = 0;
    }
    
    /// <summary>
    /// ダンジョンID１のプロパティ
    /// </summary>
    public int DungeonId
    {
        // FixData uses this id as its first master-data lookup key. Changing it after FixData
        // leaves the copied environment and BGM unchanged.
        get { return this.dungeon_id; }
        set { this.dungeon_id = value; }
    }
    /// <summary>
    /// ステージＩＤのプロパティ
    /// </summary>
    public int StageId
    {
        // FixData passes this together with DungeonId to the guerrilla check, and alone to find
        // the field dungeon record for a guerrilla stage.
        get { return this.stage_id; }
        set { this.stage_id = value; }
    }
    /// <summary>
    /// 運数値のプロパティ
    /// </summary>
    public int Fluke
    {
        get { return this.fluke; }
        set { this.fluke = value; }
    }
    /// <summary>
    /// パネル難度のプロパティ
    /// </summary>
    public int PanelDiffic
    {
        get { return this.panel_diffic; }
        set { this.panel_diffic = value; }
    }
    /// <summary>
    /// 先頭モンスター１のプロパティ
    /// </summary>
    public int Lead1
    {
        get { return this.lead1; }
        set { this.lead1 = value; }
    }
    /// <summary>
    /// 先頭モンスター２のプロパティ
    /// </summary>
    public int Lead2
    {
        get { return this.lead2; }
        set { this.lead2 = value; }
    }
    /// <summary>
    /// 先頭モンスター３のプロパティ
    /// </summary>
    public int Lead3
    {
        get { return this.lead3; }
        set { this.lead3 = value; }
    }
    /// <summary>
    /// 先頭能力ダウン確率のプロパティ
    /// </summary>
    public int LeadDownRate
    {
        get { return this.lead_down_rate; }
        set { this.lead_down_rate = value; }
    }
    /// <summary>
    /// 先頭チェインストップのプロパティ
    /// </summary>
    public int LeadStopChain
    {
        get { return this.lead_stop_chain; }
        set { this.lead_stop_chain = value; }
    }
    /// <summary>
    /// 爆弾出現確率のプロパティ
    /// </summary>
    public int BombRate
    {
        get { return this.bomb_rate; }
        set { this.bomb_rate = value; }
    }
    /// <summary>
    /// クリアボーダーターン数のプロパティ
    /// </summary>
    public int ClearBorderTurn
    {
        get { return this.clear_border_turn; }
        set { this.clear_border_turn = value; }
    }
    /// <summary>
    /// リーダー経験値のプロパティ
    /// </summary>
    public int AddExp
    {
        get { return this.add_exp; }
        set { this.add_exp = value; }
    }
    /// <summary>
    /// ゴールドのプロパティ
    /// </summary>
    public int AddMoney
    {
        get { return this.add_money; }
        set { this.add_money = value; }
    }
    /// <summary>
    /// 最大フロア数のプロパティ
    /// </summary>
    public int FloorMax
    {
        // Stored as given; nothing shown here checks it against floor data.
        get { return this.floorMax; }
        set { this.floorMax = value; }
    }
    /// <summary>
    /// 回復ピース出現率のプロパティ
    /// </summary>
    public float RecoveryPieceAppearRate
    {
        // The piece rates are plain floats with no range check in this class.
        get { return this.recovery_piece_appear_rate; }
        set { this.recovery_piece_appear_rate = value; }
    }
    /// <summary>
    /// 回復ピースパラメータ上昇率のプロパティ
    /// </summary>
    public float RecoveryPieceParameterRate
    {
        get { return this.recovery_piece_parameter_rate; }
        set { this.recovery_piece_parameter_rate = value; }
    }
    /// <summary>
    /// 攻撃力アップピース出現率のプロパティ
    /// </summary>
    public float AttackUpPieceAppearRate
    {
        get { return this.attack_up_piece_appear_rate; }
        set { this.attack_up_piece_appear_rate = value; }
    }
   
    /// <summary>
    /// 攻撃力アップピースパラメータ上昇率のプロパティ
    /// </summary>
    public float AttackUpPieceParameterRate
    {
        get { return this.attack_up_piece_parameter_rate; }
        set { this.attack_up_piece_parameter_rate = value; }
    }
    /// <summary>
    /// コンティニューできるかどうか
    /// </summary>
	public int CanContinue
	{
		// Returns 1 unless FixData found a dungeon record and copied that record's value.
		get { return this.can_continue; }
	}
    /// <summary>
    /// パズルルール
    /// </summary>
	public int PuzzleRule
	{
		// Zero until FixData copies the rule from the dungeon record.
		get { return this.puzzle_rule; }
	}
	/// <summary>
    /// フィールド地形
    /// </summary>
	public int FieldBase
	{
		// A value set here survives only if FixData finds no record. Set it after FixData if the
		// caller's value must win.
		get { return this.field_base; }
		set { this.field_base = value; }
	}
    /// <summary>
    /// フィールドタイプ
    /// </summary>
	public int FieldType
	{
		get { return this.field_type; }
		set { this.field_type = value; }
	}
    /// <summary>
    /// バトル背景
    /// </summary>
	public int Background
	{
		get { return this.background; }
		set { this.background = value; }
	}
    /// <summary>
    /// 空
    /// </summary>
	public int Sky
	{
		get { return this.sky; }
		set { this.sky = value; }
	}
    /// <summary>
    /// 時間帯
    /// </summary>
	public int TimeZone
	{
		get { return this.time_zone; }
		set { this.time_zone = value; }
	}
    /// <summary>
    /// 天候
    /// </summary>
	public int Weather
	{
		get { return this.weather; }
		set { this.weather = value; }
	}
    /// <summary>
    /// 雲
    /// </summary>
	public int Cloud
	{
		get { return this.cloud; }
		set { this.cloud = value; }
	}
    /// <summary>
    /// レンズフレア
    /// </summary>
	public int LensFlareType
	{
		// Both FixData branches write this, and the guerrilla branch runs last, so its field
		// record takes precedence.
		get { return this.lens_flare_type; }
	}
    /// <summary>
    /// 環境音
    /// </summary>
	public int EnvironmentSound
	{
		get { return this.environment_sound; }
		set { this.environment_sound = value; }
	}
    /// <summary>
    /// バトルBGM
    /// </summary>
	public int Bgm
	{
		// Only the dungeon_id lookup writes Bgm; the guerrilla branch leaves it as copied.
		get { return this.bgm; }
		set { this.bgm = value; }
	}
    /// <summary>
    /// ボスBGM
    /// </summary>
	public int BossBgm
	{
		get { return this.boss_bgm; }
		set { this.boss_bgm = value; }
	}
    /// <summary>
    /// スーパーボスBGM
    /// </summary>
	public int SuperBossBgm
	{
		get { return this.super_boss_bgm; }
		set { this.super_boss_bgm = value; }
	}
    /// <summary>
    /// 侵入ボスBGM
    /// </summary>
	public int IntrusionBossBgm
	{
		get { return this.intrusion_boss_bgm; }
		set { this.intrusion_boss_bgm = value; }
	}

    /// <summary>
    /// バトルBGM導入
    /// </summary>
	public int BgmIntroFlg
	{
		// Read-only; the value comes from the dungeon record found by dungeon_id.
		get { return this.bgm_intro_flg; }
	}
    /// <summary>
    /// ボスBGM導入
    /// </summary>
	public int BossBgmIntroFlg
	{
		get { return this.boss_bgm_intro_flg; }
	}
    /// <summary>
    /// スーパーボスBGM導入
    /// </summary>
	public int SuperBossBgmIntroFlg
	{
		get { return this.super_boss_bgm_intro_flg; }
	}
    /// <summary>
    /// 侵入ボスBGM導入
    /// </summary>
	public int IntrusionBossBgmIntroFlg
	{
		get { return this.intrusion_boss_bgm_intro_flg; }
	}
    
    /// <summary>
    /// Two passes over master data, where later writes win. The first pass copies from the record
    /// for dungeon_id. The second pass runs only for a guerrilla stage and replaces the nine
    /// environment values with those of a field dungeon reached through stage_id. FixData can be
    /// called again and each call overwrites the same fields; it never resets them to defaults.
    /// </summary>
    public void FixData()
    {
        // Looks up the dungeon master record keyed by dungeon_id.
        WorldDungeonMasterData dungeonData =
            masterDataManager.Instance.getWorldDungeonMasterData( this.dungeon_id );
        // When the record is null, nothing is written and every field keeps its constructor
        // default or setter value.
        if( dungeonData != null ){
            this.field_base = dungeonData.FieldBase;
            this.field_type = dungeonData.FieldType;
            this.background = dungeonData.Background;
            this.sky = dungeonData.Sky;
            this.time_zone = dungeonData.TimeZone;
            this.weather = dungeonData.Weather;
            this.cloud = dungeonData.Cloud;
            this.lens_flare_type = dungeonData.LensFlareType;
            this.environment_sound = dungeonData.EnvironmentSound;
            this.bgm = dungeonData.Bgm;
            this.boss_bgm = dungeonData.BossBgm;
            this.super_boss_bgm = dungeonData.SuperBossBgm;
            this.intrusion_boss_bgm = dungeonData.IntrusionBossBgm;
            this.bgm_intro_flg = dungeonData.BgmIntroFlg;
            this.boss_bgm_intro_flg = dungeonData.BossBgmIntroFlg;
            this.super_boss_bgm_intro_flg = dungeonData.SuperBossBgmIntroFlg;
            this.intrusion_boss_bgm_intro_flg = dungeonData.IntrusionBossBgmIntroFlg;
            // These two are the only places in the class that change can_continue and puzzle_rule
            // after construction.
            this.can_continue = dungeonData.CanContinue;
            this.puzzle_rule =  dungeonData.PuzzleRule;
        }

        // ゲリラダンジョンの場合はフィールド設定を情報源にして環境データを設定
        GuerrillaDungeonInfo guerrillaDungeonInfo = masterDataManager.Instance.worldQuestData.GetGuerrillaDungeonInfo( this.dungeon_id, this.stage_id );
        // This check runs whether or not the first lookup succeeded. A guerrilla stage can
        // therefore get its environment even when dungeon_id has no master record.
        if( guerrillaDungeonInfo != null )
        {
            // ゲリラダンジョンの場合はフィールド設定を情報源にして環境データを設定
            WorldDungeonMasterData worldData = masterDataManager.Instance.getWorldDungeonMasterDataByStageId( this.stage_id );
            // worldData is the dungeon record found by stage id. It is used only to read
            // WorldDungeonID, the key of the field source.
            if( worldData != null )
            {
                // Example: stage 50 resolves to a record whose WorldDungeonID is 12. Record 12's
                // environment then replaces what was copied from dungeon_id's record.
                WorldDungeonMasterData field_data = masterDataManager.Instance.getWorldDungeonMasterData( worldData.WorldDungeonID );
                if( field_data != null )
                {
                    // Only the nine environment values are replaced. Continue flag, puzzle rule
                    // and intro flags keep their values from the first lookup.
                    this.field_base = field_data.FieldBase;
                    this.field_type = field_data.FieldType;
                    this.background = field_data.Background;
                    this.sky = field_data.Sky;
                    this.time_zone = field_data.TimeZone;
                    this.weather = field_data.Weather;
                    this.cloud = field_data.Cloud;
                    this.lens_flare_type = field_data.LensFlareType;
                    this.environment_sound = field_data.EnvironmentSound;
                    // BGMはダンジョンテーブルを使用
                }
            }
        }
    }

    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {

    }
}
