/*
 * Holds a name string set in the inspector and has no behaviour.
 */
using UnityEngine;

public class Label : MonoBehaviour
{
    public string labelName;
}
