/*
 * Second-level recipe category button. A click sends CRAFT_CHOOSE_COMPOSE_MENU_SECOND with its
 * SubRecipe. UpdateMenu relabels the button when the sub-recipe changes and refreshes the hint
 * status on every call.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;
using PureMVC.Patterns;
using Config;
using PureMVC.Interfaces;

public class SecondMenu : MonoBehaviour 
{
    public UIButton btnSecondMenu;

    public UILabel txtMenuName;

    private SubRecipe _srecipe;
    public SubRecipe srecipe { get { return _srecipe; } }

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnSecondMenu).onClick = OnClickbtnSecondMenu;
    }

    private void OnClickbtnSecondMenu(GameObject go)
    {
        // The flags below are set by matching the displayed label against two fixed category
        // names. Each flag is set only while its red-point flag in CraftManager is true.
        if (_srecipe != null)
        {
            Facade.Instance.SendNotification("CRAFT_CHOOSE_COMPOSE_MENU_SECOND", _srecipe);
            //若打开的是强化石菜单，强化红点显示状态为关闭
            if (txtMenuName.text == "强化石" && CraftManager.instance.isStoneHasRedPoint)
            {
                CraftManager.instance.isHasClickStone = true;
            }
            if(txtMenuName.text == "贵重材料" && CraftManager.instance.isMetiHasRedPoint)
            {
                CraftManager.instance.isHasClickMeti = true;
            }
        }    
    }

    public void UpdateMenu(SubRecipe sr)
    {
        if (_srecipe != sr)
        {
            _srecipe = sr;
            if (_srecipe != null)
            {
                txtMenuName.text = _srecipe.subtypedes;
            }
        }
        if (_srecipe != null)
        {
            // CraftManager.CheckSRHint decides the hint for the whole category, and a null
            // sub-recipe leaves the previous hint status in place.
            if (CraftManager.instance.CheckSRHint(_srecipe))
            {
                btnSecondMenu.hint.status = ButtonHint.Status.NormalHit;
            }
            else
            {
                btnSecondMenu.hint.status = ButtonHint.Status.Normal;
            }
        }
    }
}
