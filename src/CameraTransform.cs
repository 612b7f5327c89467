using UnityEngine;

/// <summary>
/// カメラの論理上の位置
/// position is the camera's x/y without the shake of a ShakeCamera on the same object; setting it
/// writes x/y (plus that shake) to the transform and keeps z.
/// </summary>
public class CameraTransform : MonoBehaviour
{
    public Vector2 position
    {
        get { return (Vector2)transform.position - _GetShakeOffset(); }
        set { transform.position = (Vector3)(value + _GetShakeOffset()) + Vector3.forward * transform.position.z; }
    }

    Vector2 _GetShakeOffset()
    {
        var shakeCamera = GetComponent<ShakeCamera>();
        return shakeCamera == null ? Vector2.zero : shakeCamera.offset;
    }
}
