/*
 * A pickup that refills player stamina by supplyValue and destroys itself when the player touches
 * it.
 */
using UnityEngine;

public class SupplyArrow : MonoBehaviour {

    public int supplyValue;

    void OnTriggerEnter2D(Collider2D colider)
    {

        if (colider == null)
        {
            return;
        }

        var t = colider.transform;
        if(t == null){
            return;
        }

        // Walks up from the collider's object through its parents, so a collider on a child of the
        // player also counts.
        for (; t != null; t = t.parent)
        {
            Debug.Log("collider: " + t.name);
            if (t.gameObject.tag == "Player")
            {
                var playerManager = Finder.GetManager<PlayerManager>();
                playerManager.SupplyStamina(supplyValue);
                Destroy(this.gameObject);
                break;
            }
        }
    }
}
