using UnityEngine;

/// <summary>
/// The material storage of the skill upgrade info, opened and closed by its buttons.
/// </summary>
public class MeterialStorage : MonoBehaviour
{
}
