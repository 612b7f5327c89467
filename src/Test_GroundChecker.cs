using UnityEngine;

/// <summary>
/// Debug overlay for ground and glide flags.
/// </summary>
public class Test_GroundChecker : MonoBehaviour
{
    public GroundChecker groundChecker;

    void OnGUI(){
        var tar = groundChecker;
        GUILayout.Label("isGround: " + tar.isGround);
        GUILayout.Label("isGlide : " + tar.isGlide);
        
    }
}
