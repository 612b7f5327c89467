/*
 * Moves a small creature randomly inside a 2D area collider. A state handler runs _State_Move,
 * which, on its first run, tries random points between min and max away and accepts the first one
 * that lies inside the move area. A coroutine then slides the creature there at speed, idles for a
 * random time and reinstalls _State_Move to choose the next point. While the player's body
 * collider touches the search area, points are taken around the player instead. FixedUpdate
 * watches that touch flag, and when it flips, it stops the running move and restarts _State_Move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// かぎむしの動き
/// 一時的に現存
/// 通常動作時
/// エリア内でランダムに移動する
/// 移動後はランダムで時間待機してから移動する
/// 
/// エリア内にプレイヤーが入ったら、プレイヤーの体上でランダム移動する
/// プレイヤーがエリア外に出た場合は通常行動に戻る。
/// </summary>
public class SmallKagimushi : MonoBehaviour 
{
    /// <summary>
    /// 最小移動距離
    /// </summary>
    public float min;
    /// <summary>
    /// 最大移動距離
    /// </summary>
    public float max;
    /// <summary>
    /// 移動エリア名
    /// </summary>
    public string areaName = "kagimushi_area";
    /// <summary>
    /// プレイヤー探索エリア名
    /// </summary>
    public string playerArea = "player_area";

    /// <summary>
    /// 移動速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 待機時間最小
    /// </summary>
    public float idleTimeMin;
    /// <summary>
    /// 待機時間最大
    /// </summary>
    public float idleTimeMax;

    /// <summary>
    /// プレイヤーが接触しいるか
    /// </summary>
    private bool _isPlayerTouching;
    /// <summary>
    /// 状態管理
    /// </summary>
    private HandlerStateFunc _handlerStatFunc;
    /// <summary>
    /// かぎむし移動エリア
    /// </summary>
    private Collider2D _kagimushiArea;
    /// <summary>
    /// かぎむし探索エリア
    /// </summary>
    private Collider2D _playerSearchArea;
    /// <summary>
    /// プレイヤーボディ（仮）
    /// </summary>
    private Collider2D _playerBody;

    /// <summary>
    /// 移動開始座標
    /// </summary>
    private Vector2 _fromPosition;
    /// <summary>
    /// 移動終了座標
    /// </summary>
    private Vector2 _toPosition;

    // 移動コルーチン
    IEnumerator _coroutine;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        // エリアのオブジェクトを探す
        _kagimushiArea = GameObject.Find(areaName).GetComponent<Collider2D>();
        // GameObject.Find returns null when no active object has the name, so both areas and
        // "Player/body" must exist and be active when this wakes, or GetComponent throws.
        _playerSearchArea = GameObject.Find(playerArea).GetComponent<Collider2D>();
        // The slash path finds a child named body under an object named Player.
        _playerBody = GameObject.Find("Player/body").GetComponent<Collider2D>();

        _handlerStatFunc = new HandlerStateFunc();
        // _State_Move does its work only when the handler reports isFirst, so installing it again
        // is how a new move begins.
        _handlerStatFunc.SetActionCurrent(_State_Move);
    }

    /// <summary>
    /// 移動状態
    /// </summary>
    void _State_Move()
    {
        // 初めてなら
        if (_handlerStatFunc.isFirst)
        {
            // エリア内に入るまで20回行う
            int _loopCheckNum = 20;

            bool isFind = false;

            // Up to 20 random candidates are tried in one frame; the first one inside the move
            // area ends the loop.
            while (_loopCheckNum > 0)
            {
                float _angle = UnityEngine.Random.Range(0.0f, Mathf.PI * 2.0f);
                // The offset is a unit vector at a random angle scaled by a random length from min
                // to max; for example, angle π/2 with length 2 gives (0, 2).
                Vector2 _addPos = new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * UnityEngine.Random.Range(min, max);
                Vector2 _nowPos = new Vector2(transform.position.x, transform.position.y);
                Vector2 _nextPos = _nowPos + _addPos;

                // プレイヤーが接触中だったら
                if (_isPlayerTouching)
                {
                    // In player mode, the target is the player's position minus the offset, so it
                    // lies min..max from the player; it must still fall inside the move area to be
                    // used.
                    _nextPos = (Vector2)_playerBody.transform.position - _addPos;
                }

                // エリア内なら
                if (_kagimushiArea.OverlapPoint(_nextPos))
                {
                    // The trip always starts from where the creature stands, even when the target
                    // is near the player.
                    _fromPosition = _nowPos;
                    _toPosition = _nextPos;

                    // ループを終わる
                    _loopCheckNum = 0;

                    // 見つかったフラグON
                    isFind = true;

                    // サイズ変更判定
                    if (_addPos.x < 0.0f)
                    {
                        // Facing comes from the sign of the offset's x: negative sets x scale to
                        // 1, zero or positive sets it to -1, and the y and z scales are kept.
                        Vector3 _scale = transform.localScale;
                        _scale.x = 1.0f;
                        transform.localScale = _scale;
                    }
                    else
                    {
                        Vector3 _scale = transform.localScale;
                        _scale.x = -1.0f;
                        transform.localScale = _scale;
                    }
                }
                else
                {
                    _loopCheckNum--;
                }
            }

            // 見つかっていたら
            if (isFind)
            {
                // The coroutine is stored so that FixedUpdate can stop it; when the move finishes,
                // it hands _State_Move back to the handler.
                _coroutine = _ExecCoroutine_Move(_State_Move);
                StartCoroutine(_coroutine);
            }
            else
            {
                // No candidate fell inside the area, so the state is installed again to retry the
                // search.
                _handlerStatFunc.SetActionCurrent(_State_Move);
            }

        }
    }

    /// <summary>
    /// 移動処理
    /// </summary>
    IEnumerator _ExecCoroutine_Move(System.Action endFunc)
    {
        // Travel time is distance divided by speed; for example, 3 units at speed 2 takes 1.5 s. A
        // zero distance skips both the move and the idle.
        float maxTime = Vector2.Distance(_toPosition, _fromPosition) / speed;

        float time = maxTime;

        if(maxTime <= 0.0f)
        {
            // 状態更新
            _handlerStatFunc.SetActionCurrent(endFunc);
            yield break;

        }

        while (time > 0.0f)
        {
            // time counts down from maxTime, so the factor 1 - time/maxTime rises from 0; with
            // maxTime 1.5 and 0.5 s elapsed, it is 1/3. z is kept, so only x and y change.
            var pos = (Vector3)Vector2.Lerp(_fromPosition, _toPosition, 1.0f - (time / maxTime));
            pos.z = transform.position.z;
            transform.position = pos;
            yield return null;
            time -= Time.deltaTime;
        }

        // Snaps to the exact target, because the last frame of the loop can stop short of factor
        // 1.
        var pos_ = (Vector3)_toPosition;
        pos_.z = transform.position.z;
        transform.position = pos_;


        // Idles for a random time between idleTimeMin and idleTimeMax before choosing the next
        // point.
        time = UnityEngine.Random.Range(idleTimeMin, idleTimeMax);

        while (time > 0.0f)
        {
            yield return null;
            time -= Time.deltaTime;
        }

        // 状態更新
        _handlerStatFunc.SetActionCurrent(endFunc);
    }


    /// <summary>
    /// 状態管理
    /// </summary>
    void Update()
    {
        // 動作を作る
        if (_handlerStatFunc != null)
        {
            // Update only forwards to the handler, which runs whichever state is installed.
            _handlerStatFunc.Update();
        }
    }

    void FixedUpdate()
    {
        bool wasPlayerTouching = _isPlayerTouching;

        // IsTouching reports contact between the two colliders as of the last physics step, so it
        // is sampled here, in step with physics.
        _isPlayerTouching = Physics2D.IsTouching(_playerBody, _playerSearchArea);

        // Only a change in touch state interrupts the creature: the current move or idle stops and
        // a fresh point is chosen in the new mode. Before the first move starts, _coroutine is
        // null and nothing happens.
        if(wasPlayerTouching != _isPlayerTouching)
        {
            if(_coroutine != null)
            {
                StopCoroutine(_coroutine);
                _handlerStatFunc.SetActionCurrent(_State_Move);
            }
        }
    }
}
