// Small working replacement for NGUI's helpers (NGUITools, NGUIMath), written from their callers here.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // An instance of the prefab placed under the parent at its origin, unit scale, on the parent's layer.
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
            go.layer = parent.layer;
        }
        return go;
    }

    // The first camera that draws the layer, else the main camera.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & mask) != 0)
            {
                return cam;
            }
        }
        return Camera.main;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}

public static class NGUIMath
{
    // Union of the widget boxes under trans in world space (a widget is its transform's scale, centred).
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        return Calculate(null, trans, trans.position);
    }

    // The same in relativeTo's space; with no widgets under content, its child transforms are used.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return Calculate(relativeTo, content, Vector3.zero);
    }

    private static Bounds Calculate(Transform relativeTo, Transform content, Vector3 emptyCenter)
    {
        List<Transform> boxes = new List<Transform>();
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            boxes.Add(w.transform);
        }
        if (boxes.Count == 0 && relativeTo != null)
        {
            foreach (Transform child in content)
            {
                boxes.Add(child);
            }
        }
        if (boxes.Count == 0)
        {
            return new Bounds(emptyCenter, Vector3.zero);
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = -min;
        foreach (Transform t in boxes)
        {
            // Centre and half size carried up through the parents' positions and scales.
            Vector3 c = Vector3.zero, h = new Vector3(0.5f, 0.5f, 0.5f);
            for (Transform x = t; x != null && x != relativeTo; x = x.parent)
            {
                c = Vector3.Scale(c, x.localScale) + x.localPosition;
                h = Vector3.Scale(h, x.localScale);
            }
            h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
            min = Vector3.Min(min, c - h);
            max = Vector3.Max(max, c + h);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
