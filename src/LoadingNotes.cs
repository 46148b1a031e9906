/*
 * Names of the four notifications LoadingMediator listens for; each constant's value is its own
 * name.
 */
using UnityEngine;

/*
 * 说明
 * LoadingMediator 对应的 UI界面中使用的消息
 * */
public class LoadingNotes 
{
	public const string LOADING_START_LOAD = "LOADING_START_LOAD";
	public const string LOADING_UPDATE_LOAD_STATIC = "LOADING_UPDATE_LOAD_STATIC";
	public const string LOADING_END_LOAD = "LOADING_END_LOAD";
	public const string LOADING_CLOSE_LOAD = "LOADING_CLOSE_LOAD";
}
