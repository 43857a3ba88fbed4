/*
 * Runs a component as a state machine: each Unity callback is forwarded to the current state, and
 * requests made with SetState are applied right after the callback. Awake creates the Start_t
 * state, and each state reaches its component through Owner. Transitions made during Awake give
 * the new state OnAwake; later transitions give it OnEnter.
 */
using UnityEngine;

/**
 * Stateパターンを使ったコンポーネント基底クラス
 */
public abstract class StateContextBase<Context_t, Start_t> : MonoBehaviour
    where Context_t : StateContextBase<Context_t, Start_t>
    where Start_t : StateBase<Context_t>, new()
{
    // 状態
    private StateBase<Context_t> state_;

    // 次の状態
    private StateBase<Context_t> next_state_;

    // 前の状態
    private StateBase<Context_t> prev_state_;

    // Awake 済みの場合は true
    private bool is_awake_ = true;

    // 現在の状態名を取得
    public string CurrentStateName
    {
        get { return state_.GetType().Name; }
    }

    // 現在の状態を取得
    protected StateBase<Context_t> CurrentState
    {
        get { return state_; }
    }

    // 一つ前の状態を取得
    protected StateBase<Context_t> PreviousState
    {
        get { return prev_state_; }
    }

    /**
     * Awake メッセージ関数
     */
    protected virtual void Awake()
    {
        // 最初の状態は Start ステートになる
        is_awake_ = true;
        state_ = new Start_t();
        // The cast needs Context_t to be the deriving class itself, as the where clause requires.
        state_.SetContext((Context_t) this);
        state_.OnAwake();

        DoTransition();
    }

    /**
     * Start メッセージ関数
     */
    protected virtual void Start()
    {
        // From here on, transitions call OnEnter. A state reached during Awake gets OnAwake there
        // and OnEnter here, once each.
        is_awake_ = false;
        state_.OnEnter();

        DoTransition();
    }

    /**
     * Update メッセージ関数
     */
    protected virtual void Update()
    {
        state_.OnUpdate();

        DoTransition();
    }

    /**
     * FixedUpdate メッセージ関数
     */
    protected virtual void FixedUpdate()
    {
        state_.OnFixedUpdate();

        DoTransition();
    }

    /**
     * OnDestroy メッセージ関数
     */
    protected virtual void OnDestroy()
    {
        state_.OnExit();
    }

    /**
     * 次のステートを設定する
     *
     * @tparam State_t Ownerを設定するステート。
     */
    protected void SetState<State_t>()
        where State_t : StateBase<Context_t>, new()
    {
        // Only records the request. A second call before the next DoTransition replaces the first,
        // so the last requested state wins.
        next_state_ = new State_t();
        next_state_.SetContext((Context_t) this);
    }

    /**
     * ステータスを遷移する
     */
    private void DoTransition()
    {
        if (next_state_ == null)
        {
            return;
        }

        // 次の状態に遷移
        state_.OnExit();

        // The old state gets OnExit before the new one is entered. PreviousState is non-null only
        // while the new state's OnAwake or OnEnter runs.
        prev_state_ = state_;
        state_ = next_state_;
        next_state_ = null;

        // 実行中 or それ以外
        if (is_awake_)
        {
            state_.OnAwake();
        }
        else
        {
            state_.OnEnter();
        }

        // If the entered state called SetState, the recursive call below applies it at once: when
        // A requests B and B requests C on entry, the machine ends on C within one callback.
        prev_state_ = null;

        // 状態遷移したら、再帰的に次の状態を取得
        DoTransition();
    }
}

/**
 * Stateパターンを使ったコンポーネント状態クラス
 *
 * この状態クラスはstaticには出来ないため、
 * 使われるのはGameObjectの状態変化時のみとなる。
 */
public abstract class StateBase<Context_t> where Context_t : class
{
    // StateBase を持つコンポーネントへの参照
    private Context_t owner_;

    /**
     * StateBase を持つコンポーネントを取得する
     */
    protected Context_t Owner
    {
        get { return owner_; }
    }

    /**
     * コンポーネントを設定する
     *
     * StateContextBase のステート生成時にのみ使用する。
     */
    public void SetContext(Context_t context)
    {
        owner_ = context;
    }

    /**
     * Awake 関数
     */
    public virtual void OnAwake()
    {
        // Do Nothing
    }

    /**
     * Start 関数
     */
    public virtual void OnEnter()
    {
        // Do Nothing
    }

    /**
     * Update 関数
     */
    public virtual void OnUpdate()
    {
        // Do Nothing
    }

    /**
     * FixedUpdate 関数
     */
    public virtual void OnFixedUpdate()
    {
        // Do Nothing
    }

    /**
     * OnDestroy 関数
     */
    public virtual void OnExit()
    {
        // Do Nothing
    }
}
