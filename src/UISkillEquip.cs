using UnityEngine;

/// <summary>
/// The skill screen's equip area.
/// </summary>
public class UISkillEquip : MonoBehaviour
{
}
