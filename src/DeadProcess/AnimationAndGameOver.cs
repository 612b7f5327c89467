/*
 * Death process that plays a killing animation on the weapon owner's Animator and then runs a
 * game-over sequence in a coroutine. OnStartProcess tells SequenceManager the death is definite,
 * stops the owner's movement, pauses its behaviour tree unless that tree opts out, and starts the
 * coroutine. The coroutine hides the player's sprites and plays the voices. It waits for the
 * animation to finish and may switch to an end animation. It then shows the dead UI and raises
 * game over one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DeadProcess
{
    /// <summary>
    /// マーダー用 - アニメーションを再生してゲームオーバーにする
    /// 特殊なゲームオーバー処理を書く場合は、ここから継承するか
    /// ほかのプロセスクラスを作成して継承してください
    /// </summary>
    public class AnimationAndGameOver : ProcessBase
    {
        /// <summary>
        /// Selects how animValue and animValueEnd reach the Animator: as a bool parameter set to
        /// true, as a trigger, or as a state name passed to Play.
        /// </summary>
        public enum Mode
        {
            boolean,
            trigger,
            name,
        }

        [Header("=== AnimationAndGameOver ===")]
        public Mode mode;
        public string animValue;
        public string animValueEnd;
        public AudioClip deadVoice;
        public AudioClip deadVoice_Loop;

        // プロパティ
        public Animator marderAnimator { get; private set; }

        /// <summary>
        /// プロセスの開始時
        /// </summary>
        protected override void OnStartProcess()
        {
            // アニメーションを取得
            marderAnimator = weaponOwner.GetComponent<Animator>();
            // 移動制御
            var moveAction = weaponOwner.GetComponent<MoveAction>();
            // 死亡確定を通知
            var sequenceManager = Finder.GetManager<SequenceManager>();
            sequenceManager.SetDefiniteDead();

            // 移動制御を切る
            if (moveAction != null) moveAction.Move(0.0f);
            // ビヘイビアーツリーのノードの動きを切る
            if (behaviourPlayer != null && behaviourPlayer.dontPauseByPlayerDead == false)
            {
                behaviourPlayer.pause = true;
            }
            // ゲームオーバー処理開始
            StartCoroutine(_ExecCoroutine_GameOver());
        }

        /// <summary>
        /// コルーチン実行 - ゲームオーバー
        /// </summary>
        /// <returns></returns>
        private IEnumerator _ExecCoroutine_GameOver()
        {
            // 演出に使われる攻撃アニメーション
            switch (mode)
            {
                case Mode.boolean:
                    marderAnimator.SetBool(animValue, true);
                    break;

                case Mode.trigger:
                    marderAnimator.SetTrigger(animValue);
                    break;

                case Mode.name:
                    marderAnimator.Play(animValue);
                    break;
            }
            // Yields one frame after requesting the animation, so the layer 0 state polled below
            // is read only after the Animator has updated.
            yield return null;

            // プレイヤーを非表示にする..手抜き
            foreach (var elem in playerControler.GetComponentsInChildren<SpriteRenderer>())
                elem.enabled = false;

            // 断末魔を上げる
            if (deadVoice != null)
                soundManager.PlaySE(SOUND_TYPE.VOICE, deadVoice);
            // After one more frame, the loop below waits until normalizedTime on layer 0 reaches
            // 1.0, which is one full play of the current state; a looping state also passes once
            // its first cycle ends.
            yield return null;

            // アニメーションが終了するまで待つ
            for (; marderAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;)
                yield return null;
            // ループする断末魔を上げる
            if (deadVoice_Loop != null)
                soundManager.PlaySE(SOUND_TYPE.VOICE, deadVoice_Loop);

            // 終了アニメーションに移行
            if (!string.IsNullOrEmpty(animValueEnd))
            {
                // The end animation is sent with the same Mode as the start one, and it is skipped
                // when animValueEnd is null or empty.
                switch (mode)
                {
                    case Mode.boolean:
                        marderAnimator.SetBool(animValueEnd, true);
                        break;

                    case Mode.trigger:
                        marderAnimator.SetTrigger(animValueEnd);
                        break;

                    case Mode.name:
                        marderAnimator.Play(animValueEnd);
                        break;
                }
            }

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
