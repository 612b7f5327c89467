/*
 * Wraps the Animator on the same object to play the screen-transition clips "in", "loading" and
 * "out". Callers poll isPlayingAnimation to learn when the current clip has reached its end.
 */
using UnityEngine;
using ARPG_Extension;

namespace ARPG_UI
{
    /// <summary>
    /// 画面遷移の演出
    /// </summary>
    public class UI_Transition : MonoBehaviour
    {
        private Animator _animator;

        void Awake()
        {
            // The animator must be on this same object, because every method uses it.
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// フェードインを開始
        /// 暗転開始
        /// </summary>
        public void FadeIn()
        {
            _animator.Play("in");
        }

        /// <summary>
        /// 暗転した状態から読み込む
        /// </summary>
        public void Loadding()
        {
            _animator.Play("loading");
        }

        /// <summary>
        /// フェードアウトを開始
        /// 明転開始
        /// </summary>
        public void FadeOut()
        {
            _animator.Play("out");
        }

        /// <summary>
        /// 画面遷移中か
        /// 遷移完了を知るにはこの値がfalseになるのを確認すればよい
        /// </summary>
        public bool isPlayingAnimation
        {
            // normalizedTime reaches 1 when a non-looping clip finishes one pass. It reflects a
            // newly played state only after the animator's next update.
            get { return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f; }
        }

        /// <summary>
        /// アニメーションが再生中か
        /// </summary>
        public bool isPlaying { get { return _animator.IsStatePlaying(0); } }
    }

}
