/*
 * Base class for death processes. It resolves the managers and the player controller, and it
 * records the killing weapon and that weapon's owner. It copies the weapon's dead UI animation
 * name and sprite onto PlayerManager. It then calls OnStartProcess, which subclasses override to
 * run their own game-over sequence.
 */
using UnityEngine;

namespace DeadProcess
{
    /// <summary>
    /// ゲームオーバーの処理
    /// </summary>
    public class ProcessBase : MonoBehaviour
    {
        // プロパティ - TimeManager
        public TimeManager timeManager { get; private set; }

        // プロパティ - 攻撃に使われた武器
        public Weapon attackWeapon { get; private set; }

        // プロパティ - 武器のオーナー
        public WeaponOwner weaponOwner { get; private set; }

        // プロパティ - プレイヤーのコントローラー
        public PlayerControler playerControler { get; private set; }

        // プロパティ - UIマネージャー
        public UIManager uiManager { get; private set; }

        // プロパティ - プレイヤーマネージャー
        public PlayerManager playerManager { get; private set; }

        // プロパティ - ビヘイビアーツリー制御用
        public ARPG.BehaviourTree.BehaviourPlayer behaviourPlayer { get; private set; }

        // プロパティ - サウンドマネージャー
        public SoundManager soundManager { get; private set; }

        /// <summary>
        /// 唯一のAwake
        /// </summary>
        protected virtual void Awake() { }

        /// <summary>
        /// Update
        /// </summary>
        private void Update()
        {
            // The lookups repeat each frame until the UI, time and player managers are all
            // non-null; SoundManager and PlayerControler are fetched in the same pass but do not
            // count toward this check.
            if (uiManager == null || timeManager == null || playerManager == null)
            {
                timeManager = Finder.GetManager<TimeManager>();
                uiManager = Finder.GetManager<UIManager>();
                playerManager = Finder.GetManager<PlayerManager>();
                playerControler = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControler>();
                soundManager = Finder.GetManager<SoundManager>();
            }
        }

        /// <summary>
        /// 唯一のStart
        /// </summary>
        protected virtual void Start() { }

        /// <summary>
        /// ゲームオーバーの処理を開始するために呼ばれる
        /// ダメージ処理の最後に呼んでください
        /// (attackWeaponが設定されない為)
        /// </summary>
        public void StartProcess(Weapon attackWeapon)
        {
            // Update is called directly so the managers are resolved even when the process starts
            // before this component's first frame.
            Update();

            // An Arrow component on this same object is removed before the process starts.
            var arrow = GetComponent<Arrow>();
            if (arrow != null) Destroy(arrow);

            // プロパティ - 攻撃に使われた武器
            this.attackWeapon = attackWeapon;
            // プロパティ - 武器のオーナー
            weaponOwner = attackWeapon.owner;

            // behaviourPlayer is null when the owner has no BehaviourPlayer, so subclasses check
            // it before use.
            behaviourPlayer = weaponOwner.GetComponent<ARPG.BehaviourTree.BehaviourPlayer>();
            // DeadUIアニメーションの設定
            playerManager.deadUI_AnimationName = attackWeapon.deadUI_AnimationName;
            playerManager.deadUI_Sprite = attackWeapon.deadUI_Sprite;
            OnStartProcess();
        }

        /// <summary>
        /// プロセスの開始時
        /// </summary>
        protected virtual void OnStartProcess() { }
    }
}
