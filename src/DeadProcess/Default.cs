/*
 * Death process that finds the Player-tagged object and lets it land if it is airborne and not
 * bound. It then plays the death animation and voice and waits for the animation to finish. After
 * fixed delays it shows the dead UI and raises game over.
 */
using System.Collections;
using UnityEngine;

namespace DeadProcess
{
    /// <summary>
    /// 死亡アニメーションを再生してゲームオーバーにする
    /// </summary>
    public class Default : ProcessBase
    {
        // アニメーション名
        [SerializeField]
        public string animationName = "dead";

        private GameObject  _player;
        private Animator    _playerAnimator;
        private GroundChecker   _groundChecker;
        private BindedAction    _bindedAction;
        private DeadAction _deadAction;

        /// <summary>
        /// プロセスの開始時
        /// </summary>
        protected override void OnStartProcess()
        {
            _player = GameObject.FindGameObjectWithTag("Player");
            _playerAnimator = _player.GetComponent<Animator>();
            _groundChecker = _player.GetComponent<GroundChecker>();
            _bindedAction = _player.GetComponent<BindedAction>();
            _deadAction = _player.GetComponent<DeadAction>();
            StartCoroutine(_ExecCoroutine_GameOver());
        }

        /// <summary>
        /// コルーチン実行 - ゲームオーバー
        /// </summary>
        /// <returns></returns>
        private IEnumerator _ExecCoroutine_GameOver()
        {
            // 地面についていなかったら、ダメージアニメーションを再生して地面につくまで待つ
            if (_groundChecker.isFoothold == false && _bindedAction.isBinded == false)
            {
                // While falling and not bound, the damaged animation is shown and the coroutine
                // yields each frame until GroundChecker reports a foothold; a bound player skips
                // this wait.
                _playerAnimator.SetBool("damaged", true);
                for (; _groundChecker.isFoothold == false;)
                    yield return null;
            }

            _playerAnimator.Play(animationName);
            yield return null;

            // The voice is optional: a missing DeadAction or an empty deadVoice clip skips it.
            if (_deadAction != null && _deadAction.deadVoice != null)
                soundManager.PlaySE(SOUND_TYPE.VOICE, _deadAction.deadVoice);
            // After the animation ends, 0.3 s pass, then 1 s with the dead UI shown, before
            // RiseGameOver.
            for (; _playerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;)
                yield return null;

            // 0.3秒待つ
            yield return new WaitForSeconds(0.3f);

            // ゲームオーバー演出
            uiManager.SetDeadUI(true);
            // 1秒待つ - 死に続ける
            yield return new WaitForSeconds(1.0f);
            // ゲームオーバー
            playerManager.RiseGameOver();
            yield break;
        }
    }
}
