/*
 * Animates a dungeon map object around the rest position captured in the constructor. manager() is
 * meant to be called once per frame and runs one of three animations chosen by state: a forward
 * walk with a vertical bob, a horizontal damage shake or a vertical shake. The walk reports its
 * end through gameBattle2.mapMoveEnd and along the way triggers the walk sound and, on long walks,
 * the mask fade-in. The two shakes count shakeCount down and put state back to NONE themselves.
 */
using UnityEngine;

/// <summary>
/// ダンジョンマップコントローラ
/// </summary>
public class gb2MapController
{
    public GameObject obj;
    public Vector3 defaultPos;

    public enum _MAP_STATE
    {
        _MAP_STATE_NONE = 0,
        _MAP_STATE_MOVE,
        _MAP_STATE_DAMAGE,
        _MAP_STATE_SHAKE,
    }

    public _MAP_STATE state = _MAP_STATE._MAP_STATE_NONE;
    [SerializeField]
    private float moveSpeed = 40f;
    /// <summary>
    /// Phase of the walk: 0 rising, 1 falling, 2 finishing on the next call.
    /// </summary>
    public int step;

    public enum _MAP_STEP
    {
        _NONE = -1,
        _STEP1 = 0,
        _STEP2,
    }

    private _MAP_STEP mapStepSeq = _MAP_STEP._NONE;

    private float timeCount = 0;
    /// <summary>
    /// Counts completed rise-and-fall cycles within one walk.
    /// </summary>
    private int walkCount = 0;

    private GameBattle2 gameBattle2;

    private int shakeCount;

    public bool longWalk = false;

    public gb2MapController(GameObject _obj, GameBattle2 _gameBattle2)
    {
        obj = _obj;
        defaultPos = obj.transform.localPosition;
        gameBattle2 = _gameBattle2;
        step = 0;
        walkCount = 0;
        longWalk = false;
        mapStepSeq = gb2MapController._MAP_STEP._STEP1;
    }

    /// <summary>
    /// マップアニメ
    /// </summary>
    public void mapMove()
    {
        Vector3 pos = obj.transform.localPosition;
        if (step == 0)
        {
            // Moves forward by 0.08 × 40 = 3.2 units per second and up by 0.8; at 60 fps that is
            // about 0.013 per frame, so reaching the 0.2 peak takes about 15 frames.
            pos.z -= 0.08f * moveSpeed * Time.deltaTime;
            pos.y += 0.02f * moveSpeed * Time.deltaTime;
            if (defaultPos.y + 0.25f - 0.05f >= pos.y)
            {
                obj.transform.localPosition = pos;
            }
            else
            {
                // Clamps y to the peak so overshoot does not build up, then plays the footstep
                // sound once per cycle.
                pos.y = defaultPos.y + 0.25f - 0.05f;
                obj.transform.localPosition = pos;
                step++;
                gameBattle2.playSeDungeonWalk();
            }
        }
        else if (step == 1)
        {
            pos.z -= 0.08f * moveSpeed * Time.deltaTime;
            pos.y -= 0.02f * moveSpeed * Time.deltaTime;
            obj.transform.localPosition = pos;
            if (defaultPos.y <= pos.y)
            {
                obj.transform.localPosition = pos;
            }
            else
            {
                // Landing snaps y back to rest and completes one cycle.
                pos.y = defaultPos.y;
                obj.transform.localPosition = pos;
                walkCount++;
                step--;
                if (longWalk)
                {
                    // Long walks start the fade-in after the first cycle and end after the fourth;
                    // plain walks just end after four cycles.
                    if (walkCount == 1)
                    {
                        // １ループしたらフェードイン開始
                        gameBattle2.maskFadeinStart();
                    }
                    else if (walkCount == 4)
                    {
                        // １ループしてから数歩歩いて終わり
                        step = 2;
                        walkCount = 0;
                    }
                }
                else
                {
                    if (walkCount == 4)
                    {
                        // ４ループしたら終わり
                        step = 2;
                        walkCount = 0;
                    }
                }
            }
        }
        else if (step == 2)
        {
            // Resets the phase so the next walk starts with a rise, then hands control back; state
            // itself is not changed here.
            timeCount = 0;
            step = 0;
            mapStepSeq = gb2MapController._MAP_STEP._STEP1;

            gameBattle2.mapMoveEnd();
        }
    }

    /// <summary>
    /// プレイヤーダメージ中の、ダンジョンマップシェイク
    /// </summary>
    public void setMapDamage()
    {
        shakeCount = 8;
        state = gb2MapController._MAP_STATE._MAP_STATE_DAMAGE;
    }

    /// <summary>
    /// X方向にシェイク。 
    /// </summary>
    private void mapDamageShake()
    {
        Vector3 pos = obj.transform.localPosition;

        if (shakeCount <= 0)
        {
            pos.x = defaultPos.x;
            obj.transform.localPosition = pos;
            state = gb2MapController._MAP_STATE._MAP_STATE_NONE;
            return;
        }
        // With shakeCount 8 the offsets go +5.6, -4.9, +4.2 … -0.7, one per call, shrinking toward
        // rest; the ninth call finds zero and restores x.
        if (shakeCount % 2 == 0)
        {
            pos.x = defaultPos.x + 0.7f * shakeCount;
        }
        else
        {
            pos.x = defaultPos.x - 0.7f * shakeCount;
        }
        obj.transform.localPosition = pos;
        shakeCount--;
    }

    /// <summary>
    /// それ以外の５回攻撃など、ダンジョンマップシェイク
    /// </summary>
    public void setMapShake()
    {
        shakeCount = 16;
        state = gb2MapController._MAP_STATE._MAP_STATE_SHAKE;
    }

    /// <summary>
    /// Y方向にシェイク。 
    /// </summary>
    private void mapShake()
    {
        Vector3 pos = obj.transform.localPosition;

        if (shakeCount <= 0)
        {
            pos.y = defaultPos.y;
            obj.transform.localPosition = pos;
            state = gb2MapController._MAP_STATE._MAP_STATE_NONE;
            return;
        }
        // Same alternation on y, starting at +0.16 from shakeCount 16 and shrinking by 0.01 per
        // call.
        if (shakeCount % 2 == 0)
        {
            pos.y = defaultPos.y + 0.01f * shakeCount;
        }
        else
        {
            pos.y = defaultPos.y - 0.01f * shakeCount;
        }
        obj.transform.localPosition = pos;
        shakeCount--;
    }

    public void manager()
    {
        switch (state)
        {
            case gb2MapController._MAP_STATE._MAP_STATE_MOVE:
                mapMove();
                break;

            case gb2MapController._MAP_STATE._MAP_STATE_DAMAGE:
                mapDamageShake();
                break;

            case gb2MapController._MAP_STATE._MAP_STATE_SHAKE:
                mapShake();
                break;

        }
    }
}
