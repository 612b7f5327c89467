/*
 * Swaps its own object for a copy of a BehaviourPlayer prefab: the copy takes this object's place
 * and pose, this object becomes its child, and its own sprite is hidden.
 */
using UnityEngine;
using ARPG.BehaviourTree;

/// <summary>
/// 分身
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Cognate : MonoBehaviour
{
    public BehaviourPlayer behaviourPlayer;
    public BT_Param[] paramArray;
    public bool overwriteSortingLayer;

    public BehaviourPlayer instPlayer { get; private set; }

    void Awake()
    {
        instPlayer = Instantiate<BehaviourPlayer>(behaviourPlayer);
        instPlayer.transform.parent = transform;
        instPlayer.transform.localPosition = Vector3.zero;
        instPlayer.transform.localRotation = Quaternion.identity;

        // Setting parent keeps the world pose, so the copy stays where this object is while moving
        // under this object's former parent.
        instPlayer.transform.parent = this.transform.parent;

        this.transform.parent = instPlayer.transform;

        // Set after Instantiate, so the copy's Awake runs without it; the player reads cognate
        // later, in SetMaster.
        instPlayer.cognate = this;
        instPlayer.name = this.name;
        this.name = string.Format("cognate({0})", instPlayer.name);

        var sp = GetComponent<SpriteRenderer>();
        if(overwriteSortingLayer)
        {
            foreach (var elem in instPlayer.GetComponentsInChildren<SpriteRenderer>(true))
            {
                elem.sortingLayerID = sp.sortingLayerID;
            }
        }
        sp.enabled = false;
    }
}
