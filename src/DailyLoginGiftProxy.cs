/*
 * Sends the login gift protocol requests: getServerGiftData uses message 13108 and takeItem
 * message 13109, both through ProtocolManager; the proxy keeps no state of its own.
 */
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using NetProtocol;



public class DailyLoginGiftProxy : Proxy {
	
	public static string NAME = typeof(DailyLoginGiftProxy).Name;
	public DailyLoginGiftProxy() : base(NAME){
	}
	
	public void getServerGiftData(NetProtocol.PlayerLoginRewardDataReq request)
	{
		ProtocolManager.instance.SendMessage(13108,request);
	}
	
	public void takeItem(NetProtocol.PlayerLoginRewardReq request)
	{
		ProtocolManager.instance.SendMessage(13109,request);
	}
	
	public override void OnRegister(){
		
	}
}
