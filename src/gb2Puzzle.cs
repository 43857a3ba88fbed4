using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パズルの卵（ピース）１つ分。
/// GameBattle2 creates 48 of these once (new gb2Puzzle(this), then initPuzzle sets obj, pieceObj,
/// sprite, spriteAnimation and bgObj) and reuses them: a piece in _PZL_STATE_NONE is free, any
/// other state is on the board, where pzlMas[x][y].pzl holds its index. The board code in
/// GameBattle2 finds the runs, marks and deletes the pieces and sends the ones above down with
/// setMove; the piece itself only keeps its data and, in manager() (called once a frame), moves to
/// its target, plays its delete / change animations and returns to LIVE.
/// </summary>
public class gb2Puzzle
{
	/// <summary>
	/// 卵の種類。The five colours come first, so (gb2Puzzle._PZL_TYPE)Random.Range(0, 5) draws a
	/// colour; DROP_MAX (お邪魔ブロック), RAINBOW and SPECIAL_BLOCK follow in the order of
	/// GameBattle2Constant's sprite table.
	/// </summary>
	public enum _PZL_TYPE
	{
		_PZL_TYPE_RED = 0,
		_PZL_TYPE_BLUE,
		_PZL_TYPE_YELLOW,
		_PZL_TYPE_GREEN,
		_PZL_TYPE_PURPLE,
		_PZL_TYPE_DROP_MAX,			// 種類の数。盤上ではお邪魔ブロック
		_PZL_TYPE_RAINBOW,			// 虹ドロップ
		_PZL_TYPE_SPECIAL_BLOCK,	// 特殊お邪魔ブロック
		_PZL_TYPE_NONE,				// なし
	}

	/// <summary>
	/// 卵に付いているボム。NONE and NORMAL are the same plain egg: the board code tests "no bomb"
	/// with NONE and the sprite / auto-skill code tests "plain egg" with NORMAL. Bomb sprite tables
	/// are indexed by (int)bomb - 1, so LINE_VAR .. SPECIAL come right after.
	/// </summary>
	public enum _BOM_TYPE
	{
		_BOM_TYPE_NONE = 0,
		_BOM_TYPE_NORMAL = _BOM_TYPE_NONE,
		_BOM_TYPE_LINE_VAR = 1,			// 縦ライン
		_BOM_TYPE_LINE_HOR,				// 横ライン
		_BOM_TYPE_SPECIAL,				// 十字
		_BOM_TYPE_RAINBOW,				// 虹
		// ボム同士を合わせた時（盤上の卵には付かない）
		_BOM_TYPE_CROSS_LINE,
		_BOM_TYPE_LINE_DOUBLE_HOR,
		_BOM_TYPE_LINE_DOUBLE_VAR,
		_BOM_TYPE_THREE_LINE_HOR,
		_BOM_TYPE_THREE_LINE_VAR,
		_BOM_TYPE_BIG_SPECIAL,
	}

	/// <summary>
	/// Other names of "no bomb", compared with _BOM_TYPE values.
	/// </summary>
	public static class _PZL_BOM_TYPE
	{
		public const _BOM_TYPE NONE = _BOM_TYPE._BOM_TYPE_NONE;
		public const _BOM_TYPE PZL_NONE = _BOM_TYPE._BOM_TYPE_NONE;
	}

	/// <summary>
	/// 卵のオプション（GameBattle2Constant.getOptionPrefabName の並び）。
	/// </summary>
	public enum _OPTION_TYPE
	{
		_OPTION_TYPE_NONE = 0,
		_OPTION_TYPE_RECOVER,			// 回復卵
		_OPTION_TYPE_ATTACK_PLUS,		// 大玉
	}

	/// <summary>
	/// 卵の状態。
	/// </summary>
	public enum _PZL_STATE
	{
		_PZL_STATE_NONE = 0,		// 未使用
		_PZL_STATE_LIVE,			// 盤上で止まっている
		_PZL_STATE_MOVE,			// 移動中（入れ替え・集合）
		_PZL_STATE_DROP,			// 落下中
		_PZL_STATE_DELETE,			// 消去アニメ中
		_PZL_STATE_BOM_WAIT,		// ボム発火待ち
		_PZL_STATE_CROSS_BOM,		// ボム同士の合成アニメ中
		_PZL_STATE_CHANGE,			// 色・ボム変化アニメ中
	}

	/// <summary>
	/// 中断復帰用データ。
	/// </summary>
	[System.Serializable]
	public class ResumeStruct
	{
		public _PZL_TYPE type;
		public _BOM_TYPE bomType;
		public _OPTION_TYPE optionType;
		public int blockLife;
		public int bomLife;
		public bool enhance;
		public bool isLock;
	}

	// 盤面より上（落ちてくる途中）は表示しない：一番上のマス(-200 + 78 * 5)の上端
	private const float _DRAW_TOP_YPOS = -200f + 78f * 5f + 39f;
	private const float _DELETE_WAIT_TIME = 0.1f;		// 消去アニメ開始までの時間
	private const float _DELETE_ANIME_TIME = 0.2f;		// 消去アニメの時間
	private const float _CHANGE_ANIME_TIME = 0.3f;		// 色・ボム変化アニメの時間
	private const float _CROSS_BOM_ANIME_TIME = 0.5f;	// ボム合成アニメの時間
	private const float _BOM_WAIT_BLINK_TIME = 0.1f;	// ボム点滅の間隔
	private const int _DEPTH_NORMAL = 19;
	private const int _DEPTH_FRONT = 30;


	// 表示
	public GameObject obj;								// 卵のルート
	public GameObject pieceObj;							// 卵の絵
	public UISprite sprite;
	public UISpriteAnimation spriteAnimation;
	public GameObject bgObj;							// 卵の後ろの光
	private GameObject optionObj;						// オプションの絵

	// 状態
	public _PZL_TYPE type = _PZL_TYPE._PZL_TYPE_NONE;
	public _BOM_TYPE bomType = _BOM_TYPE._BOM_TYPE_NONE;
	public _OPTION_TYPE optionType = _OPTION_TYPE._OPTION_TYPE_NONE;
	public _PZL_STATE state = _PZL_STATE._PZL_STATE_NONE;
	public bool isMoved = false;						// 動かせる卵のヒント表示中
	public bool isLock = false;							// 動かせない
	public int blockLife = 0;							// お邪魔ブロックの体力
	public int bomBlockLifeDelete = 0;					// ボムで削るブロック体力
	public int bomLife = 0;								// ボムの残り時間
	public bool bomFire = false;						// 爆発させる
	public bool bomFireSet = false;						// 爆発していい
	public int eggDeleteNum = 1;						// 消した時に数える個数
	public bool eggDeleteEffectOff = false;				// 消去エフェクトを出さない
	public bool moveDrawOff = false;					// 移動中の表示判定をしない
	public List<int> deleteEffectWaitLists = new List<int>();
	public List<int> unitChargeEffectWaitLists = new List<int>();
	public List<int> bomNumDownWaitLists = new List<int>();
	private bool enhance = false;						// 強化卵

	// 移動
	private Vector3 moveFrom;
	private Vector3 moveTo;
	private int moveFrame;
	private int moveFrameMax;
	private bool moveFront;

	// アニメ
	private float animeTime;
	private float blinkTime;							// ボム点滅中の経過時間（0は点滅なし）
	private _PZL_TYPE changeType;
	private _BOM_TYPE changeBomType;

	public gb2Puzzle(GameBattle2 _manager)
	{
	}

	/// <summary>
	/// 毎フレームの更新
	/// </summary>
	public void manager()
	{
		if (obj == null)
		{
			return;
		}

		switch (state)
		{
		case _PZL_STATE._PZL_STATE_MOVE:
		case _PZL_STATE._PZL_STATE_DROP:
			moveFrame++;
			if (moveFrame >= moveFrameMax)
			{
				setLocalPos(moveTo.x, moveTo.y);
				if (moveFront)
				{
					setDepth(_DEPTH_NORMAL);
				}
				moveDrawOff = false;
				state = _PZL_STATE._PZL_STATE_LIVE;
			}
			else
			{
				float rate = (float)moveFrame / (float)moveFrameMax;
				setLocalPos(Mathf.Lerp(moveFrom.x, moveTo.x, rate), Mathf.Lerp(moveFrom.y, moveTo.y, rate));
			}
			break;

		case _PZL_STATE._PZL_STATE_DELETE:
			animeTime += Time.deltaTime;
			if (animeTime >= _DELETE_WAIT_TIME + _DELETE_ANIME_TIME)
			{
				obj.transform.localScale = Vector3.one;
				setAlpha(1.0f);
				if (bomType != _BOM_TYPE._BOM_TYPE_NONE)
				{
					// 消える代わりにボムになった卵
					setPuzzleBom(false);
				}
				else
				{
					setNone();
				}
			}
			else if (animeTime >= _DELETE_WAIT_TIME)
			{
				float rate = 1.0f - (animeTime - _DELETE_WAIT_TIME) / _DELETE_ANIME_TIME;
				obj.transform.localScale = Vector3.one * rate;
				setAlpha(rate);
			}
			break;

		case _PZL_STATE._PZL_STATE_BOM_WAIT:
			// 点滅（状態はGameBattle2が戻す）
			if (blinkTime > 0.0f)
			{
				blinkTime += Time.deltaTime;
				setAlpha(((int)(blinkTime / _BOM_WAIT_BLINK_TIME) % 2 == 0) ? 1.0f : 0.5f);
			}
			break;

		case _PZL_STATE._PZL_STATE_CHANGE:
			animeTime += Time.deltaTime;
			if (animeTime >= _CHANGE_ANIME_TIME)
			{
				type = changeType;
				bomType = changeBomType;
				obj.transform.localScale = Vector3.one;
				updateSprite();
				state = _PZL_STATE._PZL_STATE_LIVE;
			}
			else
			{
				// 縮んで絵が変わって戻る
				float half = _CHANGE_ANIME_TIME * 0.5f;
				if (animeTime >= half && (type != changeType || bomType != changeBomType))
				{
					type = changeType;
					bomType = changeBomType;
					updateSprite();
				}
				obj.transform.localScale = Vector3.one * (0.5f + Mathf.Abs(animeTime - half) / _CHANGE_ANIME_TIME);
			}
			break;

		case _PZL_STATE._PZL_STATE_CROSS_BOM:
			animeTime += Time.deltaTime;
			if (animeTime >= _CROSS_BOM_ANIME_TIME)
			{
				obj.transform.localScale = Vector3.one;
				state = _PZL_STATE._PZL_STATE_LIVE;
			}
			break;
		}

		if (blinkTime > 0.0f && state != _PZL_STATE._PZL_STATE_BOM_WAIT)
		{
			// 発火待ちが終わったら点滅をやめる
			blinkTime = 0.0f;
			setAlpha(1.0f);
		}

		if (state != _PZL_STATE._PZL_STATE_NONE)
		{
			// 盤面の上から落ちてくる間は表示しない
			bool draw = moveDrawOff || getLocalPos().y <= _DRAW_TOP_YPOS;
			if (obj.activeSelf != draw)
			{
				obj.SetActive(draw);
			}
			if (bgObj != null)
			{
				bgObj.transform.localPosition = obj.transform.localPosition;
			}
		}
	}

	/// <summary>
	/// 卵を置く（状態はLIVE）
	/// </summary>
	public void setPuzzle(_PZL_TYPE _type, _BOM_TYPE _bomType, _OPTION_TYPE _optionType, float _x, float _y)
	{
		setData();
		type = _type;
		bomType = _bomType;
		if (_bomType == _BOM_TYPE._BOM_TYPE_RAINBOW)
		{
			type = _PZL_TYPE._PZL_TYPE_RAINBOW;
		}
		setOption(_optionType);
		setLocalPos(_x, _y);
		updateSprite();
		state = _PZL_STATE._PZL_STATE_LIVE;
		if (obj != null)
		{
			obj.SetActive(getLocalPos().y <= _DRAW_TOP_YPOS);
		}
		if (bgObj != null)
		{
			bgObj.transform.localPosition = obj.transform.localPosition;
			bgObj.SetActive(true);
		}
	}

	/// <summary>
	/// 卵を未使用に戻す（表示を消す）
	/// </summary>
	public void setNone()
	{
		setData();
		if (obj != null)
		{
			obj.SetActive(false);
		}
		if (bgObj != null)
		{
			bgObj.SetActive(false);
		}
	}

	/// <summary>
	/// 全データを初期状態に戻す
	/// </summary>
	public void setData()
	{
		type = _PZL_TYPE._PZL_TYPE_NONE;
		bomType = _BOM_TYPE._BOM_TYPE_NONE;
		setOption(_OPTION_TYPE._OPTION_TYPE_NONE);
		state = _PZL_STATE._PZL_STATE_NONE;
		isMoved = false;
		isLock = false;
		blockLife = 0;
		bomBlockLifeDelete = 0;
		bomLife = 0;
		bomFire = false;
		bomFireSet = false;
		eggDeleteNum = 1;
		eggDeleteEffectOff = false;
		moveDrawOff = false;
		deleteEffectWaitLists.Clear();
		unitChargeEffectWaitLists.Clear();
		bomNumDownWaitLists.Clear();
		enhance = false;
		animeTime = 0.0f;
		blinkTime = 0.0f;
		moveFront = false;
		if (obj != null)
		{
			obj.transform.localScale = Vector3.one;
		}
		if (sprite != null)
		{
			setAlpha(1.0f);
			setDepth(_DEPTH_NORMAL);
		}
	}

	/// <summary>
	/// お邪魔ブロックにする
	/// </summary>
	public void setPuzzleBlock(int _life)
	{
		type = _PZL_TYPE._PZL_TYPE_DROP_MAX;
		bomType = _BOM_TYPE._BOM_TYPE_NONE;
		setOption(_OPTION_TYPE._OPTION_TYPE_NONE);
		enhance = false;
		blockLife = (_life > 0) ? _life : 1;
		updateSprite();
	}

	/// <summary>
	/// 特殊お邪魔ブロックにする
	/// </summary>
	public void setPuzzleSpecialBlock()
	{
		type = _PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK;
		bomType = _BOM_TYPE._BOM_TYPE_NONE;
		setOption(_OPTION_TYPE._OPTION_TYPE_NONE);
		enhance = false;
		blockLife = 1;
		updateSprite();
	}

	/// <summary>
	/// お邪魔ブロックを浄化する。上に乗っている分(_deleteLife)だけ体力を削り、なくなったら_typeの卵になる
	/// </summary>
	public void setBlockRefresh(_PZL_TYPE _type, int _deleteLife)
	{
		if (type != _PZL_TYPE._PZL_TYPE_DROP_MAX && type != _PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK)
		{
			return;
		}
		blockLife -= (_deleteLife > 0) ? _deleteLife : blockLife;
		if (blockLife <= 0 || type == _PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK)
		{
			blockLife = 0;
			type = _type;
		}
		updateSprite();
	}

	/// <summary>
	/// ブロックの体力を削る。まだ残っていれば true（消えない）
	/// </summary>
	public bool downBlockLife(int _damage)
	{
		if (type != _PZL_TYPE._PZL_TYPE_DROP_MAX && type != _PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK)
		{
			return false;
		}
		blockLife -= _damage;
		if (blockLife > 0)
		{
			updateSprite();
			return true;
		}
		blockLife = 0;
		return false;
	}

	/// <summary>
	/// bomType に合わせてボムの見た目にする（bomType は呼び出し側が設定済み）
	/// </summary>
	public void setPuzzleBom(bool _seOn)
	{
		if (bomType == _BOM_TYPE._BOM_TYPE_RAINBOW)
		{
			type = _PZL_TYPE._PZL_TYPE_RAINBOW;
		}
		bomLife = 0;
		bomFire = false;
		bomFireSet = false;
		obj.transform.localScale = Vector3.one;
		setAlpha(1.0f);
		updateSprite();
		state = _PZL_STATE._PZL_STATE_LIVE;
		if (_seOn)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CROSS_BOM_FIRE, false, false, 3);
		}
	}

	/// <summary>
	/// (_x, _y) へ _moveFrame フレームかけて移動する。移動中は _state、着いたら LIVE
	/// </summary>
	public void setMove(float _x, float _y, int _moveFrame, _PZL_STATE _state, bool _front)
	{
		moveFrom = getLocalPos();
		moveTo = new Vector3(_x, _y, moveFrom.z);
		moveFrame = 0;
		moveFrameMax = (_moveFrame > 0) ? _moveFrame : 1;
		moveFront = _front;
		if (_front)
		{
			setDepth(_DEPTH_FRONT);
		}
		state = _state;
	}

	/// <summary>
	/// 消去アニメを始める（終わったら未使用、ボムが付いていればボムになる）
	/// </summary>
	public void setDeleteAnimeWait()
	{
		animeTime = 0.0f;
		state = _PZL_STATE._PZL_STATE_DELETE;
	}

	/// <summary>
	/// ボムの点滅を始める
	/// </summary>
	public void setBomWaitAnime()
	{
		blinkTime = Time.deltaTime > 0.0f ? Time.deltaTime : 0.0001f;
	}

	/// <summary>
	/// ボム同士の合成アニメ
	/// </summary>
	public void setCrossBomAnime()
	{
		animeTime = 0.0f;
		obj.transform.localScale = Vector3.one * 1.4f;
		state = _PZL_STATE._PZL_STATE_CROSS_BOM;
	}

	/// <summary>
	/// 色を変える（アニメ付き）
	/// </summary>
	public void setColorChangeAnime(_PZL_TYPE _type)
	{
		startChange(_type, bomType);
	}

	/// <summary>
	/// ボムにする（アニメ付き）
	/// </summary>
	public void setBomChangeAnime(_BOM_TYPE _bomType)
	{
		startChange((_bomType == _BOM_TYPE._BOM_TYPE_RAINBOW) ? _PZL_TYPE._PZL_TYPE_RAINBOW : type, _bomType);
	}

	/// <summary>
	/// 色を変える（敵の卵変化。ボムはそのまま）
	/// </summary>
	public void setBomChangeEgg(_PZL_TYPE _type)
	{
		if (_type == _PZL_TYPE._PZL_TYPE_NONE)
		{
			return;
		}
		startChange(_type, bomType);
	}

	/// <summary>
	/// 強化卵にする
	/// </summary>
	public void setEnhanceAnime()
	{
		enhance = true;
		startChange(type, bomType);
	}

	public bool getEnhance()
	{
		return enhance;
	}

	public bool IsRecoverEgg()
	{
		return optionType == _OPTION_TYPE._OPTION_TYPE_RECOVER;
	}

	public bool IsAttackPlusEgg()
	{
		return optionType == _OPTION_TYPE._OPTION_TYPE_ATTACK_PLUS;
	}

	public Vector3 getWorldPos()
	{
		return obj.transform.position;
	}

	public Vector3 getLocalPos()
	{
		return obj.transform.localPosition;
	}

	public void setDepth(int _depth)
	{
		sprite.depth = _depth;
		if (bgObj != null)
		{
			UISprite bg = bgObj.GetComponent<UISprite>();
			if (bg != null)
			{
				bg.depth = _depth - 1;
			}
		}
	}

	public void setAlpha(float _alpha)
	{
		sprite.alpha = _alpha;
	}

	public ResumeStruct ToResumeStruct()
	{
		ResumeStruct data = new ResumeStruct();
		data.type = type;
		data.bomType = bomType;
		data.optionType = optionType;
		data.blockLife = blockLife;
		data.bomLife = bomLife;
		data.enhance = enhance;
		data.isLock = isLock;
		return data;
	}

	public void FromResumeStruct(ResumeStruct _data, float _x, float _y)
	{
		setPuzzle(_data.type, _data.bomType, _data.optionType, _x, _y);
		type = _data.type;
		blockLife = _data.blockLife;
		bomLife = _data.bomLife;
		enhance = _data.enhance;
		isLock = _data.isLock;
		updateSprite();
	}

	//-------------------------------------------------------------------------

	void startChange(_PZL_TYPE _type, _BOM_TYPE _bomType)
	{
		changeType = _type;
		changeBomType = _bomType;
		animeTime = 0.0f;
		state = _PZL_STATE._PZL_STATE_CHANGE;
	}

	void setLocalPos(float _x, float _y)
	{
		Vector3 pos = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3(_x, _y, pos.z);
	}

	// オプションの絵を付け替える
	void setOption(_OPTION_TYPE _optionType)
	{
		if (optionType == _optionType && (optionObj != null || _optionType == _OPTION_TYPE._OPTION_TYPE_NONE))
		{
			return;
		}
		optionType = _optionType;
		if (optionObj != null)
		{
			Object.Destroy(optionObj);
			optionObj = null;
		}
		if (_optionType == _OPTION_TYPE._OPTION_TYPE_NONE || obj == null)
		{
			return;
		}
		Object prefab = Resources.Load(GameBattle2Constant.instance.getOptionPrefabName(_optionType));
		if (prefab != null)
		{
			optionObj = (GameObject)Object.Instantiate(prefab);
			optionObj.transform.parent = obj.transform;
			optionObj.transform.localPosition = Vector3.zero;
			optionObj.transform.localScale = Vector3.one;
		}
	}

	// 種類・ボム・ブロック体力から絵を決める
	void updateSprite()
	{
		if (sprite == null)
		{
			return;
		}
		switch (type)
		{
		case _PZL_TYPE._PZL_TYPE_NONE:
			return;
		case _PZL_TYPE._PZL_TYPE_DROP_MAX:
			sprite.spriteName = GameBattle2Constant.instance.getBlockSpriteName(blockLife, blockLife);
			break;
		case _PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK:
		case _PZL_TYPE._PZL_TYPE_RAINBOW:
			sprite.spriteName = GameBattle2Constant.instance.getPuzzleSpriteName(type, _BOM_TYPE._BOM_TYPE_NORMAL);
			break;
		default:
			sprite.spriteName = GameBattle2Constant.instance.getPuzzleSpriteName(type, bomType);
			break;
		}
	}
}
