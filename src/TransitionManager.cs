/*
 * Loads the Transition UI scene through SequenceManager, then finds its UI_Transition and forwards
 * fade and loading calls to it. A HandlerStateFunc runs the setup state, which starts the loading
 * coroutine on its first update and is replaced by an empty game state when loading ends;
 * GetEndNewSceneSetup reports false until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionManager : ManagerBase
{
    private ARPG_UI.UI_Transition _uiTrasition;
    public ARPG_UI.UI_Transition uiTrasition
    {
        get
        {
            return _uiTrasition;
        }
        private set
        {
            _uiTrasition = value;
        }
    }

    private bool _uiIsOk = false;
    private HandlerStateFunc _handlerStatFunc;

    private void Awake()
    {
        _handlerStatFunc = new HandlerStateFunc();
        _handlerStatFunc.SetActionCurrent(_ExecState_Setup);
    }

    private void _ExecState_Setup()
    {
        // isFirst keeps the coroutine from being started again on later frames.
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
        yield return StartCoroutine(seqManager.ResisterUIScene("Transition"));

        // The UI_Transition is looked up by the UI tag only after the scene has finished loading.
        uiTrasition = Finder.GetScriptWithTag<ARPG_UI.UI_Transition>("UI");

        _uiIsOk = true;
        _handlerStatFunc.SetActionCurrent(_ExecState_Game);
    }

    private void _ExecState_Game()
    {
    }

    public override bool GetEndNewSceneSetup()
    {
        return _uiIsOk;
    }

    public void FadeIn()
    {
        uiTrasition.FadeIn();
    }

    public void Loadding()
    {
        uiTrasition.Loadding();
    }

    public void FadeOut()
    {
        uiTrasition.FadeOut();
    }

    public bool isPlayingAnimation
    {
        get
        {
            return uiTrasition.isPlayingAnimation;
        }
    }

    private void Update()
    {
        if (_handlerStatFunc != null)
        {
            _handlerStatFunc.Update();
        }
    }
}
