// Replacement for NGUI's UITable: Reposition places the active children, in order, in rows of `columns` (0 means one row), each column as wide and each row as tall as its largest widget.
using System.Collections.Generic;
using System;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public int columns = 0;

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) children.Add(child);
        }
        int cols = columns > 0 ? columns : Math.Max(children.Count, 1);
        float[] widths = new float[cols];
        float[] heights = new float[(children.Count + cols - 1) / cols];
        for (int i = 0; i < children.Count; i++)
        {
            foreach (UIWidget w in children[i].GetComponentsInChildren<UIWidget>())
            {
                widths[i % cols] = Math.Max(widths[i % cols], w.width);
                heights[i / cols] = Math.Max(heights[i / cols], w.height);
            }
        }
        float y = 0f;
        for (int row = 0; row < heights.Length; row++)
        {
            float x = 0f;
            for (int col = 0; col < cols && row * cols + col < children.Count; col++)
            {
                Transform child = children[row * cols + col];
                child.localPosition = new Vector3(x, y, child.localPosition.z);
                x += widths[col];
            }
            y -= heights[row];
        }
    }
}
