/*
 * Helpers that build scene objects in code: Obj makes and places a GameObject, Add reuses or adds
 * a component and configures it, Box adds a sized 2D collider, and Root makes the tagged scene
 * root.
 */
using UnityEngine;

namespace Play
{
    /// <summary>Small helpers the scene builders use to make objects in code.</summary>
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, string tag = null, string layer = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            // worldPositionStays is false, so the x and y set below are relative to the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(GameObject go, System.Action<T> set = null) where T : Component
        {
            // An existing component of that type is reused, so calling Add twice configures one
            // component; set runs in both cases.
            var c = go.GetComponent<T>() ?? go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetX = 0, float offsetY = 0)
        {
            // Unlike Add, this always adds a new collider, so one object can hold several boxes.
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.offset = new Vector2(offsetX, offsetY);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>An object with a Root tag and the scene's SceneBehaviour: the one every scene holds.</summary>
        public static T Root<T>(string name) where T : SceneBehaviour
        {
            return Obj(name, tag: "Root").AddComponent<T>();
        }
    }
}
