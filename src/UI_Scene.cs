/*
 * Scene behaviour whose GetSceneType reports SceneType.Title.
 */
using UnityEngine;

public class UI_Scene : SceneBehaviour
{
    public override SceneType GetSceneType()
    {
        return SceneType.Title;
    }
}
