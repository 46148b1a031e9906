using ZALMERIOEngine.Managers;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合成界面材料槽位,参考UIEquipmentStorage
/// </summary>
public class UICraftStorage : MonoBehaviour
{
    public GameObject template;
    bool isBuilded = false;

    public UIPanel Container;

    /// <summary>
    /// Reference to the grid that will hold the items.
    /// </summary>

    public UIGrid slotgrid;

    /// <summary>
    /// Maximum number of materials this storage will hold.
    /// </summary>

    public int maxMaterialCount = 64;

    /// <summary>
    /// Amount of padding placed around each item.
    /// </summary>

    public int spacing = 5;

    /// <summary>
    /// Amount of pixels to left justify the grid by.
    /// </summary>

    public int padding = 10;



    /// <summary>
    /// List of material this storage component will show.
    /// </summary>

    List<InvGameItem> mMeterials = new List<InvGameItem>();
    List<GameObject> meterialSlot = new List<GameObject>();

    /// <summary>
    /// Material list accessor that just makes sure to add empty slots up to 'maxMaterialCount'.
    /// </summary>

    public List<InvGameItem> meterials
    {
        get
        {
            // Pads the list with nulls up to maxMaterialCount, so any index below that can be read
            // and written without growing the list.
            while (mMeterials.Count < maxMaterialCount)
                mMeterials.Add(null);
            return mMeterials;
        }
    }

    public InvGameItem GetItem(int slot)
    {
        // Reading meterials first runs the padding, so slots at or past maxMaterialCount return
        // null.
        return (slot >= meterials.Count) ? null : mMeterials[slot];
    }


    void Start()
    {
        BuildStorage();
    }

    void BuildStorage()
    {
        if (template != null)
        {
            // Creates every slot in Start and hides it, so later refreshes only toggle visibility.
            // Nothing refreshes until this is done, because isBuilded stays false.
            for (int i = 0; i < maxMaterialCount; i++)
            {
                GameObject go = NGUITools.AddChild(slotgrid.gameObject, template);
                meterialSlot.Add(go);
                UIMeterialSlot slot = go.GetComponent<UIMeterialSlot>();
                if (slot != null)
                {
                    slot.storage = this;
                    slot.slot = i;
                }
                go.SetActive(false);
            }
            isBuilded = true;
        }
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot<maxMaterialCount)
        {
            InvGameItem oldItem = meterials[slot];
            meterials[slot] = item;
            return oldItem;
        }
        // An index past the capacity stores nothing and hands the given item back, as if it were
        // rejected.
        return item;       
    }

    public void RefreshCraftStorage(int type)
    {  
           if (isBuilded)
           {
               ClearStorage();
               List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.GetItemlistByType(type);
               int slotCount = 8;
               // Rounds up to an even count, with at least 8 shown. For example, 9 items show 10
               // slots, 7 items show 8, and 0 items still show 8 empty slots.
               if (itemlist.Count + itemlist.Count % 2 > 8)
               {
                   slotCount = itemlist.Count + itemlist.Count % 2;
               }
               for (int i = 0;i < slotCount && i < meterialSlot.Count; i++)
               {
                   meterialSlot[i].SetActive(true);
               }
               slotgrid.Reposition();
             
               // Items beyond maxMaterialCount are dropped by Replace and never shown.
               for (int i = 0; i < itemlist.Count; i++)
               {
                   Replace(i, itemlist[i]);
               }
               // Slots listen only while enabled, so this is dispatched after they are activated
               // above.
               EventManager.instance.DispatchEvent(EventManager.instance, "CRAFT_SLOT_UPDATE");
           }
      
    }

    public void ClearStorage()
    {
        for (int i =0; i<maxMaterialCount ;i++ )
        {
            Replace(i,null);
            // Dispatched once per slot, so 64 events go out each time this runs. Hidden slots have
            // already unregistered and miss them.
            EventManager.instance.DispatchEvent(EventManager.instance, "CRAFT_SLOT_UPDATE");
        }

        foreach (GameObject go in meterialSlot)
        {
            go.SetActive(false);
        }
    }
}
