using UnityEngine;

/// <summary>
/// A view inside a panel.
/// </summary>
public class UIViewBase : MonoBehaviour
{
}
