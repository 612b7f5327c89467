/*
 * Defines a rail from its child transforms sorted by x and maps an x coordinate onto it. GetData
 * finds the nearest child at or left of x and the nearest child strictly right of it, then
 * interpolates between the two. Outside the rail the position clamps to the end child and
 * isInnnerRange is false. OnDrawGizmos draws the same sorted chain in green.
 */
using System.Linq;
using UnityEngine;

public class TrackRail : MonoBehaviour
{
    #region Public Variables

    public Transform[] _objectArray;

    #endregion Public Variables

    #region Public Structs

    public struct Data
    {
        #region Public Fields

        public bool isInnnerRange;
        public Vector2 position;

        #endregion Public Fields
    }

    #endregion Public Structs

    #region Private Functions

    private void Awake() { }

    private void Update() { }

    private Transform[] _GetAllTransform()
    {
        // Leaves out this object itself and is rebuilt on every call, so moved or added children
        // count at once.
        return GetComponentsInChildren<Transform>().Where(trans => trans != transform).OrderBy(trans => trans.position.x).ToArray();
    }

    #endregion Private Functions

    #region Public Functions

    public Data GetData(float x)
    {
        var arrayChildren = _GetAllTransform();

        var posLeft = Vector3.zero + Vector3.right * float.MinValue;
        var posRight = Vector3.zero + Vector3.right * float.MaxValue;
        bool foundLeft = false;
        bool foundRight = false;

        for (int i = 0; i < arrayChildren.Length; i++)
        {
            var posLeftCandidate = arrayChildren[i].position;
            // One pass scans from both ends: the left candidate rises in x, so its last hit is the
            // greatest x at or below the target; the right candidate falls, so its last hit is the
            // smallest x above it.
            var posRightCandidate = arrayChildren[arrayChildren.Length - i - 1].position;

            if (posLeftCandidate.x <= x)
            {
                foundLeft = true;
                posLeft = posLeftCandidate;
            }

            if (x < posRightCandidate.x)
            {
                foundRight = true;
                posRight = posRightCandidate;
            }
        }

        // For example, children at x 0 and 10 with x 2.5 give 0.25, a quarter of the way along.
        var inner = (x - posLeft.x) / (posRight.x - posLeft.x);

        Data rt;
        // Lerp clamps to the range 0 to 1, and the checks below replace the result when one side
        // is missing.
        rt.position = Vector3.Lerp(posLeft, posRight, inner);
        rt.isInnnerRange = foundLeft && foundRight;

        if (foundLeft && !foundRight)
        {
            rt.position = posLeft;
        }

        if (!foundLeft && foundRight)
        {
            rt.position = posRight;
        }

        return rt;
    }

    #endregion Public Functions

    #region Private Functions

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        var trans = _GetAllTransform();

        for (int i = 1; i < trans.Length; ++i)
        {
            var pre = trans[i - 1].position;
            var next = trans[i].position;

            Gizmos.DrawLine(pre, next);
        }
    }

    #endregion Private Functions
}
