/*
 * Moves the object at a constant velocity in a direction given in degrees, and stops while paused.
 */
using UnityEngine;

public class SimpleMover : MonoBehaviour , IPausable
{
    [Range(0,360)]
    public float range;
    public float magnitude;

    public bool pausing { get; private set; }

    #region 補助関数

        public Vector2 velocity{
            get{
                // The angle is in degrees counter-clockwise from +x, so range 90 with magnitude 2
                // gives (0, 2).
                return new Vector2(
                    Mathf.Cos( range * Mathf.Deg2Rad ),
                    Mathf.Sin( range * Mathf.Deg2Rad )
                ) * magnitude;
            }
        }

    #endregion

    #region 更新関数

        void FixedUpdate()
        {
            if (pausing) return;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so each step moves by velocity
            // times that step.
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }

    #endregion

    #region 一時停止

        public void Pause()
        {
            pausing = true;
        }

        public void UnPause()
        {
            pausing = false;
        }

    #endregion

    #region デバック

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            // Draws one second of travel.
            Gizmos.DrawLine(transform.position,transform.position + (Vector3)velocity);
        }

    #endregion

}
