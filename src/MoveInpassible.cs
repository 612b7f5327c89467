/*
 * Detects another body directly ahead in the direction of movement, using a small box overlap
 * around this object and ignoring the owner's own Rigidbody2D. MoveRestriction asks each of these
 * probes before it allows a move.
 */
using UnityEngine;

public class MoveInpassible : MonoBehaviour
{
    public bool moveInpassible { get; private set; }

    public float area = 0.01f;

    public int checkNum = 3;

    public Collider2D[] _arrayResult;

    public int hitNum;

    int layerMask;

    public Rigidbody2D owner;

    void Awake()
    {
        // The buffer size caps how many overlaps one check reads. Colliders beyond checkNum are
        // not reported.
        _arrayResult = new Collider2D[checkNum];

        layerMask = 1<<LayerMask.NameToLayer("EnemyBody")
                                | 1<<LayerMask.NameToLayer("PlayerBody")
                                | 1<<LayerMask.NameToLayer("BodyOnlyEnemy");

        owner = Finder.SearchOwner<Rigidbody2D>(this);
    }

    public bool Inpassible(float speed)
    {
        for(int i = 0; i < _arrayResult.Length; i++)
        {
            // The non-alloc query writes only as many entries as it finds, so leftover colliders
            // from the previous call are cleared first.
            _arrayResult[i] = null;
        }

        Physics2D.OverlapBoxNonAlloc(this.transform.position, transform.localScale * area, 0f, _arrayResult, layerMask);

        hitNum = 0;
        for(int i = 0; i < _arrayResult.Length; i++)
        {
            if(_arrayResult[i] != null)
            {
                if( _arrayResult[i].attachedRigidbody == owner) continue;

                if((_arrayResult[i].attachedRigidbody.transform.position.x > owner.transform.position.x) && speed > 0f)
                {
                    return true;
                }

                // A speed of zero counts as leftward, so a body on the left blocks even a standing
                // request.
                if((_arrayResult[i].attachedRigidbody.transform.position.x < owner.transform.position.x) && speed <= 0f)
                {
                    return true;
                }

            }
        }

        return false;
    }

    public void OnDrawGizmos()
    {
        // Subtracting half of black lowers only the alpha, which gives green at 0.5 opacity.
        Gizmos.color = Color.green - Color.black * 0.5f;
        Gizmos.DrawCube(this.transform.position, transform.localScale * area);

        foreach (Transform child in transform)
        {
            Gizmos.DrawLine(this.transform.position, child.position);
        }
    }
}
