/*
 * Stores a stamina value set from defaultStamina in Awake, lowered by UseStamina and raised by
 * SupplyStamina.
 */
using UnityEngine;

/// <summary>
/// キャラクターのステータス
/// </summary>
public class Stamina_Status : MonoBehaviour
{
    public int defaultStamina = 0;

    public int  stamina { get; set; }
    public float rate
    {
        get
        {
            return 0.0f;
        }
    }

    private void Awake()
    {
        stamina = defaultStamina;
    }

    /// <summary>
    /// スタミナを使う - 0未満にはならない
    /// </summary>
    /// <param name="inUseStamina">使うスタミナ</param>
    public void UseStamina(int inUseStamina)
    {
        // Floors at 0: stamina 5 minus 8 gives 0.
        stamina = Mathf.Max(0, stamina - inUseStamina);
    }

    /// <summary>
    /// スタミナを供給する
    /// </summary>
    /// <param name="num"></param>
    public void SupplyStamina(int num)
    {
        // Caps at 99: stamina 95 plus 10 gives 99.
        stamina = Mathf.Min(99, stamina + num);
    }

    private void Update()
    {
    }
}
