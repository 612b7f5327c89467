/*
 * Static helpers for locating components. SearchOwner walks from a component up through its
 * parents. GetScriptWithTag scans tagged objects, and GetManager applies it to the "Manager" tag;
 * other classes poll GetManager each frame until a manager appears. The enumerator helpers yield
 * an object followed by its direct children, or the MonoBehaviours on an object or in its
 * hierarchy that are of a given type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Finder
{
    /// <summary>
    /// 親から持つコンポーネントを捜す
    /// これを使うと　根底と成るオブジェクト　の状態によって影響を受ける
    /// </summary>
    public static T SearchOwner<T>(Component inBehaviour) where T : Component
    {
        var targetTransform = inBehaviour.transform;

        var target = targetTransform.gameObject.GetComponent<T>();

        // Checks the component's own object first, then each parent, and stops at the nearest
        // object that carries T. If the root is passed without a match, it returns null.
        while (targetTransform != null)
        {
            target = targetTransform.gameObject.GetComponent<T>();

            if (target != null)
            {
                break;
            }

            // 親に居場所を更新
            targetTransform = targetTransform.parent;
        }

        return target;
    }

    /// <summary>
    /// 指定したタグを持つオブジェクトからコンポーネントを取得する
    /// </summary>
    public static T GetScriptWithTag<T>(string tagName) where T : MonoBehaviour
    {
        // FindGameObjectsWithTag returns only active objects; the first one that carries T is
        // returned, and null if none does.
        var objArray = GameObject.FindGameObjectsWithTag(tagName);

        // 指定されたコンポーネントを持つオブジェクト探す
        foreach (var obj in objArray)
        {
            var target = obj.GetComponent<T>();

            if (target != null)
            {
                return target;
            }
        }

        return null;
    }

    /// <summary>
    /// マネージャーを捜す
    /// </summary>
    public static T GetManager<T>() where T : MonoBehaviour
    {
        // Every call searches all objects tagged "Manager" again, so callers that poll each frame
        // repeat the search until it succeeds.
        return GetScriptWithTag<T>("Manager");
    }

    /// <summary>
    /// オブジェクト自身と子のオブジェクトを返す
    /// </summary>
    public static IEnumerable<GameObject> GetMyAllObject(GameObject inObject)
    {
        yield return inObject;

        // Enumerating a Transform yields only its direct children, not deeper descendants.
        foreach (Transform trans in inObject.transform)
        {
            yield return trans.gameObject;
        }
    }

    /// <summary>
    /// 子オブジェクトからクラスを取得する
    /// </summary>
    public static IEnumerable<T> GetAllObjectsInChidren<T>(GameObject inObject, bool includeInactive = true) where T : class
    {
        // Fetching every MonoBehaviour and filtering with "is" lets T be any class or interface
        // type, but only MonoBehaviour components can match; inactive objects are included by
        // default.
        foreach (var component in inObject.GetComponentsInChildren<MonoBehaviour>(includeInactive))
        {
            if (component is T)
            {
                yield return component as T;
            }
        }
    }

    /// <summary>
    /// 自分自身にアタッチされているコンポーネントを返す
    /// </summary>
    public static IEnumerable<T> GetAllObjects<T>(GameObject inObject) where T : class
    {
        // Same filter as above, but only over the components on the object itself.
        foreach (var component in inObject.GetComponents<MonoBehaviour>())
        {
            if (component is T)
            {
                yield return component as T;
            }
        }
    }
}
