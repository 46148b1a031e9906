/*
 * Lets the player rename their character. Show runs on every enable: it clears the input, loads
 * the first rename config row if needed, fills in both costs, and shows either the gold cost or
 * the item cost. The confirm button sends a rename request or, if the player cannot pay, closes
 * the panel and opens the charge panel. The random-name button asks the server for a name and puts
 * it in the input. Each request registers its reply handler, and each handler removes itself when
 * it runs.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;
using Config;

public class ChangeNamePanel:Panel
{
    const int MSGID_CHANGE_NAME = 13329;
    const int MSGID_RANDOM_NAME = 10002;

    public UIInput mNameInput;
    public GameObject mGoldGO;
    public GameObject mItemGO;
    public UILabel mGoldCost;
    public UILabel mItemCost;
    /// <summary>
    /// Holds only row 0 of the rename table and stays null when that table is empty.
    /// </summary>
    CfgRename mRenameData = null;        // 改名配置数据;
    public void OnCloseBtnClick()
    {
        UIManager.instance.CloseUIPanel(this);
    }

    protected override void _FirstInit()
    {
        RenameDataTbl rt = DataManager.instance.GetData<RenameDataTbl>("Config.RenameDataTbl");
        if (rt.data.Count > 0)
        {
            mRenameData = rt.data[0];
        }
    }

    public void OnEnable()
    {
        Show();
    }

    public void OnEnsureBtnClick()
    {
		// A player who owns at least one rename item sends the request whatever their gold. With
		// no item, gold and bound gold are added together: 30 + 20 = 50 meets a cost of 50, but a
		// cost of 60 leads to the charge panel.
		int itemCount = ItemManager.instance.SpecifyItemCount(mRenameData.goods.type);
		int goldNeed = mRenameData.gold;
		int gold = PlayerManager.instance.GetProperty<int> ("gold");
		int bindGold = PlayerManager.instance.GetProperty<int> ("bind_gold");
		int total = gold + bindGold;
		if (itemCount>0) {
			NetProtocol.PlayerChangeNameReq req = new NetProtocol.PlayerChangeNameReq();
			req.new_name = mNameInput.value;
			// The listener is registered before the send so the reply cannot arrive unhandled;
			// ChangeNameResp removes it.
			ProtocolManager.instance.AddProtocolListent(MSGID_CHANGE_NAME, ChangeNameResp);
			ProtocolManager.instance.SendMessage(MSGID_CHANGE_NAME, req);
		} else if(total>=goldNeed){ 
			NetProtocol.PlayerChangeNameReq req = new NetProtocol.PlayerChangeNameReq();
			req.new_name = mNameInput.value;
			ProtocolManager.instance.AddProtocolListent(MSGID_CHANGE_NAME, ChangeNameResp);
			ProtocolManager.instance.SendMessage(MSGID_CHANGE_NAME, req);
		} else {
			UIManager.instance.CloseUIPanel(this);
			JumpChargePanel.Show(null);
		}
		

    }

    void ChangeNameResp(params object[] args)
    {
        // The handler reads the typed reply from args[1].
        NetProtocol.PlayerChangeNameResp resp = args[1] as NetProtocol.PlayerChangeNameResp;
        // Result 0 means success, 1 means the name is taken, and any other value is treated as an
        // illegal name.
        if (resp.result == 0)
        { 
            TipsManager.ShowTip("改名成功！");
            UIManager.instance.CloseUIPanel(this);
            // The locally stored name comes from the reply, not the input, and the notification
            // lets other views refresh.
            PlayerManager.instance.ChangeMeName(resp.name);
            PureMVC.Patterns.Facade.Instance.SendNotification("ROLE_UDPATE_PLAYER_INFO");
        } else if (resp.result == 1)
        {
            TipsManager.ShowTip("名字已存在！");
        } else
        {
            TipsManager.ShowTip("非法的名字！");
        }
        ProtocolManager.instance.RemoveProtocolListent(MSGID_CHANGE_NAME, ChangeNameResp);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        mNameInput.value = string.Empty;
        // With none of this item the gold row is shown, otherwise the item row.
        int count = ItemManager.instance.SpecifyItemCount(291001L);
        // OnEnable runs Show before _FirstInit on the first opening, so the data may not be loaded
        // yet. The costs are filled on every show, whichever of the two is shown.
        if (mRenameData == null)
        {
            RenameDataTbl rt = DataManager.instance.GetData<RenameDataTbl>("Config.RenameDataTbl");
            if (rt.data.Count > 0)
                mRenameData = rt.data[0];
        }
        if (mRenameData != null)
        {
            mGoldCost.text = string.Empty + mRenameData.gold;
            mItemCost.text = "*" + mRenameData.goods.num;
        }
        if (count == 0)
        {
            mGoldGO.SetActive(true);
            mItemGO.SetActive(false);
        } else
        {
            mGoldGO.SetActive(false);
            mItemGO.SetActive(true);
        }
    }

    /// <summary>
    /// 随机名字按钮点击回调
    /// </summary>
    public void RandomName()
    {
        NetProtocol.RandomNameReq req = new NetProtocol.RandomNameReq();
        req.sex = PlayerManager.me.sex;
        ProtocolManager.instance.SendMessage(MSGID_RANDOM_NAME, req);
        ProtocolManager.instance.AddProtocolListent(MSGID_RANDOM_NAME, OnGetRandomNameComp);
    }

    /// <summary>
    /// 随机名字返回
    /// </summary>
    /// <param name="args"></param>
    void OnGetRandomNameComp(params object[] args)
    {
        // Whatever name the server returns replaces what the player typed.
        NetProtocol.RandomNameResp res = args[1] as NetProtocol.RandomNameResp;
        mNameInput.value = res.name;
        // Removed after every reply, so repeated clicks do not pile up listeners.
        ProtocolManager.instance.RemoveProtocolListent(MSGID_RANDOM_NAME, OnGetRandomNameComp);
    }
}
