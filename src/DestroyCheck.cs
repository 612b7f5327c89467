/*
 * Exposes a flag that turns true when this component is destroyed.
 */
using UnityEngine;

public class DestroyCheck : MonoBehaviour 
{
    public bool isDestroyed{get;private set;}

    void OnDestroy(){
        isDestroyed = true;
    }
}
