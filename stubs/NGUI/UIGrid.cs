// Replacement for NGUI's UIGrid: Reposition places the active children, in order, on a grid of cellWidth by cellHeight, maxPerLine to a row (0 means a single row).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? index % maxPerLine : index;
            int row = maxPerLine > 0 ? index / maxPerLine : 0;
            child.localPosition = new Vector3(cellWidth * col, 0f - cellHeight * row, child.localPosition.z);
            index++;
        }
    }
}
