/*
 * Tracks which gameplay scene is current among additively loaded scenes, stores where the next
 * scene change should lead, and readies each new game scene before play. ChangeScene and
 * SetupRestart store a target scene and a spawn position name. OnNewSceneStart clears the target
 * and, for in-game scenes, starts a coroutine that places the player at the matching
 * ScenePosition, reshuffles enemy sorting orders, waits up to two seconds for GroundCheckers to
 * touch ground, and resets the camera. endNewSceneSetup stays false until that coroutine ends, and
 * GetEndNewSceneSetup reports it to anyone polling setup. Registered UI scene names are skipped
 * when the current scene is looked up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SequenceManager : ManagerBase
{
    //移動
    private string _nextSceneName;
    /// <summary>
    /// Name of the ScenePosition the player should appear at after the next change; an empty value
    /// selects the position marked isDefault.
    /// </summary>
    private string _changePositionName;

    //そのシーン実行中のシーケンス
    private RootSequence _sequence;
    //UIシーンであるかどうか保存しているコンテナ
    private HashSet<string> _hashUiScene;

    public PlayerManager player { get; private set; }

    //セットアップ
    public bool endNewSceneSetup { get; set; } = false;

    public string restartSceneName { get; set; }

    /// <summary>
    /// False whenever no sequence has been set through SetSequence.
    /// </summary>
    public bool isStateGame { get { return _sequence == null ? false : _sequence.isStateGame; } }

    //完全な死
    //死んだあと、どう戻るか選択できる。
    public bool definiteDead { get; private set; } = false;

    /// <summary>
    /// Stays true until the next in-game scene start clears it; while it is true, TimeManager does
    /// not toggle pause.
    /// </summary>
    public void SetDefiniteDead()
    {
        definiteDead = true;
    }

    public bool changeSceneIsCalled { get; private set; } = false;

    /// <summary>
    /// Returns the first loaded scene, in SceneManager order, that is neither named Resident nor
    /// registered as a UI scene; when only such scenes are loaded it returns an empty string.
    /// </summary>
    public string GetCurrentSceneName()
    {
        for (int i = 0; i < SceneManager.sceneCount; ++i)
        {
            var scene = SceneManager.GetSceneAt(i);
            if (scene.name == "Resident")
            {
                continue;
            }
            if (_hashUiScene.Contains(scene.name))
            {
                continue;
            }
            return scene.name;
        }

        return string.Empty;
    }

    private void Start()
    {
        player = Finder.GetManager<PlayerManager>();
    }

    /// <summary>
    /// The set is created in Awake, which Unity runs before Start, so it exists before the UI
    /// registration and scene lookups use it.
    /// </summary>
    private void Awake()
    {
        _hashUiScene = new HashSet<string>();
    }

    /// <summary>
    /// Remembers the current gameplay scene so SetupRestart can later send the player back to it.
    /// </summary>
    public void RegistRestartScene()
    {
        restartSceneName = GetCurrentSceneName();
    }

    //UIを登録する( UIのGetEndNewSceneSetup関数の呼び出しを検知するため )
    public IEnumerator ResisterUIScene(string uiSceneName)
    {
        // The name is added before the load starts, so GetCurrentSceneName already skips the scene
        // while it is still loading.
        _hashUiScene.Add(uiSceneName);
        yield return StartCoroutine(StageDict.ExecCoroutine_LoadNewScene(uiSceneName));
    }

    public AsyncOperation LoadStageSceneAsync(string sceneName)
    {
        // Additive mode keeps the Resident and UI scenes loaded alongside the new stage.
        return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
    }

    public AsyncOperation UnloadSceneAsync(string sceneName)
    {
        return SceneManager.UnloadSceneAsync(sceneName);
    }

    public string GetNextSceneName()
    {
        // When no target is stored, as right after OnNewSceneStart clears it, the current scene
        // counts as the next one.
        return (string.IsNullOrEmpty(_nextSceneName) ? GetCurrentSceneName() : _nextSceneName);
    }

    public void SetSequence(RootSequence seq)
    {
        _sequence = seq;
    }

    /// <summary>
    /// Only stores the request and raises changeSceneIsCalled; no scene is loaded here. Example:
    /// the title sequence calls ChangeScene("Forest1", "left"), so GetScenePosition later looks for
    /// the ScenePosition named left.
    /// </summary>
    public void ChangeScene(string inSceneName, string changePositionName)
    {
        _nextSceneName = inSceneName;
        _changePositionName = changePositionName;
        changeSceneIsCalled = true;
    }

    public void SetupRestart()
    {
        // With no registered restart scene nothing changes; otherwise the empty position name
        // makes GetScenePosition choose the default ScenePosition.
        if (!string.IsNullOrEmpty(restartSceneName))
        {
            _nextSceneName = restartSceneName;
            _changePositionName = string.Empty;
        }
    }

    protected override void OnNewSceneStart()
    {
        // Clearing these first means every new scene, game or not, starts with no pending change.
        _nextSceneName = string.Empty;
        changeSceneIsCalled = false;

        // Non-game scenes skip the placement coroutine and count as set up at once, and
        // definiteDead is left untouched for them.
        if (sceneBehaviour.inGame == false)
        {
            endNewSceneSetup = true;
            return;
        }

        endNewSceneSetup = false;
        definiteDead = false;
        StartCoroutine(_ExecCoroutine_SetupNewScene());
    }

    private IEnumerator _ExecCoroutine_SetupNewScene()
    {
        //プレイヤーのシーンポジションを変更する
        var playerObject = GameObject.FindGameObjectWithTag("Player");
        var playerControler = playerObject.GetComponent<PlayerControler>();

        // If no ScenePosition matches, the player keeps its current position and facing.
        var scenePosition = GetScenePosition();
        if (scenePosition != null)
        {
            //位置を移動させる
            var pos = playerControler.transform.position;
            // Only x and y are copied, so the player's z depth is kept.
            pos.x = scenePosition.transform.position.x;
            pos.y = scenePosition.transform.position.y;
            playerControler.transform.position = pos;

            //向いている方向を変更させる
            var directionHandler = playerControler.GetComponent<DirectionHandler>();
            if (directionHandler != null)
            {
                if (scenePosition.defaultDirection == ARPG.Common.TypeDirection.Left)
                {
                    directionHandler.Left();
                }
                else
                {
                    directionHandler.Right();
                }
            }
        }

        //Enemyは順番に前に持ってくる
        var root = GameObject.FindGameObjectWithTag("Root");
        var enemyRoot = root.transform.Find("enemy");
        if (enemyRoot != null)
        {
            // One counter per sorting layer, all starting at zero, indexed by the layer's position
            // in SortingLayer.layers.
            var layers = SortingLayer.layers;
            var orders = new int[layers.Length]; //個数分配列を用意

            //毎回シャッフルさせるため、あえてランダムな値でソートを行う
            var enemyRenderers = enemyRoot.GetComponentsInChildren<Renderer>(true).ToArray().OrderBy(i => Guid.NewGuid());
            foreach (var it in enemyRenderers)
            {
                // Each renderer takes its layer's next number; for example three renderers on one
                // layer receive 0, 1 and 2 in a different random assignment at each scene start.
                var sortingLayer = Array.FindIndex(layers, layer => layer.id == it.sortingLayerID);
                it.sortingOrder = orders[sortingLayer]++;
            }
        }

        //Groundと接地するまで待機
        var arrayGround = Finder.GetAllObjectsInChidren<GroundChecker>(root, true).ToArray();
        // The wait ends when every GroundChecker reports ground or after two seconds of frame
        // time; with no GroundCheckers the loop ends after a single frame because the flag is
        // reset to false before the empty check.
        float timer = 2.0f;

        //すべてが接地しているかどうか調査する
        bool allIsNotGround = true;
        while (timer > 0 && allIsNotGround)
        {
            // The first ground check happens only after one frame has passed.
            yield return null;
            allIsNotGround = false;
            foreach (var ground in arrayGround)
            {
                if (ground.isGround == false)
                {
                    allIsNotGround = true;
                }
            }
            timer -= Time.deltaTime;
        }

        // The timer at or below zero means the full two seconds were used; it can also be reached
        // in the same last frame in which everything became grounded.
        if (timer <= 0)
        {
            Debug.LogWarning("完全接地状態でないシーンの開始です( 誰か落下中です )");
        }

        //カメラの初期化
        var cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        if (cam != null)
        {
            var interpolationCamera = cam.GetComponent<InterpolationCamera>();
            if (interpolationCamera != null)
            {
                interpolationCamera.Reset();
            }
        }

        // One more frame passes after the camera reset before setup is reported done.
        yield return null;

        //新しいシーンを始める
        endNewSceneSetup = true;
    }

    public override bool GetEndNewSceneSetup()
    {
        return endNewSceneSetup;
    }

    /// <summary>
    /// Calls NotifyNewSceneLoaded on each ISequenceObserver that Finder returns under the
    /// Root-tagged object; TitleScene uses this to start its title steps.
    /// </summary>
    public void NotifyAllObservers_NewSceneLoaded()
    {
        var root = GameObject.FindGameObjectWithTag("Root");
        var observers = Finder.GetAllObjectsInChidren<ISequenceObserver>(root, true);
        foreach (var observer in observers)
        {
            observer.NotifyNewSceneLoaded();
        }
    }

    //移動した先のシーンを取得する
    public ScenePosition GetScenePosition()
    {
        var root = GameObject.FindGameObjectWithTag("Root");
        // The first match in search order wins: with no position name, the first entry marked
        // isDefault; otherwise the first whose positionName equals the stored name. Returns null
        // when nothing matches.
        var scenePositions = Finder.GetAllObjectsInChidren<ScenePosition>(root, true);
        foreach (var scenePosition in scenePositions)
        {
            if (string.IsNullOrEmpty(_changePositionName) && scenePosition.isDefault)
            {
                return scenePosition;
            }
            if (_changePositionName == scenePosition.positionName)
            {
                return scenePosition;
            }
        }
        return null;
    }
}
