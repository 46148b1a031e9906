/*
 * Animates the loading bar. PlayFun runs each frame, moves the slider toward the EndPro target set
 * by SetFullValue or UpdateLoadingProgress, and calls onComplete once the bar reaches it.
 * CloseWindows raises the target above full so the bar finishes, after which the view sends
 * LOADING_CLOSE_LOAD itself. Progress and the closing flag are static, so a reopened panel resumes
 * where the last one stopped unless a close reset them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine;
using System.Net.Sockets;
public class LoadingView : Panel
{
    public UISlider sliderloading;
	public UITexture loadingBG;
	public UILabel txtLoadingHint;
    private LoadingData _loadingData;
	
    public GameObject nButtonObject;
	
	private static  float  nLastPro=0;
	
	private bool isComplete;
	
	private Coroutine hintCoroutine;
	
	private static bool nIsClose = true;
	
	void Awake()
	{
		nButtonObject.SetActive(false);
		AspectUtility.AdaptiveUI();
		AspectUtility.AdaptiveTexture(loadingBG);
		
	}
	
	public void CloseWindows()
	{
		nIsClose = true;
		// Because 1.2 lies above full, the slider keeps advancing until it reaches 1 and the close
		// note fires.
		EndPro = 1.2f;
	}
	
	IEnumerator PlayFun()
	{
		sliderloading.value=nLastPro;
		while(true)
		{	
			yield return 0;
            // isComplete limits onComplete to once per new target; both setters clear it again.
            if (nLastPro >= EndPro && !isComplete)
            {
                if (_loadingData != null && _loadingData.onComplete != null)
                {
                    isComplete = true;
                    _loadingData.onComplete();
                }
            }
			
			if(sliderloading.value>EndPro)
			{
				sliderloading.value=EndPro;
			}
			if(sliderloading.value<=EndPro || nIsClose)
			{   
					// Far from a target below 0.9, the bar jumps 0.1 per frame and then creeps at
					// speed. With EndPro 0.5 and the bar at 0.2, it reaches 0.3 and 0.4 in two
					// frames, then moves about 0.005 per frame.
					if(EndPro-sliderloading.value>0.1f && EndPro<0.9f)
				    	sliderloading.value += 0.1f;
					else
						sliderloading.value += speed;
				
			}
			if(sliderloading.value>=1f && nIsClose)
			{
				Facade.Instance.SendNotification(LoadingNotes.LOADING_CLOSE_LOAD);
			}
			nLastPro=sliderloading.value;
			if(ZALMERIOEngine.ZALMERIOBaseEngine.instance!=null)
			{
				IOSType nIOSType=((Engine)ZALMERIOEngine.ZALMERIOBaseEngine.instance).getIosType();
				// For the three listed iOS types, the button shows only while the bar sits near
				// 0.1 and the state machine is in SdkState.
				if(nIOSType==IOSType.tbt || nIOSType==IOSType.pp || nIOSType==IOSType.xy)
				{
					if(sliderloading.value>0.099f && sliderloading.value<0.11f && StateMachine.Instance.IsCurrentState<SdkState>())
					{
						nButtonObject.SetActive(true);
					}
					else
					{
						nButtonObject.SetActive(false);
					}
				}
			}
		}
	}
	
	public void ClickResGame()
	{
		// From the SDK, account or game state it restarts at SdkState. Otherwise it goes through
		// PreGameState and raises Relogin one second later.
		if (StateMachine.Instance.IsCurrentState<SdkState>() || StateMachine.Instance.IsCurrentState<AccountState>() || StateMachine.Instance.IsCurrentState<GameState>())
		{
			StateMachine.Instance.Init<SdkState>();
		}
		else
		{
			StateMachine.Instance.Init<PreGameState>();
			StateMachine.Instance.DelayEvent(1f, "Relogin");
		}
	}
	
	protected override void _FirstInit()
	{
	}
	
	protected override void _Init()
	{
		if(nIsClose)
		{
			EndPro=0.2f;
			sliderloading.value=0;
			nIsClose=false;
			nLastPro=0;
		}
		StartCoroutine(PlayFun());
	}
	
	/// <summary>
	/// 改变文本显示
	/// </summary>
	IEnumerator ChangeText()
	{
		while(true)
		{
			yield return new WaitForSeconds(5f);	
			txtLoadingHint.text="[00ff00]"+LoadingHint.GetRamdomText();
		}
	}
	
	public override void _RefreshPanel(){
		AspectUtility.AdaptiveUI();
		AspectUtility.AdaptiveTexture(loadingBG);
	}
    #region 新读条
    public void UpdateLoadingProgress(LoadingData progress)
    {
		if(progress.loadingValue>=1)
		{
			// A target of 1 or more raises the final creep to 0.2 per frame.
			speed=0.2f;
		}	
		else
		{
			speed=0.005f;
		}
		EndPro=progress.loadingValue;
		UpdateText(progress);
		
		_loadingData = progress;
		isComplete = false;
    }

	private float speed=0.005f;
	private float EndPro=0.2f;
	
	public void UpdateLoadingProgressWithTime(LoadingData data)
    {
    }
	
    /// <summary>
    /// 刷新进度条
    /// </summary>
    private void UpdateProgress()
    {
    }

    /// <summary>
    /// Deactivating the object also stops its coroutines, so _Init has to start PlayFun again.
    /// After a close, the bar is reset here for the next opening.
    /// </summary>
    private void OnDisable()
    {
		if(nIsClose)
		{
			EndPro=0.2f;
			sliderloading.value=0;
			nIsClose=false;
			nLastPro=0;
		}
		txtLoadingHint.text=string.Empty;
		CancelInvoke();
    }

    public void SetFullValue(LoadingData fullValue)
    {
		EndPro = fullValue.loadingValue;
		UpdateText(fullValue,true);
		
	    _loadingData = fullValue;
		isComplete = false;
    }

	/// <summary>
	/// A description is shown only when isShowDesc is set and desc is not null. Otherwise only the
	/// first call from SetFullValue picks a random hint and starts rotating it.
	/// </summary>
	private void UpdateText(LoadingData fullValue,bool isFirst=false)
	{
		if(fullValue.isShowDesc && fullValue.desc != null)
		{
			txtLoadingHint.text =fullValue.desc;
		}
		else
		{
			if(isFirst){
				txtLoadingHint.text="[00ff00]"+LoadingHint.GetRamdomText();
				// Coroutines cannot start on an inactive object, so the hint rotation is skipped
				// then. A rotation already running is stopped first, so only one changes the text.
				if(gameObject.activeInHierarchy)
				{
					if(hintCoroutine!=null)
						StopCoroutine(hintCoroutine);
					hintCoroutine=StartCoroutine(ChangeText());
				}
			}
		}
	
	}
	
    #endregion
}
