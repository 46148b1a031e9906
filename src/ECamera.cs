using System;
using UnityEngine;

/// <summary>
/// 场景中摄象机对象类
/// </summary>
[Serializable]
public class ECamera {
    /// <summary>
    /// 摄象机组件
    /// </summary>
    public Camera camera;
    /// <summary>
    /// 是否是GUI摄象机
    /// </summary>
    public bool guiCamera;

    /// <summary>
    /// Pairs a scene camera with whether it renders GUI.
    /// </summary>
    public ECamera(Camera cam, bool gui) {
        camera = cam;
        guiCamera = gui;
    }
}
