/*
 * Pauses and resumes play when the Pause button is pressed, once setup has found the input,
 * sequence and UI managers and the input and UI managers report ready. Pause records the enabled
 * flag of each Behaviour and the kinematic flag and velocity of each Rigidbody2D under Root-tagged
 * objects, then disables those Behaviours, freezes the bodies and pauses playing particle systems.
 * UnPause restores from those records, resumes paused particle systems and clears the records.
 * Cameras, renderers, audio, lights, Boot components and anything on MainCamera-tagged objects
 * keep running. Both calls notify the configuration UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//Timeを操る、ポーズ等を作成する
public class TimeManager : ManagerBase
{
    /// <summary>
    /// Snapshot of one Behaviour taken by Pause; the name is kept so UnPause can log which object
    /// was destroyed in the meantime.
    /// </summary>
    public struct TempBehaviour
    {
        public string name;
        public bool enabled;
        public Behaviour item;
    }

    /// <summary>
    /// Snapshot of one Rigidbody2D's kinematic flag and velocity from before Pause froze it.
    /// </summary>
    public struct TempRigidbody
    {
        public string name;
        public bool isKinematic;
        public Vector2 velocity;
        public Rigidbody2D item;
    }

    public bool setupOk = false;

    private List<TempBehaviour> _tempBehaviourList;
    private List<TempRigidbody> _tempRigidbodyList;

    /// <summary>
    /// Toggle state flipped by Update; isPause is set inside Pause and UnPause themselves.
    /// </summary>
    public bool isAllPause = false;
    private InputManager inputManager { get; set; } = null;
    private UIManager uiManager { get; set; } = null;
    private SequenceManager sequenceManager { get; set; } = null;

    public bool isPause { get; private set; } = false;

    void Awake()
    {
        // Initial capacities only; the lists grow if more objects are recorded.
        _tempBehaviourList = new List<TempBehaviour>(100);
        _tempRigidbodyList = new List<TempRigidbody>(30);

        StartCoroutine(_ExecCoroutine_Setup());
    }

    /// <summary>
    /// Needs uiManager, which is only found by the setup coroutine; Update calls this only after
    /// setupOk.
    /// </summary>
    public void Pause()
    {
        isPause = true;

        //元の状態を記録しておく
        _tempBehaviourList.Clear();
        // Recording before disabling lets UnPause restore the state from before the pause, so
        // Behaviours that were already off stay off.
        var arrayBehaviour = _GetPauseObjects();
        foreach (var behaviour in arrayBehaviour)
        {
            _tempBehaviourList.Add(new TempBehaviour() { name = behaviour.name, enabled = behaviour.enabled, item = behaviour });
            behaviour.enabled = false;
        }

        _tempRigidbodyList.Clear();
        var roots = GameObject.FindGameObjectsWithTag("Root");
        foreach (var root in roots)
        {
            var arrayRigidbody = root.GetComponentsInChildren<Rigidbody2D>();
            foreach (var rigidbody in arrayRigidbody)
            {
                _tempRigidbodyList.Add(new TempRigidbody() { name = rigidbody.name, item = rigidbody, velocity = rigidbody.velocity, isKinematic = rigidbody.isKinematic });
                // A kinematic body with zero velocity is no longer moved by physics while paused;
                // the saved velocity is restored by UnPause.
                rigidbody.isKinematic = true;
                rigidbody.velocity = Vector2.zero;
            }

            //パーティクルシステムは個別に設定
            var arrayParticleSystem = root.GetComponentsInChildren<ParticleSystem>();
            foreach (var particleSystem in arrayParticleSystem)
            {
                if (particleSystem.isPlaying) particleSystem.Pause();
            }
        }

        //UI側にポーズを告げる
        uiManager.uiConfiguration.Exection();
    }

    public void UnPause()
    {
        //再生しているやつをまた動かす
        isPause = false;

        //元の状態に戻す
        foreach (var element in _tempBehaviourList)
        {
            // A recorded object destroyed during the pause is skipped with a warning naming it.
            if (element.item == null)
            {
                Debug.LogWarning("TimeManager : " + element.name);
                continue;
            }
            element.item.enabled = element.enabled;
        }

        _tempBehaviourList.Clear();

        foreach (var element in _tempRigidbodyList)
        {
            if (element.item == null)
            {
                Debug.LogWarning("TimeManager : " + element.name);
                continue;
            }
            element.item.isKinematic = element.isKinematic;
            element.item.velocity = element.velocity;
        }

        _tempRigidbodyList.Clear();

        var roots = GameObject.FindGameObjectsWithTag("Root");
        //パーティクルシステムは個別に設定
        foreach (var root in roots)
        {
            var arrayParticleSystem = root.GetComponentsInChildren<ParticleSystem>();
            foreach (var particleSystem in arrayParticleSystem)
            {
                // Only those the pause paused are played; any stopped before the pause stay stopped.
                if (particleSystem.isPaused) particleSystem.Play();
            }
        }

        //UI側に停止を解除することを伝える
        uiManager.uiConfiguration.EndExection();
    }

    // ポーズ中に動かしてよいオブジェクト以外オフにする
    private IEnumerable<Behaviour> _GetPauseObjects()
    {
        // Lazy iterator: the search runs when Pause enumerates it. Every Root-tagged object is
        // searched, and components of the skipped kinds stay enabled during the pause.
        var roots = GameObject.FindGameObjectsWithTag("Root");
        foreach (var root in roots)
        {
            var arrayBehaviour = root.GetComponentsInChildren(typeof(Behaviour));
            foreach (var behaviour in arrayBehaviour)
            {
                //カメラ以外の部分をすべて止める
                if (behaviour is Camera)
                {
                    continue;
                }
                // Any Behaviour on a MainCamera-tagged object keeps running, not just the Camera
                // itself.
                if (behaviour.tag == "MainCamera")
                {
                    continue;
                }

                //GUILayerは、UIだけを止めるため
                if (behaviour is GUILayer)
                {
                    continue;
                }

                //オーディオリスナーは、オーディオを停止させるため
                if (behaviour is AudioListener)
                {
                    continue;
                }

                //遠くにある光の処理を停止させるため
                if (behaviour is FlareLayer)
                {
                    continue;
                }

                //レンダラーは、Meshのレンダリングを停止させるため
                if (behaviour is Renderer)
                {
                    continue;
                }

                //オーディオソースは音を止めるため
                if (behaviour is AudioSource)
                {
                    continue;
                }

                // Boot components are never disabled by the pause.
                if (behaviour is Boot)
                {
                    continue;
                }

                if (behaviour is Light)
                {
                    continue;
                }

                yield return behaviour as Behaviour;
            }
        }
    }

    public void Update()
    {
        // Pause toggles only after setup, during gameplay and not after a definite death.
        if (setupOk && inputManager.GetButtonDown("Pause") && sequenceManager.definiteDead == false && sequenceManager.isStateGame)
        {
            // The flag flips before the call, so successive presses alternate between Pause and
            // UnPause.
            isAllPause = !isAllPause;
            if (isAllPause)
            {
                Pause();
            }
            else
            {
                UnPause();
            }
        }
    }

    private IEnumerator _ExecCoroutine_Setup()
    {
        // Each manager is looked up again every frame until found; afterwards the input and UI
        // managers must finish their own setup, while the sequence manager's setup is not awaited.
        inputManager = Finder.GetManager<InputManager>();
        while (inputManager == null)
        {
            yield return null;
            inputManager = Finder.GetManager<InputManager>();
        }

        sequenceManager = Finder.GetManager<SequenceManager>();
        while (sequenceManager == null)
        {
            yield return null;
            sequenceManager = Finder.GetManager<SequenceManager>();
        }

        uiManager = Finder.GetManager<UIManager>();
        while (uiManager == null)
        {
            yield return null;
            uiManager = Finder.GetManager<UIManager>();
        }

        while (inputManager.GetEndNewSceneSetup() == false)
        {
            yield return null;
        }

        while (uiManager.GetEndNewSceneSetup() == false)
        {
            yield return null;
        }

        setupOk = true;
    }

    //データのセットアップが終わっているか否か
    public override bool GetEndNewSceneSetup()
    {
        return setupOk;
    }
}
