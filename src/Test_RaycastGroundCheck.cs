/*
 * Shows GroundChecker's current state as an on-screen label.
 */
using UnityEngine;

public class Test_RaycastGroundCheck : MonoBehaviour
{
    public GroundChecker groundChecker;

    void OnGUI(){
        GUILayout.Label("state :  " + groundChecker.state);
    }
}
