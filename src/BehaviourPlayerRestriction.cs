/*
 * Restriction component required by BehaviourPlayer, which asks its Permit before each tree tick.
 */
using UnityEngine;

public class BehaviourPlayerRestriction : RestrictionBase
{
    void Awake()
    {
    }
}
