/*
 * Keeps each enemy's BehaviourPlayer disabled until one of its "body" colliders first touches
 * myCollider, while this object follows the main camera every frame. Setup waits in Update until
 * SequenceManager reports its own scene setup finished. It then wraps every "Enemy"-tagged object
 * in a CheckTarget, which disables its BehaviourPlayer, and caches the camera. Shown enemies are
 * never disabled again, and objects tagged after setup are not tracked.
 */
using ARPG.Param;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵キャラの最適化　Animatorを非アクティブ化したくなかったのでプレイヤー　非アクティブ化機能は削除
/// </summary>
public class EnemyManager : ManagerBase
{
    private bool endNewSceneSetup
    { get; set; }

    /// <summary>
    /// Per-enemy record; only child colliders named exactly "body" are tested, and the object must
    /// carry a BehaviourPlayer.
    /// </summary>
    public class CheckTarget
    {
        public GameObject obj;
        public bool shown;
        public List<Collider2D> listCollider;
        public ARPG.BehaviourTree.BehaviourPlayer _player;
        public CheckTarget(GameObject inObj)
        {
            obj = inObj;
            this.shown = false;
            this.listCollider = new List<Collider2D>();
            foreach (var col in inObj.GetComponentsInChildren<Collider2D>())
            {
                if(col.name == "body")
                {
                    this.listCollider.Add(col);
                }
            }
            this._player = inObj.GetComponent<ARPG.BehaviourTree.BehaviourPlayer>();
            this._player.enabled = false;
        }

        /// <summary>
        /// Enables the BehaviourPlayer on the first touch by any tracked collider; after that,
        /// shown short-circuits every later call.
        /// </summary>
        public void Update(Collider2D inCollider)
        {
            if(shown)
            {
                return;
            }
            var count = this.listCollider.Count;
            for (int i = 0; i < count; i++)
            {
                var target = this.listCollider[i];
                if (target.IsTouching(inCollider))
                {
                    this._player.enabled = true;
                    this.shown = true;
                    break;
                }
            }
        }
    }
    public List<CheckTarget> listCheckTarget;
    public Collider2D myCollider;

    Camera _camera;

    protected override void OnNewSceneStart()
    {
        if (!this.sceneBehaviour.inGame)
        {
            this.endNewSceneSetup = true;
            return;
        }

        this.endNewSceneSetup = false;
    }

    public override bool GetEndNewSceneSetup()
    {
        return this.endNewSceneSetup;
    }

    // Update is called once per frame
    void Update()
    {
        // In-game setup is polled here rather than in OnNewSceneStart because it depends on
        // SequenceManager finishing first.
        if (!this.endNewSceneSetup)
        {
            var managerSequence = Finder.GetManager<SequenceManager>();
            if (managerSequence == null)
            {
                return;
            }
            if (!managerSequence.endNewSceneSetup)
            {
                return;
            }

            GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
            this.listCheckTarget = new List<CheckTarget>();
            foreach (var obj in objs)
            {
                this.listCheckTarget.Add(new CheckTarget(obj));
            }

            this._camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
            this.endNewSceneSetup = true;
        }
        if (!this.endNewSceneSetup)
        {
            return;
        }
        if (this._camera == null)
        {
            return;
        }
        // Moved to the camera position each frame, before the touch tests against myCollider.
        this.transform.position = this._camera.transform.position;
        var count = this.listCheckTarget.Count;
        for(int i = 0; i < count; i++)
        {
            var target = this.listCheckTarget[i];
            target.Update(this.myCollider);
        }
    }
}
