using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using NetProtocol;


public class PKModeProxy : Proxy
{
	public static string NAME = "PKModeProxy";
	
	public PKModeProxy() 
		: base(PKModeProxy.NAME)
	{
		
	}

	public override void OnRegister()
	{
		
	}

    
	/// <summary>
	/// Sends the body as protocol message 13012 as given.
	/// </summary>
	public void ChangePKMode(System.Object body)
	{
        ProtocolManager.instance.SendMessage(13012, body);
	}
}
