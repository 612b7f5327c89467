/*
 * Base for a scene's root component, holding a BGM clip and the scene type. inGame is true only
 * for SceneType.InGame, and managers skip their in-game setup otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ４つ目のシーンに紐づけるシーンのBehaviour 特徴は４つ目のシーンで初期化されるのでProjectに依存しない変更がなされる
/// </summary>
public abstract class SceneBehaviour : MonoBehaviour {
    public AudioClip bgmClip;
    /// <summary>
    /// シーンタイプ　SceneBehaviourの特性。inGameでなければInGame用の初期化が行われない
    /// </summary>
    /// <returns></returns>
    public abstract SceneType GetSceneType();
    public bool inGame { get {
            return this.GetSceneType() == SceneType.InGame;
        }
    }
}
