/*
 * Stores hit points, sets them to maxHP in Awake, and reports hp as a percentage of maxHP.
 */
using UnityEngine;

public class HP_Status : MonoBehaviour
{
    public int maxHP;

    public int hp { get; set; }
    public float rate
    {
        get
        {
            return (float)hp / (float)maxHP * 100.0f;
        }
    }


    private void Awake()
    {
        hp = maxHP;
    }

}
