/*
 * Top-level game flow driven by a HandlerStateFunc state machine, which Update advances each
 * frame. Start resolves the managers, registers with SequenceManager and enters Setup, which moves
 * straight on to NewSceneInit. That state's coroutine prepares the loaded scene and hands over to
 * FirstInStage or Game. Game watches for game over or a scene change request; GameOver waits for
 * the UI and a key press before setting up a restart. ChangeScene unloads the current scene, loads
 * the next one and returns to NewSceneInit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//
// 処理概要
//
// ゲーム中
//
public class RootSequence : MonoBehaviour
{
    // プロパティ - 各種マネージャー
    public AllManager allManager { get; private set; }
    public InputManager input { get; private set; }
    public TransitionManager trasition { get; private set; }
    public PlayerManager player { get; private set; }
    public UIManager uiManager { get; private set; }
    public SequenceManager sequenceManager { get; private set; }
    /// <summary>
    /// True only while the Game state is current; false before Awake has created the handler.
    /// </summary>
    public bool isStateGame
    {
        get
        {
            // ::Awake直後のエラー回避
            if (_handlerStatFunc == null)
                return false;
            return _handlerStatFunc.IsActionCurrent(_ExecState_Game);
        }
    }
    
    /// <summary>
    /// Seconds the FirstInStage state lasts, measured by the handler's timer, before control passes
    /// to the Game state.
    /// </summary>
    public float KeyFreeTime;

    // 各種参照
    HandlerStateFunc    _handlerStatFunc;
    SoundManager        _soundManager;

    /// <summary>
    /// Scene type of the previous scene, compared with the new one to detect entry into an in-game
    /// scene.
    /// </summary>
    SceneType   sceneType;
    /// <summary>
    /// Starts true and is cleared when FirstInStage finishes, so that state runs only for the first
    /// in-game scene.
    /// </summary>
    bool        _firstInStage = true;

    // 初期化メソッド
    private void Awake()
    {
        // 制御用の作成
        _handlerStatFunc = new HandlerStateFunc();
    }

    // 初期化メソッド
    private void Start()
    {
        sequenceManager = Finder.GetManager<SequenceManager>();
        allManager = Finder.GetManager<AllManager>();
        player = Finder.GetManager<PlayerManager>();
        uiManager = Finder.GetManager<UIManager>();
        input = Finder.GetManager<InputManager>();
        trasition = Finder.GetManager<TransitionManager>();
        _soundManager = Finder.GetManager<SoundManager>();

        // シーケンスマネージャーに登録
        sequenceManager.SetSequence(this);

        // 状態再生
        _handlerStatFunc.SetActionCurrent(_ExecState_Setup);
    }

    // 更新メソッド
    private void Update()
    {
        if (_handlerStatFunc != null)
            _handlerStatFunc.Update();
    }

    private void _ExecState_Setup()
    {
        _handlerStatFunc.SetActionCurrent(_ExecState_NewSceneInit);
    }

    private void _ExecState_Game()
    {
        // Phases advance one per frame: 0 tells observers a new scene loaded, 1 starts the fade
        // in, and 2 holds until game over or a scene change is requested, with game over checked
        // first.
        switch (_handlerStatFunc.phase)
        {
            case 0:
                sequenceManager.NotifyAllObservers_NewSceneLoaded();
                _handlerStatFunc.phase++;
                break;

            case 1:
                trasition.FadeIn();
                _handlerStatFunc.phase++;
                break;

            case 2:
                if (player.isGameOver)
                {
                    _handlerStatFunc.SetActionCurrent(_ExecState_GameOver);
                    break;
                }
                else if (sequenceManager.changeSceneIsCalled)
                {
                    _handlerStatFunc.SetActionCurrent(_ExecState_ChangeScene);
                }
                break;
        }
    }

    /// <summary>
    /// 新ステージ開始
    /// </summary>
    private void _ExecState_NewSceneInit()
    {
        // The isFirst guard starts the coroutine once per entry into this state instead of every
        // frame.
        if (_handlerStatFunc.isFirst)
        {
            StartCoroutine(_ExecCoroutine_NewSceneInit());
        }
    }
    /// <summary>
    /// コルーチン実行 - 新ステージ開始
    /// </summary>
    /// <returns></returns>
    private IEnumerator _ExecCoroutine_NewSceneInit()
    {
        // ルートを検索
        GameObject root = null;
        // Polls each frame, first until a Root-tagged object exists and then until it carries a
        // SceneBehaviour.
        for (; (root = GameObject.FindGameObjectWithTag("Root")) == null;)
            yield return null;
        // シーンの通知の受け取りに使う
        SceneBehaviour sceneBehaviour = null;
        for(; (sceneBehaviour = root.GetComponent<SceneBehaviour>()) == null;)
            yield return null;
                
        // ステージに登録されたBGMを鳴らす
        if (sceneBehaviour.bgmClip != null)
            _soundManager.PlaySE(SOUND_TYPE.BGM, sceneBehaviour.bgmClip);
        else
            _soundManager.FadeOutBGM(2);

        // ゲームスタートしたらフラグを0に戻す
        if ((sceneType != SceneType.InGame) && (sceneBehaviour.GetSceneType() == SceneType.InGame))
        {
            // Stage flags are reset only on a move from a non-in-game scene into an in-game one;
            // moving between two in-game scenes keeps them.
            Finder.GetManager<DataManager>().StageFlagRefresh();
        }
        sceneType = sceneBehaviour.GetSceneType();

        // ステージのリスタート申請
        Stage stage = sceneBehaviour as Stage;
        if(stage != null && stage.isRestartScene)
        {
            sequenceManager.RegistRestartScene();
        }

        // Waits until AllManager reports that new-scene setup has ended before the next state is
        // chosen.
        allManager.NotifyNewSceneStart();
        for (; allManager.GetEndNewSceneSetup() == false;)
            yield return null;

        // ステージ制御をゲーム - 更新に
        if (sceneBehaviour.inGame && _firstInStage == true)
            _handlerStatFunc.SetActionCurrent(_ExecState_FirstInStage);
        else
            _handlerStatFunc.SetActionCurrent(_ExecState_Game);
    }

    /// <summary>
    /// ゲーム開始直後の操作不能時間
    /// </summary>
    private void _ExecState_FirstInStage()
    {
        if (_handlerStatFunc.isFirst)
        {
            trasition.FadeIn();
            uiManager.animatorBG.Play("title");
        }
        else if (_handlerStatFunc.timer >= KeyFreeTime)
        {
            _firstInStage = false;
            _handlerStatFunc.SetActionCurrent(_ExecState_Game);
        }
    }

    /// <summary>
    /// ゲームオーバー
    /// </summary>
    private void _ExecState_GameOver()
    {
        if (_handlerStatFunc.isFirst)
        {
            StartCoroutine(_ExecCoroutine_GameOver());
        }
    }
    /// <summary>
    /// コルーチン実行 - ゲームオーバー
    /// </summary>
    /// <returns></returns>
    private IEnumerator _ExecCoroutine_GameOver()
    {
        // The restart waits on three things in order: the game-over UI finishing, any key being
        // pressed, and the fade-out animation ending.
        uiManager.RunGameOver();
        // 終了を待つ
        for (; uiManager.IsRunningGameOver(); ) yield return null;
        // 何かボタンを押すのを待つ
        for (; input.anyKey == false; ) yield return null;

        // 画面を暗く
        trasition.FadeOut();
        for (; trasition.isPlayingAnimation; ) yield return null;

        // 新しいシーンをローディング
        sequenceManager.SetupRestart();
        // Reuses the ChangeScene state, which reads its scene names from SequenceManager after
        // SetupRestart.
        _handlerStatFunc.SetActionCurrent(_ExecState_ChangeScene);
    }

    /// <summary>
    /// シーンの変更
    /// </summary>
    private void _ExecState_ChangeScene()
    {
        if (_handlerStatFunc.isFirst)
        {
            StartCoroutine(_ExecCoroutine_ChangeScene());
        }
    }
    /// <summary>
    /// コルーチン実行 - シーンの変更
    /// </summary>
    /// <returns></returns>
    private IEnumerator _ExecCoroutine_ChangeScene()
    {
        // ロード中に変更
        trasition.Loadding();
        // シーン変更前通知
        allManager.NotifyBeforeLoadScene();

        // 現在のシーンと次のシーンの名前を取得
        string currentSceneName = sequenceManager.GetCurrentSceneName();
        string nextSceneName = sequenceManager.GetNextSceneName();

        // 現在のシーンをアンロード
        AsyncOperation asyncOpeOld = sequenceManager.UnloadSceneAsync(currentSceneName);
        // The old scene is fully unloaded and 0.2 s pass before the next scene's load is started
        // and awaited.
        for (; asyncOpeOld.isDone == false;)
            yield return null;

        // 新しいシーンをロード
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(StageDict.ExecCoroutine_LoadNewScene(nextSceneName));

        // 初期化-新シーン
        _handlerStatFunc.SetActionCurrent(_ExecState_NewSceneInit);
    }
}
