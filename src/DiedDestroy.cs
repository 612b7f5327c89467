/*
 * Each frame, destroys the object once DeadAction reports death and any DeadAnimation has
 * finished. Without a DeadAction, the object is never destroyed.
 */
using UnityEngine;

public class DiedDestroy : MonoBehaviour
{
    public DeadAction deadAction{get;private set;}
    public DeadAnimation deadAnimation {get;private set;}

    void Awake(){
        deadAction = GetComponent<DeadAction>();
        deadAnimation = GetComponent<DeadAnimation>();
    }

    void Update(){
        if(deadAction == null) return;
        if(!deadAction.isDied) return;
        if(deadAnimation != null && !deadAnimation.actionEnd) return;
        Destroy(this.gameObject);
    }


}
