/*
 * Drives an HP gauge animator as a small state machine that Update runs each frame. Setup repeats
 * until AllManager reports the new scene is set up and a PlayerManager is found, then plays the
 * "HP_" clip for the player's current colour. From then on it polls the player's hpState every
 * frame. When the colour changes, it plays a clip named from both the old and new states and waits
 * until the animator leaves that clip, then adopts the new state and goes back to polling.
 */
using UnityEngine;

namespace ARPG_UI
{
    /// <summary>
    /// キャラの体力を表す
    /// </summary>
    public class UI_HP : MonoBehaviour
    {
        /// <summary>
        /// UIの状態
        /// </summary>
        public enum State
        {
            /// <summary>
            /// The member names are joined into animator state names such as "HP_G" or "HP_GtoR",
            /// so renaming one means renaming the matching animator states.
            /// </summary>
            G,
            Y,
            R,
        }

        public float HP_Y_StartRate;
        public float HP_R_StartRate;

        /// <summary>
        /// Holds the step that Update runs: setup, then check, then transition, and back to check.
        /// </summary>
        private System.Action _actionCurrent;
        private State _stateCurrent;
        private State _stateNext;
        private string _nameAnimationCurrent;
        public Animator animatorHP;

        public PlayerManager playerManager { get; private set; }
        private HandlerStateFunc _handlerStatFunc;

        void Awake()
        {
            animatorHP = GetComponent<Animator>();
            // Setup is installed here and is retried every frame until all of its lookups succeed.
            _actionCurrent = _ExecAction_Setup;
        }

        void _ExecAction_Setup()
        {
            AllManager allManager = Finder.GetManager<AllManager>();

            if (allManager == null)
            {
                return;
            }

            // Returning leaves setup installed, so the check runs again next frame.
            if (!allManager.GetEndNewSceneSetup())
            {
                return;
            }

            playerManager = Finder.GetManager<PlayerManager>();

            if (playerManager == null)
            {
                return;
            }

            _stateCurrent = _GetStateNow();
            _stateNext = _stateCurrent;

            // アニメーション変更
            animatorHP.Play("HP_" + _stateCurrent);

            // 処理変更
            _actionCurrent = _ExecAction_Check;
        }

        /// <summary>
        /// 今の状態を取得
        /// </summary>
        /// <returns>The state now.</returns>
        State _GetStateNow()
        {
            switch (playerManager.hpState)
            {
                case PlayerHP_State.Green:
                    return State.G;
                case PlayerHP_State.Yellow:
                    return State.Y;
                case PlayerHP_State.Red:
                    return State.R;
            }

            // Any hpState outside the three listed cases is shown as green.
            return State.G;
        }
        void Update()
        {
            if (_actionCurrent != null)
            {
                _actionCurrent();
            }
        }

        /// <summary>
        /// 状態かくにん
        /// </summary>
        void _ExecAction_Check()
        {
            // 状態確認
            _stateNext = _GetStateNow();

            // 状態に変更があったら
            if (_stateNext != _stateCurrent)
            {
                // The current state is kept until the transition ends, so the name uses the old
                // state: for example, G becoming R plays "HP_GtoR".
                _nameAnimationCurrent = "HP_" + _stateCurrent + "to" + _stateNext;
                animatorHP.Play(_nameAnimationCurrent);

                _actionCurrent = _ExecAction_Trasition;
            }

        }

        /// <summary>
        /// 遷移
        /// </summary>
        void _ExecAction_Trasition()
        {
            // アニメーションが終わったら
            if (!animatorHP.GetCurrentAnimatorStateInfo(0).IsName(_nameAnimationCurrent))
            {
                // The transition counts as done once the animator is in any state other than the
                // transition clip. A colour change that happens during the clip is picked up by
                // the next check, which compares against the newly adopted state.
                _stateCurrent = _stateNext;
                _actionCurrent = _ExecAction_Check;

            }

        }
    }

}
