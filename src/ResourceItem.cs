/*
 * Shows one reward amount with its icon. The amount is the count multiplied by rate, so a count of
 * 5 at rate 2 shows "10". Currencies use the goods config's panelResId as the sprite, while goods
 * use its icon.
 */
using NetProtocol;
using UnityEngine;
using Config;

/// <summary>
/// 资源的小控件
/// </summary>
public class ResourceItem : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtCount;

    public void SetCurrencyData(CurTypeNum cfg,int rate)
    {
        txtCount.text = (cfg.num * rate).ToString();
        spIcon.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.type).panelResId;
    }

    public void SetGoodsData(TypeNumIsBind cfg, int rate)
    {
        txtCount.text = (cfg.num * rate).ToString();
        spIcon.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.type).icon;
    }

}
