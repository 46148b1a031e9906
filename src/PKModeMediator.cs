/*
 * Registers a mediator under PKModeMediator.NAME that lists no notification interests, so
 * HandleNotification is never reached and its hooks do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PKModeMediator : Mediator
{
	public static string NAME = "PKModeMediator";
	PKModeScene _scene;
	PKModeView _UI;
	
	public PKModeMediator(System.Object data)
		: base(PKModeMediator.NAME)
	{
			
	}

	/// <summary>
	/// An empty list means PureMVC routes no notifications to this mediator.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		List<string> l_notifications = new List<string>();
       
		return l_notifications;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			default:
				break;
		}
	}

	void OnRefleshIcon()
	{
	}

	public override void OnRegister()
	{
		
	}

	public override void OnRemove()
	{
		
	}

	void _OnSceneEnter(params object[] args)
	{
	}
}
