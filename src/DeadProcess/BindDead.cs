using System.Collections;
using UnityEngine;

namespace DeadProcess
{
    /// <summary>
    /// 拘束される?死亡モーションなし
    /// </summary>
    public class BindDead : ProcessBase
    {
        /// <summary>
        /// プロセスの開始時
        /// </summary>
        protected override void OnStartProcess()
        {
            // Nothing else is done, so the binding enemy stays in its current state until game
            // over.
            StartCoroutine(_ExecCoroutine_GameOver());
        }

        /// <summary>
        /// コルーチン実行 - ゲームオーバー
        /// </summary>
        /// <returns></returns>
        private IEnumerator _ExecCoroutine_GameOver()
        {
            // 0.3秒待つ
            yield return new WaitForSeconds(0.3f);

            // ゲームオーバー演出
            uiManager.SetDeadUI(true);
            // 1秒待つ - 死に続ける
            yield return new WaitForSeconds(1.0f);
            // ゲームオーバー
            playerManager.RiseGameOver();
            // Total delay from start to RiseGameOver is 0.3 + 1.0 = 1.3 seconds.
            yield break;
        }
    }
}
