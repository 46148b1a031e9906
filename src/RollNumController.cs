using UnityEngine;

/// <summary>
/// A rolling number; Member holds one for the member's power by type only.
/// </summary>
public class RollNumController : MonoBehaviour
{
}
