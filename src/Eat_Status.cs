/*
 * Holds an eat sprite and an isEat flag, and requires an HP_Status on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(HP_Status))]
public class Eat_Status : MonoBehaviour
{
    public Sprite eatSprite;

    public bool isEat { get; set; }
}
