/*
 * Runs the title screen as a chain of per-frame steps held in _action: wait for a key after
 * timeTitleWait, fade the title image out, wait for a key after timeDescriptionWait, fade a black
 * overlay in, then ask SequenceManager to change to Forest1 at position left. Nothing runs until
 * NotifyNewSceneLoaded sets the first step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScene : SceneBehaviour, ISequenceObserver
{
    public Image blackImage;
    public Image titleImage;
    
    public float timeTitleWait;
    public float timeTitleToDescription;
    public float timeDescriptionWait;
    public float timeToGame;

    private float _timer;
    private System.Action _action;

    private SequenceManager sequenceManager;

    public override SceneType GetSceneType()
    {
        return SceneType.Title;
    }

    public void NotifyNewSceneLoaded()
    {
        _action = _SeqTitle;
        // White minus black is (1,1,1,0), so the overlay starts fully transparent.
        blackImage.color = Color.white - Color.black;
    }

    private void Awake()
    {
    }

    private void _SeqTitle()
    {
        _timer += Time.deltaTime;
        if(timeTitleWait < _timer && Input.anyKey)
        {
            _timer = 0.0f;
            _action = _SeqChangeDescription;
        }
    }

    private void _SeqChangeDescription()
    {
        _timer += Time.deltaTime;
        if (timeTitleToDescription > _timer)
        {
            // Alpha falls from 1 to 0; for example timeTitleToDescription 2 at _timer 0.5 gives
            // alpha 0.75.
            titleImage.color = (Color.white - Color.black * (_timer / timeTitleToDescription));
        }
        else
        {
            titleImage.color = titleImage.color - Color.black;

            _timer = 0.0f;
            _action = _SeqWaitDescription;
        }
    }

    private void _SeqWaitDescription()
    {
        _timer += Time.deltaTime;
        if(timeDescriptionWait < _timer && Input.anyKey)
        {
            _timer = 0.0f;
            _action = _SeqFadeEnd;
        }
    }

    private void _SeqFadeEnd()
    {
        _timer += Time.deltaTime;
        if(timeToGame > _timer)
        {
            // Scaling black by progress raises only alpha; halfway gives (0,0,0,0.5).
            blackImage.color = Color.black * (_timer / timeToGame);
        }
        else
        {
            // If SequenceManager is missing, this step runs again next frame with the overlay
            // fully reached.
            var seqManager = Finder.GetManager<SequenceManager>();
            if(seqManager != null)
            {
                _action = _SeqEnd;
                seqManager.ChangeScene("Forest1", "left");
            }
        }
    }

    private void _SeqEnd()
    {
    }

    private void Update()
    {
        if (_action != null)
        {
            _action();
        }
    }
}
