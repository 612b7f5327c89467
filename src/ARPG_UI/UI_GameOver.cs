using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ARPG_UI
{

    public class UI_GameOver : MonoBehaviour
    {
        /// <summary>
        /// ゲームオーバーの演出中か
        /// </summary>
        public bool isRunning;

        /// <summary>
        /// 実行
        /// </summary>
        public void Run()
        {
            isRunning = true;
            StartCoroutine(_Run());
        }

        IEnumerator _Run()
        {
            var animator = GetComponent<Animator>();

            animator.enabled = true;

            animator.Play("Start");
            // The state info shows the played state only after the animator's next update.
            yield return null;

            // Waits until the state on layer 0 passes normalizedTime 1, then disables the animator
            // so the last frame stays shown.
            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                yield return null;
            }

            animator.enabled = false;

            isRunning = false;
        }
    }

}
