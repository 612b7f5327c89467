/*
 * Passes scene lifecycle notifications to every ManagerBase under this object, and reports scene
 * setup as finished only when all of them say so.
 */
using UnityEngine;

public class AllManager : MonoBehaviour
{
    private ManagerBase[] _arrayManager;

    public void NotifyNewSceneStart()
    {
        foreach (var manager in _arrayManager)
        {
            manager.ExecNewSceneStart();
        }
    }

    public void NotifyBeforeLoadScene()
    {
        foreach (var manager in _arrayManager)
        {
            manager.ExecBeforeLoadScene();
        }
    }

    private void Start()
    {
        // Filled in Start; any Notify or GetEndNewSceneSetup call before Start has run finds a
        // null array.
        _arrayManager = GetComponentsInChildren<ManagerBase>();
    }

    public bool GetEndNewSceneSetup()
    {
        bool result = true;
        // Checks every manager instead of stopping at the first false; an empty set reports true.
        foreach (var manager in _arrayManager)
        {
            if (!manager.GetEndNewSceneSetup())
            {
                result = false;
            }
        }

        return result;
    }
}
