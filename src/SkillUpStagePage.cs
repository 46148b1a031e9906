using UnityEngine;

/// <summary>
/// The skill screen's stage-up page, shown and hidden by SkillPanel.
/// </summary>
public class SkillUpStagePage : MonoBehaviour
{
}
