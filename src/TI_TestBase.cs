/*
 * Base for integration test stages, which report themselves as in-game scenes. It waits for the
 * InputManager, the Player-tagged PlayerControler and the player landing. After 0.1 s it starts
 * _ExecCoroutineGround, which subclasses override with their test steps. _ExecManyInput is a
 * helper enumerator that cycles through input actions at a fixed interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 統合テストの基本クラス
/// </summary>
public class TI_TestBase : Stage {

    public PlayerControler playerControler;

    public InputManager input { get; protected set; }
    public GroundChecker groundChecker { get; protected set; }

    public override SceneType GetSceneType()
    {
        return SceneType.InGame;
    }

    private void Start()
    {
        StartCoroutine(_ExecCoroutine());       
    }
    protected virtual IEnumerator _ExecCoroutine()
    {
        // 入力可能フレームまで待つ
        for (; (input = Finder.GetManager<InputManager>()) == null;)
            yield return null;
        // プレイヤー取得
        for (; (playerControler = Finder.GetScriptWithTag<PlayerControler>("Player")) == null;)
            yield return null;
        // 地面到達チェック取得
        groundChecker = playerControler.GetComponent<GroundChecker>();

        // 地面に到着するまで
        for (; !groundChecker.isGround;)
            yield return null;

        // 0.1秒待つ
        yield return new WaitForSeconds(0.1f);

        // 次に
        StartCoroutine(_ExecCoroutineGround());
    }
    protected virtual IEnumerator _ExecCoroutineGround()
    {
        yield break;
    }

    /// <summary>
    /// 連続で入力を設定する
    /// </summary>
    /// <param name="time"></param>
    /// <param name="arrayAction"></param>
    /// <param name="endAction"></param>
    /// <returns></returns>
    protected IEnumerator _ExecManyInput(float time, Action[] arrayAction, Func<bool> endAction=null)
    {
        // Cycles through arrayAction and wraps to index 0 after the last, so 4 actions run
        // 0,1,2,3,0,...; it stops only when endAction returns true, and an empty array throws on
        // the first access.
        int index = 0;
        for(; ;)
        {
            arrayAction[index++].Invoke();
            if (index >= arrayAction.Length)
                index = 0;

            
            var waittime = time;
            // 最初にすぐ帰れるようにチェック
            if (endAction != null && endAction.Invoke())
                yield break;
            yield return null;
            // Between actions it waits one frame plus time seconds of deltaTime, and it checks
            // endAction each frame.
            for (; waittime>0.0f;)
            {
                if (endAction != null && endAction.Invoke())
                    yield break;

                waittime = Mathf.Max(0.0f, waittime - Time.deltaTime);
                yield return null;
            }
        }
    }

}
