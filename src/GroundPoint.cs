/*
 * Senses the ground beneath its object in two ways. It line casts straight down from each offset
 * in arrayCheckPosition against the Ground layer, and it keeps a record of the objects its
 * collider currently touches. GroundChecker reads both: the rays for surface normals, and the
 * record for contact counts and glide-ground detection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class GroundPoint : MonoBehaviour {

    public Vector2[] arrayCheckPosition;
    public float lineSize;
    [HideInInspector]public Dictionary<GameObject,Collision2D> _dictCollision2D;

    LayerMask _groundLayer;

    void Awake(){
        _groundLayer=(1 << LayerMask.NameToLayer("Ground"));
        _dictCollision2D = new Dictionary<GameObject, Collision2D>();
    }

    public int CollisionNum
    {
        get { return _dictCollision2D.Count; }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Keyed by object, so a second enter from the same object replaces its entry.
        _dictCollision2D[col.gameObject] = col;
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (_dictCollision2D.ContainsKey(col.gameObject))
        {
            _dictCollision2D.Remove(col.gameObject);
        }
    }

    public void SetDisable()
    {
        _dictCollision2D.Clear();
        GetComponent<Collider2D>().enabled = false;
    }

    public void SetEnable()
    {
        GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// Evaluated lazily and skips misses, so it yields anywhere from zero to
    /// arrayCheckPosition.Length hits.
    /// </summary>
    public IEnumerable<RaycastHit2D> GetAllRaycast()
    {
        for (int i = 0; i < arrayCheckPosition.Length; i++)
        {
            var hit = _GetGroundOne(arrayCheckPosition[i]);
            if (hit.collider == null)
            {
                continue;
            }
            yield return hit;
        }
    }

    RaycastHit2D _GetGroundOne(Vector2 pos){
        // Example: offset (0.3, 0) with lineSize 0.2 at position (5, 2) casts from (5.3, 2) to
        // (5.3, 1.8).
        var rayStart = (Vector3)pos + transform.position;
        var rayEnd = (Vector3)pos + Vector3.down * lineSize + transform.position;
        return Physics2D.Linecast(rayStart, rayEnd, _groundLayer);
    }

    public bool IsAllGlideGround()
    {
        int glideGroundCount = 0;
        int contactsALL = 0;

        foreach (var t in _dictCollision2D)
        {
            foreach (var c in t.Value.contacts)
            {
                contactsALL++;
                if (LayerMask.LayerToName(c.collider.gameObject.layer) == "GlideGround")
                {
                    glideGroundCount++;
                }
            }
        }
        // No contacts returns false, so an empty record never counts as glide ground.
        return contactsALL != 0 && contactsALL == glideGroundCount;
    }

	private void OnDrawGizmosSelected()
	{
        // Draws the same segments that the line casts test.
        Gizmos.color = Color.green;
        foreach(var p in arrayCheckPosition){
            var start = (Vector3)p + transform.position;
            var end = (Vector3)p + Vector3.down * lineSize + transform.position;
            Gizmos.DrawLine(start, end);
        }

	}
}
