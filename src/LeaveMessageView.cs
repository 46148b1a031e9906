/*
 * A feedback form panel. The confirm click checks the optional QQ and phone fields and the
 * required content, then Confirm sends every field as a URL query to the configured LeaveMessage
 * address. Once that request finishes, a thank-you tip appears, title and content are cleared and
 * the panel is closed through UIManager.
 */
using UnityEngine;
using System.Collections;

public class LeaveMessageView : Panel {
	
	public UIInput nTitle;
	public UIInput nContent;
	public UIButton nConfirm;
	
	public UIInput nQQ; 
	public UIInput nPhone;
	
	
	void Awake()
	{
		
		Pool.GetComponent<UIEventListener>(nConfirm).onClick = OnClickbtnConfirm;
	}
	
	
	
	/// <summary>
	/// Only title and content are cleared; the QQ and phone inputs keep their values.
	/// </summary>
	void CloseEnd()
	{
		nTitle.value = string.Empty;
		nContent.value = string.Empty;
	}
	
	void OnClickbtnConfirm(GameObject go)
	{
		
		// QQ and phone are optional and are checked only when not empty. A QQ value must have at
		// least five characters and must not start with 0, so 0123 fails.
		if(nQQ.value!=string.Empty)
		{
			if(nQQ.value.Length<5 || nQQ.value[0]=='0')
			{
				TipsManager.ShowTip("QQ号码格式不正确");
				return ;
			}
		}
		
		if(nPhone.value!=string.Empty)
		{
			// A phone value must be exactly 11 characters long and must start with 1.
			if(nPhone.value.Length!=11 || nPhone.value[0]!='1')
			{
				TipsManager.ShowTip("手机号码格式不正确");
				return ;
			}
		}
		
		if(nContent.value == string.Empty)
		{
			TipsManager.ShowTip("请输入留言反馈内容");
			return;
		}
		
		
		StartCoroutine(Confirm());
		
	}
	
	IEnumerator Confirm()
	{
		string url = ManagerTemplate<ConfigManager>.instance.GetValue("LeaveMessage", "Url");
		
		string urlParma = string.Empty;
		urlParma += "?time=" 		+ ManagerTemplate<TimeManager>.instance.CurServerTime().ToString();	
		urlParma += "&title=" 		+ WWW.EscapeURL(nTitle.value,System.Text.Encoding.UTF8);
		urlParma += "&content=" 	+ WWW.EscapeURL(nContent.value,System.Text.Encoding.UTF8);
		urlParma += "&nick_name="    + WWW.EscapeURL(PlayerManager.me.nick_name,System.Text.Encoding.UTF8);
 		urlParma += "&player_id=" 	+ PlayerManager.me.id;
		urlParma += "&sid=" 		+ ManagerTemplate<PlayerManager>.instance.playerServerInfo.server_id;
		urlParma += "&platform="	+ WWW.EscapeURL(ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform"),System.Text.Encoding.UTF8);
		urlParma += "&acc_name="	+ WWW.EscapeURL(SettingManager.instance.accountData.LocalAccount,System.Text.Encoding.UTF8);
		urlParma += "&qq=" + nQQ.value;
		urlParma += "&phone=" + nPhone.value;
		
		url += urlParma;
		
		WWW wwwC = new WWW( url);
		// The response is not read; the tip, clearing and close follow once the request completes.
		yield return wwwC;
		
		TipsManager.ShowTip("感谢您的反馈，我们会及时查看，祝您游戏愉快！");
		CloseEnd();
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/LeaveMessage/LeaveMessagePanel");
		
	}
	
	
	
}
