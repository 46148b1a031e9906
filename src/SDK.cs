using System.Collections.Generic;
using System.Text.Json;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The game's side of a platform SDK, on the GameObject "SDK": calls go to the platform's Java class,
/// and the platform's answers come back through OnSDKMessage as "&lt;code&gt;|&lt;data&gt;". Each Sdk* class
/// names its Java class and reads its own messages; a sign-in ends in LoginComplete.
/// </summary>
public abstract class SDK : MonoBehaviour
{
	private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

	protected abstract string GetSDKClass();

	/// <summary>
	/// A message of the platform: its code and its data, as the platform sent them.
	/// </summary>
	protected virtual void OnMessage(int code, string data)
	{
		JZLog.Log("SDK message " + code + ": " + data);
	}

	/// <summary>
	/// Where the Android side's messages arrive (UnitySendMessage("SDK", "OnSDKMessage", text)): the text
	/// is the code, '|', then the data, which may hold '|' itself.
	/// </summary>
	public void OnSDKMessage(string msg)
	{
		int bar = msg.IndexOf('|');
		OnMessage(int.Parse(msg.Substring(0, bar)), msg.Substring(bar + 1));
	}

	/// <summary>
	/// The public fields of T from the platform's JSON.
	/// </summary>
	protected T ParseData<T>(string json)
	{
		return JsonSerializer.Deserialize<T>(json, JsonOptions);
	}

	/// <summary>
	/// The platform signed the player in: SDKManager keeps the login, and the account login to the game
	/// server follows.
	/// </summary>
	protected void LoginComplete(SDKManager.SDKLoginInfo loginInfo)
	{
		SDKManager.instance.loginInfo = loginInfo;
		StateMachine.Instance.Init<AccountState>();
	}

	protected Dictionary<string, object> NewParam()
	{
		return new Dictionary<string, object>();
	}

	/// <summary>
	/// Calls api of the platform's Java class with param as JSON (a string is sent as it is).
	/// </summary>
	protected void SendToSDK(string api, object param)
	{
		CallAPI(api, param is string ? (string)param : JsonWriter.Serialize(param));
	}

	protected void CallAPI(string api, params object[] args)
	{
		using (AndroidJavaClass sdkPlugin = new AndroidJavaClass(GetSDKClass()))
		{
			sdkPlugin.CallStatic(api, args);
		}
	}

	/// <summary>
	/// Sets up the platform with the parameters of SDKInit: this object and the method its messages
	/// come back to.
	/// </summary>
	public void Init()
	{
		SendToSDK("Init", SDKInit(NewParam()));
	}

	/// <summary>
	/// Asks the platform to sign the player in; the answer comes back as a message.
	/// </summary>
	public void Login()
	{
		CallAPI("Login");
	}

	protected virtual Dictionary<string, object> SDKInit(Dictionary<string, object> jsonParams)
	{
		jsonParams.Add("GameObject", name);
		jsonParams.Add("Method", "OnSDKMessage");
		return jsonParams;
	}

	/// <summary>
	/// The last word on a pay request before it goes to the platform.
	/// </summary>
	protected virtual Dictionary<string, object> OnBeforePay(Dictionary<string, object> jsonParams)
	{
		return jsonParams;
	}

	/// <summary>
	/// The pay parameters of the server's recharge order.
	/// </summary>
	public virtual PayParam FillPayParam(NetProtocol.ResponseRechargeOrderResp resp)
	{
		return ParseData<PayParam>(resp.pay_param);
	}

	/// <summary>
	/// Hands the pay request to the platform. The platform alone takes the payment; nothing here marks
	/// an order paid.
	/// </summary>
	public virtual void OpenPay(PayParam payParam, OrderResult resp)
	{
		Dictionary<string, object> jsonParams = NewParam();
		jsonParams.Add("RechargeType", payParam.gt);
		jsonParams.Add("RechargeName", payParam.gtn);
		jsonParams.Add("Amount", payParam.m);
		jsonParams.Add("OrderID", resp.data);
		jsonParams.Add("ServerID", payParam.s);
		jsonParams.Add("Platform", payParam.p);
		jsonParams.Add("PlayerID", payParam.r);
		jsonParams.Add("PlayerName", payParam.rn);
		jsonParams.Add("AccountName", payParam.un);
		jsonParams.Add("Game", payParam.g);
		jsonParams.Add("AmountType", payParam.at);
		SendToSDK("OpenPay", OnBeforePay(jsonParams));
	}

	/// <summary>
	/// Leaves the game; platforms with their own exit dialog override it.
	/// </summary>
	public virtual void Exit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Reports the player's role to the platform; only the platforms that ask for it override it.
	/// </summary>
	public virtual void SubmitRoleData(SDKManager.RoleData roleData)
	{
	}
}

/// <summary>
/// What is bought: the server's pay parameters.
/// </summary>
public class PayParam
{
	public int gt;       // goods id / recharge type
	public string gtn;   // its name
	public int m;        // amount, in fen
	public string s;     // server id
	public string p;     // platform
	public string r;     // role id
	public string rn;    // role name
	public string un;    // account name
	public string g;     // game
	public int at;       // amount type: 1 rmb, 2 vip
}

/// <summary>
/// The order made for a purchase: data is its order id.
/// </summary>
public class OrderResult
{
	public string data;
}
