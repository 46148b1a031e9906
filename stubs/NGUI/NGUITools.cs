// Replacement for NGUI's NGUITools: adding prefab copies under a parent and finding components up the hierarchy.
using UnityEngine;

/// <summary>
/// AddChild, unlike NGUI's, neither resets the copy's local rotation nor gives it the parent's
/// layer.
/// </summary>
public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}
