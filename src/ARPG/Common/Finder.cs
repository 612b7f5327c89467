/*
 * Looks up a component by tag and object name: it gathers the active objects with the tag, takes
 * the first one whose name matches exactly, and returns that object's component of type T.
 */
using UnityEngine;

namespace ARPG.Common
{
    public static class Finder
    {

        public static T FindComponent<T>(string inTagName, string inObjectName)
            where T : MonoBehaviour
        {
            GameObject[] arrayGameObject = GameObject.FindGameObjectsWithTag(inTagName);

            var found = System.Array.Find(arrayGameObject, (GameObject obj) => obj.name == inObjectName);

            if (found == null)
            {
                // No object with that name gives null, because T is a reference type.
                return default(T);
            }

            return found.GetComponent<T>();
        }
    }
}
