/*
 * Makes an object hittable: Awake caches the sibling DamagedAction, HP_Status, DeadAction and
 * PlayerControler, any of which may be absent, and the class keeps the list of additive statuses
 * now applied, which other code adds, removes and queries by name or type.
 */
using System.Collections.Generic;
using UnityEngine;

using ARPG;

public class AttackTarget : MonoBehaviour
{
    public DamagedAction damagedAction {
        get;
        private set;
    }
    public HP_Status hpStatus {
        get;
        private set;
    }
    public DeadAction deadAction {
        get;
        private set;
    }
    public PlayerControler playerControler {
        get;
        private set;
    }
    public bool isPlayer {
        get {
            return playerControler != null;
        }
    }
    /// <summary>
    /// Without a DeadAction the target counts as never dead.
    /// </summary>
    public bool isDied {
        get {
            if (deadAction == null) {
                return false;
            }
            return deadAction.isDied;
        }
    }
    public List<AdditiveStatus> applyAdditiveStatusList;

    void Awake() {
        // The list is made here, so AddStatus and the queries need Awake to have run, and any list
        // set earlier is replaced.
        applyAdditiveStatusList = new List<AdditiveStatus>();
        damagedAction = GetComponent<DamagedAction>();
        hpStatus = GetComponent<HP_Status>();
        deadAction = GetComponent<DeadAction>();
        playerControler = GetComponent<PlayerControler>();
    }

    public void AddStatus(AdditiveStatus inStatus) {
        // Duplicates are kept; RemoveStatus takes out only the first matching entry.
        applyAdditiveStatusList.Add(inStatus);
    }

    public void RemoveStatus(AdditiveStatus inStatus) {
        applyAdditiveStatusList.Remove(inStatus);
    }

    public bool HasStatusName(string inName) {
        foreach (var additiveStatus in applyAdditiveStatusList) {
            if (additiveStatus.statusName == inName) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first entry, in insertion order, that is a T or derives from it, or null.
    /// </summary>
    public T GetAdditiveStatus<T>() where T : AdditiveStatus {
        for(int i = 0; i < applyAdditiveStatusList.Count; i ++) {
            var additiveStatus = applyAdditiveStatusList[i];
            if (additiveStatus is T) {
                return additiveStatus as T;
            }
        }
        return null;
    }
}
