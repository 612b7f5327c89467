/*
 * Debug helper that collects every object tagged Player in Awake and collects them again each time
 * P is pressed, logging a counter that all instances share.
 */
using UnityEngine;

public class TestCode_FindPlayerArray : MonoBehaviour
{
    public GameObject[] arrayControler;

    public void Awake()
    {
        arrayControler = GameObject.FindGameObjectsWithTag("Player");
    }

    private static int regetCount = 0;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log(string.Format("Reget: {0}", regetCount++));
            arrayControler = GameObject.FindGameObjectsWithTag("Player");
        }
    }
}
