/*
 * Shows one craftable recipe as a button with an item slot and sends CRAFT_CHOOSE_RECIPE with that
 * recipe when clicked. UpdateMenu rebuilds the label and the slot only when a different recipe is
 * passed, but recomputes the hint status and the equipment comparison on every call.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;
using PureMVC.Patterns;
using Config;
using PureMVC.Interfaces;

public class RecipeMenu : MonoBehaviour 
{
    public UIButton btnRecipeMenu;

    public UILabel txtMenuName;

    public ClonePrefab CSlotPrefab;
    private CommonItemSlot CSlot;

    private Composecfg _recipe;
    public Composecfg recipe { get { return _recipe; } }

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnRecipeMenu).onClick = OnClickbtnRecipeMenu;
        // CSlot is assigned here in Start, so UpdateMenu must run after Start to reach the slot.
        CSlot = (CommonItemSlot)CSlotPrefab.instance;
    }

    private void OnClickbtnRecipeMenu(GameObject go)
    {
        if (_recipe != null)
        {
            Facade.Instance.SendNotification("CRAFT_CHOOSE_RECIPE", _recipe);
        }
    }

    public void UpdateMenu(Composecfg r)
    {
         if(_recipe != r)
         {
             _recipe = r;
             if (_recipe != null)
             {
                 CommonItem c = new CommonItem(_recipe.preview,-1);
                 c.isShowItemName = false;
                 c.isNeedTips = false;
                 txtMenuName.text = c.item.itemcfg.goodsName;
                 CSlot.UpdateCommonItemSlot(c);
             }
        }
        if (_recipe != null)
        {
            if (CraftManager.instance.CanRecipeUse(_recipe))
            {
                // Only the first goods id in the first compose-goods entry decides the red-dot
                // hint, and only for a usable recipe.
                if (ItemManager.instance.isNeedComposeHint(_recipe.composeGoods[0].goodsList[0].id))
                {
                    //红点
                    btnRecipeMenu.hint.status = ButtonHint.Status.NormalHit;
                }
                else
                {
                    btnRecipeMenu.hint.status = ButtonHint.Status.Normal;
                }
            }
            else
            {
                btnRecipeMenu.hint.status = ButtonHint.Status.Normal;
            }

            //对比身上装备战力
            CSlot.UpdateEquipCompare();
        }
    }
}
