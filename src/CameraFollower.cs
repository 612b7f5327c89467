/*
 * Moves the object horizontally by a fraction of the camera's x offset from the object's starting
 * x, which gives parallax-style layers.
 */
using ARPG.Common;
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [Header("カメラ増分 * rate")]
    [Range(-2, 2)]
    public float rate = 0;

    Camera _camera;
    Vector3 _positionDefault;

    void Awake()
    {
        if (_camera == null)
        {
            _camera = GameObject
                .FindWithTag("MainCamera")
                .GetComponent<Camera>();
        }
        _positionDefault = transform.position;
    }

    public void LateUpdate()
    {
        if (_camera == null)
        {
            return;
        }

        // Example: start x 2, camera x 12 and rate 0.5 give x 7, while rate 0 keeps the start
        // position.
        transform.position = _positionDefault + Vector3.right
            * (_camera.transform.position.x - _positionDefault.x)
            * rate;
    }
}
