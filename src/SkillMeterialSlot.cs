using UnityEngine;

/// <summary>
/// A material slot of the skill level-up page's storage; the page keeps the one chosen for unloading.
/// </summary>
public class SkillMeterialSlot : MonoBehaviour
{
}
