/*
 * Shows GroundChecker's isGround and isGlide values as on-screen labels.
 */
using UnityEngine;

public class Test_GroundChecker : MonoBehaviour
{
    public GroundChecker groundChecker;

    void OnGUI(){
        GUILayout.Label("isGround: " + groundChecker.isGround);
        GUILayout.Label("isGlide : " + groundChecker.isGlide);
        
    }
}
