using UnityEngine;
using ZALMERIOEngine.UnityEngineEx;
using ZALMERIOEngine.Managers;
using UnityEngine.SocialPlatforms;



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
