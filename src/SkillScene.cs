using UnityEngine;
using ZALMERIOEngine.Managers;



/// <summary>
/// 技能页面-技能材料-显示场景
/// </summary>
public class SkillScene : Scene 
{
    /// <summary>
    /// 武将显示-生成点
    /// </summary>
    public Transform birthPos;   
}
