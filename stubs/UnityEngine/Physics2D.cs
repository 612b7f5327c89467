// Stand-in of the Unity engine: 2D physics (declarations; the simulation is written in the issue "Engine stand-in").
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        public void AddForce(Vector2 force) { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody { get { return null; } }
        public bool IsTouching(Collider2D collider) { return false; }
        public bool OverlapPoint(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public struct ContactPoint2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static bool IsTouching(Collider2D collider1, Collider2D collider2) { return false; }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) { return new RaycastHit2D(); }
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask) { return 0; }

        /// <summary>One fixed step of the world: called by the frame loop after FixedUpdate.</summary>
        internal static void Simulate() { }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }
}
