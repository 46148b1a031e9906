/*
 * Mediates the daily login gift panel: it requests the gift data from the server when created,
 * opens the panel when the player manager reports function id 57 as opened, and closes it on the
 * CLOSE_PANEL notification. The request goes out through DailyLoginGiftCommand, so that command
 * must be registered before this mediator is built.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyLoginGiftMediator : Mediator
{
	public static string NAME = typeof(DailyLoginGiftMediator).Name;
	private DailyLoginGiftScene _scene;
	private DailyLoginGiftView _UI
	{
		// Looked up by prefab path on every access, so it is null whenever the panel is not open.
		get{ return (DailyLoginGiftView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyLoginGift/DailyLoginGiftPanel"); }
	}
	private NetProtocol.PlayerLoginRewardDataResp response;
	public DailyLoginGiftMediator( object data): base(NAME)
	{
		SendNotification(DailyLoginGiftCommand.NAME, null,DailyLoginGiftNotes.DAILYLOGIN_GET_SERVER_GIFT_DATA);
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add(DailyLoginGiftNotes.CLOSE_PANEL);
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{

		switch (notification.Name)
		{
		case DailyLoginGiftNotes.CLOSE_PANEL:
		onClosePanel();
		break;
		}
	}
	private void onShowPanel()
	{
		// Toggles: an open panel is closed, otherwise it is shown.
		if(_UI != null)
		{
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyLoginGift/DailyLoginGiftPanel");
		}else
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyLoginGift/DailyLoginGiftPanel", true, string.Empty, 0, null, 100);
		}
	}
	
	private void onClosePanel()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyLoginGift/DailyLoginGiftPanel");
	}
	
	public override void OnRegister()
	{
		ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_PANLE_FUN_OPEN", onTownPanelFunOpen, false, false);
	}
	
	public override void OnRemove()
	{
		// Removes the listener added in OnRegister so the event no longer reaches a removed
		// mediator.
		ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_PANLE_FUN_OPEN", onTownPanelFunOpen);
	}
	
	private void onTownPanelFunOpen(params object[] args)
	{
		
		
		NetProtocol.PanelId funcOpen = args[0] as NetProtocol.PanelId;
		if (funcOpen.id == 57)
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyLoginGift/DailyLoginGiftPanel", true, string.Empty, 0, null, 100);
		}
		
	}
}
