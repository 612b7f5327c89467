/*
 * Entry scene that reports itself as a Title scene. On the first new-scene notification with a
 * SequenceManager available, it asks that manager to change to "Title"; isStart stops later
 * notifications from repeating this.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 初期化シーン　すべてのシーンはこのシーンから開始や再開する
/// </summary>
public class InitScene : SceneBehaviour, ISequenceObserver
{
    bool isStart = false;

    public override SceneType GetSceneType()
    {
        return SceneType.Title;
    }

    private void Awake()
    {
        Util.Update();
    }

    public void NotifyNewSceneLoaded()
    {
        SequenceManager managerSequence = Finder.GetManager<SequenceManager>();
        if (!this.isStart && managerSequence != null)
        {
            managerSequence.ChangeScene("Title", null);
            this.isStart = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
