/*
 * Declares the step numbers GameBattle2 uses for its shuffle, skill and rainbow sub-sequences,
 * plus the kind of a unit attack. Each enum numbers its members upward in declaration order from
 * its first value, so adding a member in the middle renumbers every member after it.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
    //=========================================================================
    // シーケンス

    public enum _SUB_SEQ_SHUFFLE
    {
        /// <summary>
        /// Steps run check, confirm, then each move as an _INIT step followed by its running step,
        /// with the shuffle itself between the move to the centre and the move back.
        /// </summary>
        _SUB_SEQ_SHUFFLE_CHECK = 0,             // 盤面チェック
        _SUB_SEQ_SHUFFLE_CONFIRM,               // シャッフル確認

        _SUB_SEQ_SHUFFLE_CENTER_MOVE_INIT,      // 盤面を中央へ移動
        _SUB_SEQ_SHUFFLE_CENTER_MOVE,
        
        _SUB_SEQ_SHUFFLE_SET,                   // シャッフル

        _SUB_SEQ_SHUFFLE_BACK_MOVE_INIT,        // 元にもどる
        _SUB_SEQ_SHUFFLE_BACK_MOVE,
    };

    public enum _SUB_SEQ_SKILL
    {
        /// <summary>
        /// Fifteen steps numbered 0 to 14, ending with _SUB_SEQ_SKILL_END at 14.
        /// </summary>
        _SUB_SEQ_SKILL_INIT = 0,                                // 初期化

        _SUB_SEQ_SKILL_JUDGE,                                   // ドロップ判定
        _SUB_SEQ_SKILL_ATTACK,                                  // ブロック攻撃
        _SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT,                 // 敵にダメージあたり判定

		_SUB_SEQ_SKILL_BOSS_DEAD_TALK,                          // ボス死亡会話

        _SUB_SEQ_SKILL_ALL_DELETE_SET,                          // 全消し
        _SUB_SEQ_SKILL_ALL_DELETE_WAIT,                         // 全消し終了待ち


        _SUB_SEQ_SKILL_NORMAL_ATTACK,                           // 通常攻撃  

        _SUB_SEQ_SKILL_EGG_DROP,                                // 天井から降ってくる
        _SUB_SEQ_SKILL_EGG_DROP_CHECK,

        _SUB_SEQ_SKILL_EGG_SHUFFLE_INIT,                        // 着せかえ
        _SUB_SEQ_SKILL_EGG_SHUFFLE,

        _SUB_SEQ_SKILL_ENEMY_DEAD_CHECK,                        // 死亡チェック

        _SUB_SEQ_SKILL_ENEMY_DEAD_MOVE,                         // 死亡開始

        _SUB_SEQ_SKILL_END,
    };


    public enum _SUB_SEQ_RAINBOW_RAINBOW
    {
        /// <summary>
        /// Nine steps numbered 0 to 8; each _INIT member comes directly before its running
        /// counterpart.
        /// </summary>
        _SUB_SEQ_RAINBOW_RAINBOW_INIT = 0,                      // 初期化

        _SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE_INIT,                 // 卵が虹へ吸収
        _SUB_SEQ_RAINBOW_RAINBOW_EGG_MOVE,

        _SUB_SEQ_RAINBOW_RAINBOW_ANIME_INIT,                    // 演出
        _SUB_SEQ_RAINBOW_RAINBOW_ANIME,

        _SUB_SEQ_RAINBOW_RAINBOW_START_ANIME_INIT,              // 断末魔演出
        _SUB_SEQ_RAINBOW_RAINBOW_START_ANIME,


        _SUB_SEQ_RAINBOW_RAINBOW_EGG_DELETE,                    // エッグを削除する

        _SUB_SEQ_RAINBOW_RAINBOW_END_ANIME,                     // 演出終了

    };

    // 攻撃種別
    public enum _UNIT_ATTACK_TYPE
    {
        /// <summary>
        /// With NONE at -1, NORMAL is 0 and the real attack kinds run 0 to 4.
        /// </summary>
        _UNIT_ATTACK_TYPE_NONE = -1,            // なし
        _UNIT_ATTACK_TYPE_NORMAL,               // 通常
        _UNIT_ATTACK_TYPE_COUNTER,              // カウンター
        _UNIT_ATTACK_TYPE_ADD_ATTACK,           // 追加攻撃
        _UNIT_ATTACK_TYPE_CONTINUITY_ATTACK,    // 連続遅延攻撃
        _UNIT_ATTACK_TYPE_ACTION_SKILL,         // アクションスキル
    };
}
