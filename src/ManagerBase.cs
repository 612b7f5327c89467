/*
 * Base class for managers tied to scene loads. ExecBeforeLoadScene and ExecNewSceneStart forward
 * to overridable hooks, and GetEndNewSceneSetup reports readiness, true unless overridden.
 */
using ARPG.Param;
using UnityEngine;

/// <summary>
/// SceneBehaviourが存在する４つ目のシーンで指定されたマネージャー
/// </summary>
public abstract class ManagerBase : MonoBehaviour {
    public SceneBehaviour sceneBehaviour { get; private set; }


    /// <summary>
    /// Caches the SceneBehaviour on the "Root"-tagged object before calling the hook, so overrides
    /// can read sceneBehaviour; that object must exist.
    /// </summary>
    public void ExecNewSceneStart()
    {
        var root = GameObject.FindGameObjectWithTag("Root");
        this.sceneBehaviour = root.GetComponent<SceneBehaviour>();
        OnNewSceneStart();
    }

    public void ExecBeforeLoadScene()
    {
        OnBeforeLoadScene();
    }
    /// <summary>
    /// 新シーンの初期化（StartじゃないのでSceneBehaviourを取得できる
    /// </summary>
    protected virtual void OnNewSceneStart()
    {
    }

    public virtual bool GetEndNewSceneSetup()
    {
        return true;
    }

    protected virtual void OnBeforeLoadScene()
    {
    }
}
