/*
 * Holds a delegated flag for a game object and reports each change to every IDelegatableObserver
 * that Start gathers. It also tells whether the hammer and shoot actions on the object, when
 * present, have finished.
 */
using System.Linq;
using UnityEngine;

public class DelegatableControl : MonoBehaviour
{
    private bool _delegated;

    public IDelegatableObserver[] arrayObserver;

    public bool delegated
    {
        get
        {
            return _delegated;
        }

        set
        {
            // Every assignment notifies all observers, even when the value is unchanged.
            _delegated = value;
            foreach (var obs in arrayObserver)
            {
                obs.Notify(this);
            }
        }
    }

    public bool allApplied
    {
        get
        {
            // Starts as true, so a missing action counts as finished; an attacking hammer or a
            // shooting action turns it false.
            bool result = true;

            if (hammerAction != null)
            {
                if (hammerAction.isAttacking)
                {
                    result = false;
                }
            }

            if (shootAction != null)
            {
                if (shootAction.isShooting)
                {
                    result = false;
                }
            }

            return result;
        }
    }
    public HammerAction hammerAction { get; private set; }

    public ShootAction shootAction { get; private set; }

    private void Awake()
    {
        // Either one may be null, and allApplied checks for that.
        hammerAction = GetComponent<HammerAction>();
        shootAction = GetComponent<ShootAction>();
    }

    private void Start()
    {
        arrayObserver = Finder.GetAllObjects<IDelegatableObserver>(gameObject).ToArray();
    }
}
