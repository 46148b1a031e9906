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
	/// Sends the body as protocol message 13012 as given; req is not used.
	/// </summary>
	public void ChangePKMode(System.Object body)
	{
		var req = body as PlayerChangeModeReq;
        ProtocolManager.instance.SendMessage(13012, body);
	}
}
