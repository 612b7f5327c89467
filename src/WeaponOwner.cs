using UnityEngine;

/// <summary>
/// 武器の持ち主であることを示す
/// </summary>
public class WeaponOwner : MonoBehaviour
{
}
