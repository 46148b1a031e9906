using UnityEngine;

/// <summary>
/// The skill screen's storage of skill slots.
/// </summary>
public class UISkillStorage : MonoBehaviour
{
}
