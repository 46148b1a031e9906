using UnityEngine;


/// <summary>
/// 技能提示信息
/// </summary>
public class SkillUpInfo : MonoBehaviour {

   
}
