using UnityEngine;
using Config;
using NetProtocol;

/// <summary>
/// 资源找回确认界面 
/// </summary>
public class ResourceFindComfirmView : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
}
