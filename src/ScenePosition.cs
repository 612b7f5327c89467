/*
 * Marks a named spawn point with a default flag and a starting facing.
 */
using UnityEngine;
using ARPG.Common;

public class ScenePosition : MonoBehaviour 
{
    public bool isDefault;
    public string positionName;

    public TypeDirection defaultDirection;

}
