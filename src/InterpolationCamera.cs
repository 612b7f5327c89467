using UnityEngine;

/// <summary>
/// 対象を補間しながら追うカメラ
/// Each LateUpdate the camera's x/y moves the fraction rate of the
/// way toward targetObject; Reset, called when a scene starts, puts it there at once.
/// </summary>
[RequireComponent(typeof(CameraTransform))]
public class InterpolationCamera : MonoBehaviour
{
    public GameObject targetObject;

    [Range(0, 1)]
    public float rate = 0.1f;

    CameraTransform _cameraTransform;

    void Awake()
    {
        _cameraTransform = GetComponent<CameraTransform>();
    }

    void LateUpdate()
    {
        _cameraTransform.position = Vector2.Lerp(_cameraTransform.position, targetObject.transform.position, rate);
    }

    public void Reset()
    {
        _cameraTransform.position = targetObject.transform.position;
    }
}
