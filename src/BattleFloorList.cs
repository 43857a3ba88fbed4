/// <summary>
/// One battle floor: its type, experience value, and the opening and closing message ids, which
/// FixData turns into message objects.
/// </summary>
public class BattleFloorList
{
    /// <summary>
    /// FloorType is stored as a plain int, so these values must stay in this order. Inserting a
    /// member shifts every value after it.
    /// </summary>
    public enum FLOOR_TYPE
    {
		FLOOR_TYPE_NONE = 0,	//未定義
		FLOOR_TYPE_NORMAL,		//通常
		FLOOR_TYPE_BOSS,		//ボスフロア
		FLOOR_TYPE_AREA_BOSS,	//エリアボス
		FLOOR_TYPE_WORLD_BOSS,	//ワールドボス
		FLOOR_TYPE_AROUSAL_BOSS,//覚醒者ボス
		FLOOR_TYPE_BONUS,		//ボーナスフロア
		FLOOR_TYPE_TEMPLE_BOSS_START, // 神殿ボスフロア
		FLOOR_TYPE_ADVENT_AROUSAL_BOSS, // 降臨覚醒者ボス
		FLOOR_TYPE_EVENT_TRESPASSING_BOSS, // 降臨(復讐)ボス
		FLOOR_TYPE_EVENT_TRESPASSING_BOSS_LAST, // 降臨ラストボス
        FLOOR_TYPE_ADVENT_BOSS, // 降臨超絶ボス
    };

    /// <summary>
    /// フロアID
    /// </summary>
    int floorId;
    /// <summary>
    /// フロアタイプ
    /// </summary>
    int floorType;
    /// <summary>
	/// 遺跡経験値
	/// </summary>
	int floorExp;
    /// <summary>
    /// 開幕イベントメッセージID
    /// </summary>
    int[] start_message_ids;
    /// <summary>
    /// 退場イベントメッセージID
    /// </summary>
    int[] end_message_ids;
    /// <summary>
    /// 開幕イベントメッセージ
    /// </summary>
    BattleFloorMessage[] startMessages;
    /// <summary>
    /// 退場イベントメッセージ
    /// </summary>
    BattleFloorMessage[] endMessages;

    /// <summary>
    /// 開幕イベント有効メッセージ
    /// </summary>
    string start_name;
    string start_message;
    /// <summary>
    /// 退場イベント有効メッセージ
    /// </summary>
    string end_name;
    string end_message;
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleFloorList()
    {
        this.floorId = 0;
        this.floorType = 0;
        this.floorExp = 0;
        // All four arrays start empty instead of null, so FixData and the Length checks work on a
        // floor that has no messages.
        this.start_message_ids = new int[0];
        this.end_message_ids = new int[0];
        this.startMessages = new BattleFloorMessage[0];
        this.endMessages = new BattleFloorMessage[0];
    }
    
    
    /// <summary>
    /// フロアIDのプロパティ
    /// </summary>
    public int FloorId
    {
        get { return this.floorId; }
        set { this.floorId = value; }
    }
    /// <summary>
    /// フロアタイプのプロパティ
    /// </summary>
    public int FloorType
    {
        get { return this.floorType; }
        set { this.floorType = value; }
    }
    /// <summary>
    /// 遺跡経験値のプロパティ
    /// </summary>
    public int FloorExp
    {
        get { return this.floorExp; }
        set { this.floorExp = value; }
    }
    /// <summary>
    /// 開幕イベントメッセージIDのプロパティ
    /// </summary>
    public int[] StartMessageIds
    {
        get { return this.start_message_ids; }
        set { this.start_message_ids = value; }
    }
    /// <summary>
    /// 退場イベントメッセージIDのプロパティ
    /// </summary>
    public int[] EndMessageIds
    {
        get { return this.end_message_ids; }
        set { this.end_message_ids = value; }
    }
    /// <summary>
    /// 開幕イベントメッセージのプロパティ
    /// </summary>
    public BattleFloorMessage[] StartMessages
    {
        get { return this.startMessages; }
        set { this.startMessages = value; }
    }
    /// <summary>
    /// 退場イベントメッセージのプロパティ
    /// </summary>
    public BattleFloorMessage[] EndMessages
    {
        get { return this.endMessages; }
        set { this.endMessages = value; }
    }
    /// <summary>
    /// 開幕イベント有効メッセージ
    /// </summary>
    public string StartName
    {
        get { return this.start_name; }
        set { this.start_name = value; }
    }
    public string StartMessage
    {
        get { return this.start_message; }
        set { this.start_message = value; }
    }
    /// <summary>
    /// 退場イベント有効メッセージ
    /// </summary>
    public string EndName
    {
        get { return this.end_name; }
        set { this.end_name = value; }
    }
    public string EndMessage
    {
        get { return this.end_message; }
        set { this.end_message = value; }
    }
    
    /// <summary>
    /// Rebuilds both message arrays from the current id arrays. If the ids change afterwards, call
    /// it again, or the messages will not match the ids.
    /// </summary>
    public void FixData()
    {
        // Each array comes back sorted by ascending Priority, so index 0 holds the lowest priority
        // value.
        this.startMessages = BattleFloorMessage.CreateBattleFloorMessage(this.start_message_ids);
        this.endMessages = BattleFloorMessage.CreateBattleFloorMessage(this.end_message_ids);
        return;
    }
    
    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {
        return;
    }
}
