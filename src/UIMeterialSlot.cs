/*
 * Shows one material slot of the craft storage. The displayed item is read from UICraftStorage by
 * slot index, and replacing it writes back into that storage. While enabled, each slot listens for
 * CRAFT_SLOT_UPDATE and redraws only when the observed item has changed. Selecting a filled slot
 * announces the item through CRAFT_CHOOSE_METERIAL and then empties the slot.
 */
using ZALMERIOEngine.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合成界面材料槽位
/// </summary>
public class UIMeterialSlot : UIItemSlot
{
    public UICraftStorage storage;
    public int slot = 0;
    #region Overrideable functions
    /// <summary>
    /// This is the last item drawn, compared by reference with the storage item so that unchanged
    /// slots are not redrawn.
    /// </summary>
    InvGameItem mSlotItem;

    /// <summary>
    /// Item observed at the specified slot.
    /// </summary>

    protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }
    

    /// <summary>
    /// Convenience function that returns the material to be replaced by the newly dropped item.
    /// </summary>

    protected override InvGameItem Replace(InvGameItem item) { return storage != null ? storage.Replace(slot, item) : item; }

    void Start()
    {
        //只是为了更新名称，不加会显示未命名
        icon.Update();
        icon.spriteName = string.Empty;
    }


    /// <summary>
    /// Listening depends on the enabled state, so a slot deactivated by the storage misses events
    /// until it is active again.
    /// </summary>
    void OnEnable()
    {
        //注册
        EventManager.instance.AddEventListener(EventManager.instance, "CRAFT_SLOT_UPDATE", refreshSlot, false, false);
    }

    void OnDisable()
    {
        //注销
        EventManager.instance.RemoveEventListener(EventManager.instance, "CRAFT_SLOT_UPDATE", refreshSlot);
    }

    void refreshSlot(params object[] args)
    {
        UpdateSlotContent();
    }

    void UpdateSlotContent()
    {
        InvGameItem item = observedItem;
        if (this.mSlotItem != item)
        {
            this.mSlotItem = item;
            if (this.mSlotItem != null)
            {
                if (icon != null)
                {
                    // The sprite is set a frame late by a coroutine, after the icon has been
                    // forced to update.
                    StartCoroutine(ChangeIcon(this.mSlotItem.itemcfg.icon));
                }
                if (numberLabel != null)
                {
                    // A total of 0 or 1 shows no number, while a total of 5 shows 5.
                    if (this.mSlotItem.miteminfo.total > 1)
                    {
                        numberLabel.text = this.mSlotItem.miteminfo.total.ToString();
                    }
                    else
                    {
                        numberLabel.text = string.Empty;
                    }
                    
                }
            }
            else
            {
                if (icon != null)
                {
                    icon.Update();
                    icon.spriteName = string.Empty;
                }
                if (numberLabel != null)
                {
                    numberLabel.text = string.Empty;
                }
            }
        }
    }

    IEnumerator ChangeIcon(string name)
    {
        icon.Update();
        yield return new WaitForEndOfFrame();
        ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, name);
    }
   
    public void SelectMeterial()
    {
        InvGameItem item = observedItem;
        if (item != null)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "CRAFT_CHOOSE_METERIAL", item);
            // The slot is emptied in storage and redrawn at once without dispatching
            // CRAFT_SLOT_UPDATE, so other slots are not told.
            Replace(null);
            UpdateSlotContent();
        }
    }
}
#endregion
