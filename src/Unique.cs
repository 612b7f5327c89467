using UnityEngine;

/// <summary>
/// オブジェクトに固有の座標
/// 
/// マップ要素とかの管理によく使う
/// </summary>
public class Unique : MonoBehaviour 
{
    /// <summary>
    /// Kept as strings; no parsing is done here.
    /// </summary>
    public string x;
    public string y;
}
