// Stands in for NGUI 3.x: NGUITools, helpers for adding UI objects.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab as a child of parent, at the parent's origin, unrotated and at scale one (the stand-in engine has
    // no layers, so NGUI's copying of the parent's layer falls away).
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    // Gives the object a box collider, so that it takes clicks.
    public static void AddWidgetCollider(GameObject go)
    {
        if (go != null && go.GetComponent<Collider>() == null)
            go.AddComponent<BoxCollider>();
    }

    // The T on the object or on the nearest of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }

    // The children of t that are active, in child order (UIGrid and UITable lay these out).
    internal static List<Transform> ActiveChildren(Transform t)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf)
                list.Add(child);
        }
        return list;
    }
}
