/*
 * Moves a CameraTransform in each LateUpdate to the rail point under the follower's x. It does
 * nothing while delegated, while the rail is missing, disabled or inactive, or while the
 * TimeManager reports a pause. If the TimeManager was not found in Awake, it is looked up again on
 * each frame, and that frame still moves the camera.
 */
using UnityEngine;

public class TrackRailCamera : MonoBehaviour
{
    #region Private Variables

    private DelegatableControl _delegatableControl;
    private TimeManager _timeManager;

    #endregion Private Variables

    #region Public Variables

    public GameObject follower;
    public TrackRail trackRail;

    #endregion Public Variables

    #region Public Properties

    public bool delegated
    {
        get
        {
            return _delegatableControl.delegated;
        }
    }

    public CameraTransform cameraTransform { get; private set; }

    #endregion Public Properties

    #region Private Functions

    private void Awake()
    {
        cameraTransform = GetComponent<CameraTransform>();
        // Read from this object, not added, so a DelegatableControl must already be present.
        _delegatableControl = GetComponent<DelegatableControl>();
        _timeManager = Finder.GetManager<TimeManager>();
    }

    private void LateUpdate()
    {
        if (delegated)
        {
            return;
        }

        if (trackRail == null)
        {
            return;
        }

        // activeSelf checks only the rail object's own flag, not its parents'.
        if (!trackRail.enabled || !trackRail.gameObject.activeSelf)
        {
            return;
        }

        if (_timeManager == null)
        {
            _timeManager = Finder.GetManager<TimeManager>();
        }
        else if (_timeManager.isPause)
        {
            return;
        }

        // Only the position is set; a follower beyond either end is clamped to the end point.
        cameraTransform.position = trackRail.GetData(follower.transform.position.x).position;
    }

    #endregion Private Functions
}
