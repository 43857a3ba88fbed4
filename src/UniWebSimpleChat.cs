/*
 * Drives a debug screen for chat and multiplayer messages over the shared APISocket singleton.
 * Update connects once, then, after IsConnected becomes true, registers receive callbacks for the
 * string and int chat ids. Those callbacks append each received value to the GUIText through
 * Merge. OnGUI draws a text field and a set of buttons on every GUI event, and each button builds
 * a fixed parameter object and hands it to APISocket.Instance.Send under its socket id. OnDestroy
 * exits the two chat ids that Update registered.
 */
using UnityEngine;

public class UniWebSimpleChat : MonoBehaviour
{
    /// <summary>
    /// GUIText on the same GameObject, fetched and cleared in Awake. The component must be present,
    /// or setting text in Awake throws a NullReferenceException.
    /// </summary>
    private GUIText _text;
    /// <summary>
    /// Current contents of the text field. OnGUI passes it back into GUI.TextField on every event
    /// so typed text survives between frames, and both send buttons read it.
    /// </summary>
    private string temp = string.Empty;
    private WebSocketClientExample script;
    /// <summary>
    /// One-shot flags: is_init guards the Connect call and is_init_connected guards callback
    /// registration, so each runs once per component lifetime.
    /// </summary>
    private bool is_init = false;
    private bool is_init_connected = false;
    
    void Awake()
    {
        _text = gameObject.GetComponent<GUIText>();
        _text.text = string.Empty;
    }

    /// <summary>
    /// Undoes the two Entry registrations made in Update once the connection came up.
    /// </summary>
    void OnDestroy() {
        APISocket.Instance.Exit( APISocketId.DEBUG_SEND_CHAT_AS_STRING );
        APISocket.Instance.Exit( APISocketId.DEBUG_SEND_CHAT_AS_INT );
    }
    
    void Update()
    {
        // First frame only. forceMeId is assigned before Connect is called, and the flag stops
        // later frames from connecting again.
        if( is_init == false ) {
            APISocket.Instance.forceMeId = 304427;
            APISocket.Instance.Connect( true );
            is_init = true;
        }
        // 接続が完了しました
        if( is_init_connected == false && APISocket.Instance.IsConnected == true ) {
            // The connection is polled every frame, and registration runs on the first frame that
            // IsConnected is true. successCB handles string chat and successCB2 int chat, with
            // OnClosedSocket as the close callback for both. SetClose installs
            // OnClosedSocketByForce separately.
            APISocket.Instance.Entry( APISocketId.DEBUG_SEND_CHAT_AS_STRING, successCB, OnClosedSocket );
            APISocket.Instance.Entry( APISocketId.DEBUG_SEND_CHAT_AS_INT, successCB2, OnClosedSocket );
            APISocket.Instance.SetClose( OnClosedSocketByForce );
            is_init_connected = true;
            Debug.Log( "# connect complete" );
        }
    }
    
    void Merge( string str )
    {
        // Appends str on a new line. Awake leaves the text empty, so the first Merge("hi") gives
        // "\nhi" and the display begins with a blank line.
        string _current = _text.text;
        _text.text = _current + "\n" + str;
    }

    void successCB( object obj )
    {
        APISocketCallbackDebugSendChatAsString response = obj as APISocketCallbackDebugSendChatAsString;
        Merge( response.Text );
    }

    void successCB2( object obj )
    {
        // Payload delivered for DEBUG_SEND_CHAT_AS_INT. Num is turned into text before merging, so
        // 42 shows as "42".
        APISocketCallbackDebugSendChatAsInt response = obj as APISocketCallbackDebugSendChatAsInt;
        Merge( response.Num.ToString() );
    }
    
    void OnClosedSocket()
    {
    }
    
    void OnClosedSocketByForce()
    {
        // ソケットを切断する時に明示的に自身で切断
        // この時は、Dialog を表示しない方が良いため、情報のみの表示
        Debug.Log( "Force Close...." );
    }
    
    void OnGUI()
    {
        // text field
        Rect rect = new Rect( 10, Screen.height - 50, Screen.width - 100, 40 );
        // GUI.TextField returns the edited string, and assigning it back to temp is what keeps the
        // typing. Every rect is offset from Screen.height, in two columns at x 10 and 200. Button
        // rows run from height-560 down to height-110, 50 px apart, with the field 50 px above the
        // bottom edge.
        temp = GUI.TextField( rect, temp );
        
        // send as string
        if( GUI.Button( new Rect( 10, Screen.height - 110, 150, 50 ), "Send as string" ) )
        {
            // Empty input sends nothing. Any other text, including whitespace, is sent unchanged.
            if( temp != string.Empty )
            {
                APISocketParameterDebugSendChatAsString param = new APISocketParameterDebugSendChatAsString();
                param.text = temp;
                APISocket.Instance.Send( APISocketId.DEBUG_SEND_CHAT_AS_STRING, param );
            }
        }

        // send as int
        if( GUI.Button( new Rect( 200, Screen.height - 110, 150, 50 ), "Send as int" ) )
        {
            if( temp != string.Empty )
            {
                APISocketParameterDebugSendChatAsInt param = new APISocketParameterDebugSendChatAsInt();
                // temp must hold an integer within int range, or int.Parse throws. For example,
                // "12" sends 12, but "1.5" or "abc" throws a FormatException.
                param.number = int.Parse( temp );
                APISocket.Instance.Send( APISocketId.DEBUG_SEND_CHAT_AS_INT, param );
            }
        }
        
        // retry
        if( GUI.Button( new Rect( 10, Screen.height - 160, 150, 50 ), "Retry" ) )
        {
            APISocket.Instance.SendRetry();
        }
        // ready
        if( GUI.Button( new Rect( 10, Screen.height - 560, 150, 50 ), "Ready" ) )
        {
            Send_MULTI_READY();
        }
        // finish puzzle
        if( GUI.Button( new Rect( 10, Screen.height - 510, 150, 50 ), "FinishPuzzle" ) )
        {
            Send_MULTI_FINISH_PAZZLE();
        }
        // finish turn
        if( GUI.Button( new Rect( 10, Screen.height - 460, 150, 50 ), "FinishTurn" ) )
        {
            Send_MULTI_FINISH_TURN();
        }
        // command (players ) に依存しなくなった版
        if( GUI.Button( new Rect( 200, Screen.height - 460, 150, 50 ), "Command" ) ) {
            Send_MULTI_COMMAND();
        }
        // damaged
        if( GUI.Button( new Rect( 10, Screen.height - 410, 150, 50 ), "Damaged" ) )
        {
            Send_MULTI_DAMAGED();
        }
        // multi result
        if( GUI.Button( new Rect( 10, Screen.height - 360, 150, 50 ), "Result" ) )
        {
            Send_MULTI_RESULT();
        }
        // Multi Continue
        if( GUI.Button( new Rect( 200, Screen.height - 360, 150, 50 ), "Continue" ) )
        {
            Send_MULTI_CONTINUE();
        }
        // ルーム戻る
        if( GUI.Button( new Rect( 10, Screen.height - 310, 150, 50 ), "ReturnRoom" ) ) {
            Send_RETURN_ROOM();
        }
        // 味方死亡
        if( GUI.Button( new Rect( 200, Screen.height - 310, 150, 50 ), "DeadPlayer" ) ) {
            Send_DEAD_PLAYER();
        }
        // start enemy
        if( GUI.Button( new Rect( 10, Screen.height - 260, 150, 50 ), "StartEnemy2" ) ) {
            Send_MULTI_START_ENEMY2();
        }
        // パーミッション要求
        if( GUI.Button( new Rect( 10, Screen.height - 210, 150, 50 ), "RequestPermit" ) ) {
            Send_REQUEST_PERMIT();
        }
        // パーミッション返信
        if( GUI.Button( new Rect( 200, Screen.height - 210, 150, 50 ), "RespondPermit" ) ) {
            Send_RESPOND_PERMIT();
        }
        
    }
    
    // MULTI_READY
    private void Send_MULTI_READY()
    {
        APISocketParameterMultiReady param = new APISocketParameterMultiReady();
        APISocket.Instance.Send( APISocketId.MULTI_READY, param );
    }
    
    // MULTI_COMMAND 依存しなくなった版
    void Send_MULTI_COMMAND() {
        APISocketParameterMultiCommand param = new APISocketParameterMultiCommand();
        // Three entries, one per category. Index 0 is ACTION (attack 3000, categoryId 32,
        // attributes tribe=human and rate="2", all targets). Index 1 is PUZZLE (attack 500,
        // critical, targetIndex 0). Index 2 is AUTO (attack 0, recovery 1500, monsterId 2, all
        // targets).
        param.lists = new APISocketParameterMultiCommandList[ 3 ];
        for( int ii = 0; ii < param.lists.Length; ii++ ) {
            APISocketParameterMultiCommandList p = new APISocketParameterMultiCommandList();
            APISocketMultiCommand c = p.command;
            switch( ii ) {
            case 0: // アクション
                c.attack = 3000;
                c.attribute = new System.Collections.Generic.Dictionary< string, string >();
                c.attribute.Add( "tribe", "human" );
                c.attribute.Add( "rate", ( 2 ).ToString() );
                c.categoryType = APISocketMultiCommand.CATEGORY_TYPE.ACTION;
                c.categoryId = 32;
                c.isCritical = false;
                c.monsterId = 1;
                c.recovery = 0;
                c.SetTargetAll();
                break;
            case 1: // パズル
                c.attack = 500;
                c.attribute = new System.Collections.Generic.Dictionary< string, string >();
                c.categoryType = APISocketMultiCommand.CATEGORY_TYPE.PUZZLE;
                c.categoryId = 0;
                c.isCritical = true;
                c.monsterId = 1;
                c.recovery = 0;
                c.targetIndex = 0;
                break;
            case 2: // 自動
                c.attack = 0;
                c.attribute = new System.Collections.Generic.Dictionary< string, string >();
                c.categoryType = APISocketMultiCommand.CATEGORY_TYPE.AUTO;
                c.categoryId = 0;
                c.isCritical = false;
                c.monsterId = 2;
                c.recovery = 1500;
                c.SetTargetAll();
                break;
            }
            // The loop runs to param.lists.Length while the switch handles only 0 to 2. Enlarging
            // the array would store extra entries without any of these settings.
            param.lists[ ii ] = p;
        }
        APISocket.Instance.Send( APISocketId.MULTI_COMMAND, param );
    }
    
    // MULTI_FINISH_PUZZLE パズルが終わった
    // 味方全員分揃ったら COMMON_START_TURN 送信
    void Send_MULTI_FINISH_PAZZLE() {
        APISocketParameterMultiFinishPuzzle param = new APISocketParameterMultiFinishPuzzle();
        APISocket.Instance.Send( APISocketId.MULTI_FINISH_PUZZLE, param );
    }
    
    // MULTI_FINISH_TURN 依存しなくなった版
    // アクション・パズルコマンドの実行が終了したクライアントが送信
    void Send_MULTI_FINISH_TURN() {
        // Builds a start-turn payload with four players, one enemy and one damage entry, and sends
        // it under MULTI_START_TURN.
        APISocketParameterMultiStartTurn tParam = new APISocketParameterMultiStartTurn();
        
        APISocketParameterMultiStartTurnInfo info = new APISocketParameterMultiStartTurnInfo();
        APISocketParameterMultiStartTurnInfoPlayer[] players = new APISocketParameterMultiStartTurnInfoPlayer[ 4 ];
        for( int ii = 0; ii < players.Length; ii++ ) {
            players[ ii ] = new APISocketParameterMultiStartTurnInfoPlayer();

            // HP drops by 500 per index: 4000, 3500, 3000, 2500. Only player 0 is flagged dead.
            players[ ii ].hp = 4000 - 500 * ii;
            // Reads debug_user_id at indexes 0 to 3, so it must hold at least four entries.
            players[ ii ].userId = APISocketMultiCommon.debug_user_id[ ii ];
            players[ ii ].deadFlg = ( ii == 0 ) ? true : false;
        }
        
        info.players = players;
        
        APISocketParameterMultiStartTurnInfoEnemy[] enemys = new APISocketParameterMultiStartTurnInfoEnemy[ 1 ];
        for( int ii = 0; ii < enemys.Length; ii++ ) {
            enemys[ ii ] = new APISocketParameterMultiStartTurnInfoEnemy();

            enemys[ ii ].index = 0;
            enemys[ ii ].turn = 1;
        }
        
        info.enemys = enemys;
        
        APISocketMultiDamage[] damages = new APISocketMultiDamage[ 1 ];
        for( int ii = 0; ii < damages.Length; ii++ ) {
            damages[ ii ] = new APISocketMultiDamage();

            damages[ ii ].index = 0;
            // A single 5000 damage against enemy index 0, the same enemy given turn 1 above.
            damages[ ii ].damage = 5000;
        }
        
        info.damages = damages;
        
        tParam.info = info;
        
        APISocket.Instance.Send( APISocketId.MULTI_START_TURN, tParam );
    }
    
    // MULTI_DAMAGED
    // ダメージコマンドの実行が終了したクライアントが送信
    void Send_MULTI_DAMAGED()
    {
        APISocketParameterMultiDamaged tParam = new APISocketParameterMultiDamaged();

        tParam.damaged = new APISocketMultiDamagedByEnemy();
        // Fixed damage of 3000 taken from the enemy.
        tParam.damaged.damage = 3000;
        
        APISocket.Instance.Send( APISocketId.MULTI_DAMAGED, tParam );
    }
    
    // MULTI_RESULT
    void Send_MULTI_RESULT()
    {
        APISocketParameterMultiResult param = new APISocketParameterMultiResult();
        
        param.clear = 1;
        param.collectionMonsterList = new int[ 1 ];
        param.collectionMonsterList[ 0 ] = 1;
        APISocket.Instance.Send( APISocketId.MULTI_RESULT, param );
    }
    
    // Multi Continue
    void Send_MULTI_CONTINUE()
    {
        APISocketParameterMultiContinue param = new APISocketParameterMultiContinue();
        param.isContinue = true;
        APISocket.Instance.Send( APISocketId.MULTI_CONTINUE, param );
    }
    
    // ルーム戻る
    void Send_RETURN_ROOM()
    {
        APISocketParameterMultiReturnRoom param = new APISocketParameterMultiReturnRoom();
        APISocket.Instance.Send( APISocketId.MULTI_RETURN_ROOM, param );
    }
    
    // 味方死亡
    void Send_DEAD_PLAYER() {
        APISocketParameterDeadPlayer param = new APISocketParameterDeadPlayer();
        APISocket.Instance.Send( APISocketId.MULTI_DEAD_PLAYER, param );
    }
    
    // MULTI_START_ENEMY2 依存しなくなった版
    void Send_MULTI_START_ENEMY2() {
        APISocketParameterMultiStartEnemy param = new APISocketParameterMultiStartEnemy();
        
        System.Collections.Generic.List< APISocketParameterMultiStartEnemyDamage > damageList = new System.Collections.Generic.List< APISocketParameterMultiStartEnemyDamage >();
        // The loop bound of 1 gives a single damage entry: 5000 to enemy 0.
        for( int ii = 0; ii < 1; ii++ ) {
            APISocketParameterMultiStartEnemyDamage d = new APISocketParameterMultiStartEnemyDamage();
            d.enemyIndex = 0;
            d.damage = 5000;
            damageList.Add( d );
        }
        param.damageList = damageList;
        
        System.Collections.Generic.List< APISocketMultiEnemyAttackInfo > enemyAttackInfo = new System.Collections.Generic.List< APISocketMultiEnemyAttackInfo >();
        // Three attack entries whose values rise with the enemy index. Enemy 0 gets actionIndex 3,
        // targetNum 1, motionNum 0, timeNum 3 and pointNum 2, while enemy 2 gets 5, 3, 2, 5 and 4.
        // Each targets only user 304427, the same value assigned to forceMeId in Update.
        for( int ii = 0; ii < 3; ii++ ) {
            APISocketMultiEnemyAttackInfo info = new APISocketMultiEnemyAttackInfo();
            info.enemyIndex = ii;
            info.targetUserIds = new int[ 1 ];
            info.targetUserIds[ 0 ] = 304427;
            info.actionIndex = 3 + ii;
            info.targetNum = 1 + ii;
            info.motionNum = ii;
            info.timeNum = 3 + ii;
            info.pointNum = 2 + ii;
            
            enemyAttackInfo.Add( info );
        }
        param.enemyAttackInfo = enemyAttackInfo;
        
        // Sent under MULTI_START_ENEMY, even though the button and method carry the ENEMY2 name.
        APISocket.Instance.Send( APISocketId.MULTI_START_ENEMY, param );
    }
    
    // パーミッション要求
    void Send_REQUEST_PERMIT() {
        APISocketParameterMatchingRequestPermit param = new APISocketParameterMatchingRequestPermit();
        param.deckNumber = 0;
        APISocket.Instance.Send( APISocketId.MATHING_REQUEST_PERMIT, param );
    }
    
    // パーミッション返信
    void Send_RESPOND_PERMIT() {
        APISocketParameterMatchingRespondPermit param = new APISocketParameterMatchingRespondPermit();
        // Always answers with PERMIT. This screen sends no other status.
        param.permitStatus = MatchingPermitStatus.PERMIT;
        APISocket.Instance.Send( APISocketId.MATHING_RESPOND_PERMIT, param );
    }
}
