using UnityEngine;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/*
 * 说明
 * LoadingData
 * Loading类的数据说明
 * */
public class LoadingData 
{
	/// <summary>
	/// Target progress in 0 to 1; 1 or more speeds up the bar.
	/// </summary>
	public float loadingValue;  // 读条的当前进度
	public string desc;         // 描述
	public bool isHidden;       // 是否直接隐藏
	public bool isShowDesc;     // 是否显示描述

    /// <summary>
    /// Called once when the bar reaches loadingValue.
    /// </summary>
    public Action onComplete;
}
