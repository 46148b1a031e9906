/*
 * Drives the loading panel from PureMVC notifications, with HandleNotification routing the four
 * LoadingNotes to start, update, end and close handlers. The panel is created on the first start
 * or update, kept across scene loads and reused afterwards through _UI. CalCurScene picks the
 * path. In a TownScene a start hides the joystick and an end asks the view to run its bar to full.
 * The view then sends LOADING_CLOSE_LOAD itself, which hides the panel and restores the joystick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine;
using System.Net.Sockets;

/*
 * 说明
 * LoadingMediator
 * 职责是用接口对UI进行操作调用和刷新显示
 * */

public class LoadingMediator : Mediator
{
	public static new string NAME = "LoadingMediator";

	LoadingScene _scene;
    LoadingView _UI;

    public LoadingMediator() : base(NAME)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> retList = new List<string>();
		retList.Add(LoadingNotes.LOADING_START_LOAD);
		retList.Add(LoadingNotes.LOADING_UPDATE_LOAD_STATIC);
		retList.Add(LoadingNotes.LOADING_END_LOAD);
		retList.Add(LoadingNotes.LOADING_CLOSE_LOAD);
		return retList;
	}

	public override void HandleNotification(INotification notification)
	{
		
		switch(notification.Name)
		{
			case LoadingNotes.LOADING_START_LOAD:
				// 开始显示LOADING
                OnStartLoad(notification.Body as LoadingData);
                break;
			case LoadingNotes.LOADING_UPDATE_LOAD_STATIC:
				// 更新LOADING的 百分比
                OnUpdateLoadStatic(notification.Body as LoadingData);
				break;
			case LoadingNotes.LOADING_END_LOAD:
				// 隐藏Loading
				OnEndLoad();
                break;
			// A close note without a body counts as false; any other body must be a boxed bool, or
			// the cast throws.
			case LoadingNotes.LOADING_CLOSE_LOAD:
				// 关闭Loading
				if(notification.Body == null)
					OnCloseLoad(false);
				else
					OnCloseLoad((bool)notification.Body);
				break;
			default:
		    	break;
		}
	}

    private void OnStartLoad(LoadingData fullValue)
    {
		
		SceneConfig.SceneName curScene = CalCurScene();
			
		switch(curScene)
		{
		case SceneConfig.SceneName.AccountLogin:
				StartFirstLoading(fullValue);
			break;
		case SceneConfig.SceneName.Login:
				StartFirstLoading(fullValue);
			break;
		case SceneConfig.SceneName.Map:
				StartSecondLoading(fullValue);
			break;
		default:
			break;
		}
    }

    /// <summary>
    /// An update that arrives before any start builds the panel through OnStartLoad instead of
    /// being dropped.
    /// </summary>
    private void OnUpdateLoadStatic(LoadingData progress)
    {
		
        if (_UI != null) {
            _UI.UpdateLoadingProgress(progress);
			_UI.gameObject.SetActive(true);
		 }
        else {
            OnStartLoad(progress);
        }
    }
	
	private void OnUpdateLoadTime(LoadingData data)
	{
		if (_UI != null) {
			_UI.UpdateLoadingProgressWithTime(data);
			_UI.gameObject.SetActive(true);
		}
	}

    private void OnEndLoad()
    {
		
		SceneConfig.SceneName curScene = CalCurScene();
			
		SettingManager.instance.loadingcurvalue = 0;
		
		// On the account-login scene the panel is simply hidden. On the map the view first
		// finishes its bar and then closes itself through a close note.
		switch(curScene)
		{
		case SceneConfig.SceneName.AccountLogin:
			EndFirstLoading();
			break;
		case SceneConfig.SceneName.Map:
			EndSecondLoading();
			break;
		default:
			break;
		}
		
    }

    private void EndFirstLoading()
    {
		if(_UI != null)
		{
	        _UI.gameObject.SetActive(false);
		}
    }
	
	private void EndSecondLoading()
	{
		if(_UI != null)
		{
			_UI.CloseWindows();
		}
	}

    /// <summary>
    /// Relies on _UI having been created by an earlier start or update note.
    /// </summary>
    private void OnCloseLoad(bool isDestroy)
    {
		SceneConfig.SceneName curScene = CalCurScene();
			
		switch(curScene)
		{
		case SceneConfig.SceneName.AccountLogin:
			_UI.gameObject.SetActive(false);
			break;
		case SceneConfig.SceneName.Login:
			_UI.gameObject.SetActive(false);
			break;
		case SceneConfig.SceneName.Map:
			_UI.gameObject.SetActive(false);
			// Turns back on the joystick that StartSecondLoading disabled when the map loading
			// began.
			if(ManagerTemplate<UIManager>.instance.JoyStick!=null)
			{
				ManagerTemplate<UIManager>.instance.JoyStick.enable = true;
				ManagerTemplate<UIManager>.instance.JoyStick.gameObject.SetActive(true);
			}
			break;
		default:
			break;
		}
    }

	/// <summary>
	/// Returns Map only when the current scene is a TownScene; every other scene, AccountLoginScene
	/// or not, yields AccountLogin.
	/// </summary>
	private SceneConfig.SceneName CalCurScene()
	{
		// 获取当前场景
		SceneConfig.SceneName curScene = SceneConfig.SceneName.AccountLogin;
		if(Scene.Instance is AccountLoginScene)
		{
			curScene = SceneConfig.SceneName.AccountLogin;
		}
		else if(Scene.Instance is TownScene)
		{
			curScene = SceneConfig.SceneName.Map;
		}	
		return curScene;
	}
	
	// 首先登陆
	private void StartFirstLoading(LoadingData fullValue)
	{
        // The panel is built only once. It comes from the pool under the object named Camera and
        // is marked DontDestroyOnLoad, so later loads reuse it.
        if (_UI == null)
        { 
			GameObject obj = Pool.Get("UI/Prefab/Loading/LoadingPanel", GameObject.Find("Camera").transform);
			_UI = obj.GetComponent<LoadingView>();
            GameObject.DontDestroyOnLoad(obj);
			
			AspectUtility.AdaptiveTexture(_UI.loadingBG);
        }
        // isHidden lets a start note set the progress target without showing the bar.
        _UI.gameObject.SetActive(!fullValue.isHidden);
		_UI.SetFullValue(fullValue);
	}
	// 二次进入
	private void StartSecondLoading(LoadingData fullValue)
	{
        if (_UI == null)
        { 
			GameObject obj = Pool.Get("UI/Prefab/Loading/LoadingPanel", GameObject.Find("Camera").transform);
			_UI = obj.GetComponent<LoadingView>();
            GameObject.DontDestroyOnLoad(obj);
			AspectUtility.AdaptiveTexture(_UI.loadingBG);
        }
		// Unlike the first-login path, this path leaves the panel's active state unchanged.
		_UI.SetFullValue(fullValue);
		
		if(ManagerTemplate<UIManager>.instance.JoyStick!=null)
		{
			// The joystick stays disabled and hidden for the whole map loading until OnCloseLoad
			// turns it back on.
			ManagerTemplate<UIManager>.instance.JoyStick.DisableVirtualJoystick();
			ManagerTemplate<UIManager>.instance.JoyStick.enable = false;
			ManagerTemplate<UIManager>.instance.JoyStick.gameObject.SetActive(false);
		}
	}

	public override void OnRegister()
	{

	}

	public override void OnRemove()
	{

	}
}
