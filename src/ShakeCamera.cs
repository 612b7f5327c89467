using UnityEngine;

/// <summary>
/// カメラを揺らす
/// A shake moves the camera up and down by magnitude, frequency
/// times a second, until count shakes are done (or, with isNoLimit, until the next call). The
/// offset is added on top of CameraTransform.position, so whatever moves the camera through it
/// keeps moving it while it shakes.
/// </summary>
[RequireComponent(typeof(CameraTransform))]
public class ShakeCamera : MonoBehaviour
{
    public enum TypeShake
    {
        NORMAL,
    }

    /// <summary>
    /// 現在の揺れ（CameraTransform が位置に加える）
    /// </summary>
    public Vector2 offset { get; private set; }

    CameraTransform _cameraTransform;
    ShakeCameraParam _param;
    float _time;

    void Awake()
    {
        _cameraTransform = GetComponent<CameraTransform>();
    }

    /// <summary>
    /// A new call replaces the shake in progress. NORMAL is the only type.
    /// </summary>
    public void CallShake(TypeShake inTypeShake, ShakeCameraParam inParam)
    {
        _param = inParam;
        _time = 0.0f;
    }

    void LateUpdate()
    {
        if (_param == null)
        {
            return;
        }

        var position = _cameraTransform.position;

        _time += Time.deltaTime;
        // 回数分揺らしたら終了
        if (!_param.isNoLimit && _time * _param.frequency >= _param.count)
        {
            _param = null;
            offset = Vector2.zero;
        }
        else
        {
            offset = Vector2.up * Mathf.Sin(2.0f * Mathf.PI * _param.frequency * _time) * _param.magnitude;
        }

        // 揺れを反映
        _cameraTransform.position = position;
    }
}

/// <summary>
/// 揺れの設定。The defaults (frequency 4, magnitude 0.1) follow CameraShaker.Data's.
/// </summary>
public class ShakeCameraParam
{
    public bool isNoLimit = false;  // カウント無制限
    public float frequency = 4f;    // 1秒あたりの振動回数
    public float count = 2f;        // 振動回数
    public float magnitude = 0.1f;  // 揺れ強さ
}
