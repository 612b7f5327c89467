/*
 * Loads the main, game-over and configuration UI scenes the first time an in-game scene starts,
 * and exposes their components. The setup state of a HandlerStateFunc starts a coroutine that
 * registers each scene with SequenceManager in turn, finds each component by the UI tag and hides
 * the game-over and configuration screens. Non-game scenes report setup done at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : ManagerBase
{
    private HandlerStateFunc _handlerStatFunc;

    public ARPG_UI.UI_Canvas uiMain { get; private set; }
    public UI_Labine uiLabine { get; private set; }
    public ARPG_UI.UI_GameOver uiGameOver { get; private set; }
    public UI_Configuration uiConfiguration { get; private set; }
    public Animator animatorBG { get; private set; }

    public bool isUiDead { get; private set; }
    private bool _uiIsOk = false;

    public override bool GetEndNewSceneSetup()
    {
        // These resets run on every poll: the dead flag is cleared and the game-over screen hidden
        // each time.
        isUiDead = false;

        if (uiGameOver != null)
        {
            uiGameOver.gameObject.SetActive(false);
        }

        return (sceneBehaviour.inGame ? _uiIsOk : true);
    }

    private void Awake()
    {
        _handlerStatFunc = new HandlerStateFunc();
    }

    protected override void OnNewSceneStart()
    {
        // _uiIsOk stays true after the first load, so later game scenes reuse the UI already
        // loaded.
        if (_uiIsOk == false && sceneBehaviour.inGame)
        {
            _handlerStatFunc.SetActionCurrent(_ExecState_Setup);
        }
    }

    private void _ExecState_Setup()
    {
        if (_handlerStatFunc.isFirst)
        {
            StartCoroutine(_ExecCoroutine_SetUp());
        }
    }

    private IEnumerator _ExecCoroutine_SetUp()
    {
        SequenceManager seqManager = Finder.GetManager<SequenceManager>();
        while (seqManager == null)
        {
            yield return null;
            seqManager = Finder.GetManager<SequenceManager>();
        }
        // Each scene finishes loading before the next one starts.
        yield return StartCoroutine(seqManager.ResisterUIScene("UI_Main"));
        yield return StartCoroutine(seqManager.ResisterUIScene("UI_GameOver"));
        yield return StartCoroutine(seqManager.ResisterUIScene("UI_Configuration"));

        uiMain = Finder.GetScriptWithTag<ARPG_UI.UI_Canvas>("UI");
        uiLabine = uiMain.labine;
        animatorBG = uiMain.BG;
        uiGameOver = Finder.GetScriptWithTag<ARPG_UI.UI_GameOver>("UI");
        uiGameOver.gameObject.SetActive(false);

        uiConfiguration = Finder.GetScriptWithTag<UI_Configuration>("UI");
        uiConfiguration.gameObject.SetActive(false);

        _uiIsOk = true;

        _handlerStatFunc.SetActionCurrent(_ExecState_Game);
    }

    private void _ExecState_Game()
    {
    }

    private void Update()
    {
        if (_handlerStatFunc != null)
        {
            _handlerStatFunc.Update();
        }
    }

    public void SetDeadUI(bool inIsDead)
    {
        isUiDead = inIsDead;
    }

    public void RunGameOver()
    {
        // Before setup finds the game-over UI, this does nothing.
        if (uiGameOver == null)
        {
            return;
        }
        uiGameOver.gameObject.SetActive(true);
        uiGameOver.Run();
    }

    public bool IsRunningGameOver()
    {
        if (uiGameOver == null)
        {
            return false;
        }

        return uiGameOver.isRunning;
    }
}
