/*
 * Marker whose GameObject name and position say where its effect prefab spawns.
 */
using UnityEngine;

public class WeaponEffectPosition : MonoBehaviour
{
    public GameObject effect;
}
