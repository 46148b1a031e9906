/*
 * Builds and drives a nested recipe menu from one prefab template. The root builds LV1 entries
 * from Recipe lists, each LV1 entry builds LV2 entries from its sub-recipes, and each LV2 entry
 * builds LV3 leaves from compose configs. Every child stores its parentMenu and is added to its
 * parent's menulist, and the click, layout and hint code walks these links up and down. Clicking
 * an LV1 or LV2 entry collapses its open siblings, while clicking an LV3 leaf sends its recipe as
 * CRAFT_CHOOSE_RECIPE. Leaf hints are computed after a short delay and switch on the hints of
 * their ancestors.
 */
using ZALMERIOEngine.Managers;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using PureMVC.Interfaces;

public class MultiLvMenu : MonoBehaviour
{
    /// <summary>
    /// None stays in place until a Build method assigns a level, and no Build method assigns LV0,
    /// which only UpdateAllLV3Menu checks.
    /// </summary>
    public enum MenuLV
    {
        None,
        LV0,
        LV1,
        LV2,
        LV3,
    }

    public UILabel txtMenuName;

    public UILabel txtMenuHint;

    /// <summary>
    /// ClearMenu recycles these children and then swaps in a new list, so any reference held to the
    /// old list goes stale.
    /// </summary>
    private List<MultiLvMenu> menulist = new List<MultiLvMenu>();

    public List<MultiLvMenu> Menulist
    {
        get { return menulist; }
    }

    public UIButton btnMenu;

    public GameObject MenuTemplate;

    public UITable menuTable;

    public MultiLvMenu parentMenu;

    public UIPlayTween playtween;

    private InvGameItem mMenuItem;

    public MultiLvMenu.MenuLV menulv = MultiLvMenu.MenuLV.None;

    public Composecfg mMenuRecipe;

    private void Start()
    {
        if (btnMenu != null)
            Pool.GetComponent<UIEventListener>(btnMenu).onClick = OnClickbtnMenu;
    }

    /// <summary>
    /// Entries at None or LV0 ignore clicks.
    /// </summary>
    private void OnClickbtnMenu(GameObject go)
    {
        switch (menulv)
        {
            case MenuLV.LV1:
            case MenuLV.LV2:
                CollapseMenu();
                break;
            case MenuLV.LV3:
                ChooseRecipe();
                break;
        }
    }

    /// <summary>
    /// 折叠菜单，收起对应的二级菜单
    /// </summary>
    private void CollapseMenu()
    {
        // Reverses the tween of every sibling whose tween target is active, skipping this entry,
        // so that at most this branch stays expanded. It requires parentMenu to be set.
        foreach (MultiLvMenu m in parentMenu.Menulist)
        {
            if (m != this && m.playtween.tweenTarget.activeInHierarchy == true)
            {
                m.playtween.Play(false);
            }
        }
    }

    private void ChooseRecipe()
    {
        if (mMenuRecipe != null)
        {
            Facade.Instance.SendNotification("CRAFT_CHOOSE_RECIPE", mMenuRecipe);
        }
    }

    public void OnTweenFinish()
    {
        StartCoroutine(UpdateTable());
    }

    /// <summary>
    /// Runs after a tween changes an entry's size. The grandparent's table is repositioned at the
    /// end of the frame, and the parent's table 0.1 seconds later.
    /// </summary>
    IEnumerator UpdateTable()
    {
        yield return new WaitForEndOfFrame();
        if (parentMenu.parentMenu != null)
        {
            parentMenu.parentMenu.menuTable.Reposition();
        }
        yield return new WaitForSeconds(0.1f);
        if (parentMenu != null)
        {
            parentMenu.menuTable.Reposition();
        }
    }

    private void ClearMenu()
    {
        foreach (MultiLvMenu m in menulist)
        {
            Pool.Recycle(m.gameObject, false);
        }
        menulist = new List<MultiLvMenu>();
    }

    public void BuildLV1(List<Recipe> recipelist)
    {
        // Only BuildLV1 clears old children, while BuildLV2 and BuildLV3 only append, so those two
        // expect freshly created entries.
        ClearMenu();
        foreach (Recipe r in recipelist)
        {
            GameObject menugo = NGUITools.AddChild(menuTable.gameObject, MenuTemplate);
            MultiLvMenu menu = menugo.GetComponent<MultiLvMenu>();
            menu.parentMenu = this;
            menulist.Add(menu);
            // This call recurses, so one BuildLV1 call creates the whole three-level tree.
            menu.BuildLV2(r.subrecipelist);
            menu.txtMenuName.text = r.typedes;
            menu.menulv = MenuLV.LV1;
            // The hint starts off and is switched on later by a leaf's SetHint if any recipe below
            // it is usable.
            menu.btnMenu.buttonHint.SetActive(false);
        }
    }

    public void BuildLV2(List<SubRecipe> subrecipelist)
    {
        foreach (SubRecipe s in subrecipelist)
        {
            GameObject menugo = NGUITools.AddChild(menuTable.gameObject, MenuTemplate);
            MultiLvMenu menu = menugo.GetComponent<MultiLvMenu>();
            menu.parentMenu = this;
            menulist.Add(menu);
            menu.BuildLV3(s.composecfglist);
            menu.txtMenuName.text = s.subtypedes;
            menu.menulv = MenuLV.LV2;
            menu.btnMenu.buttonHint.SetActive(false);
        }
    }

    public void BuildLV3(List<Composecfg> composecfglist)
    {
        foreach (Composecfg c in composecfglist)
        {
            GameObject menugo = NGUITools.AddChild(menuTable.gameObject, MenuTemplate);
            MultiLvMenu menu = menugo.GetComponent<MultiLvMenu>();
            menu.parentMenu = this;
            menulist.Add(menu);
            // This temporary item is built only to read the display name for the preview goods.
            InvGameItem item = new InvGameItem(c.preview, 0, 0);
            menu.txtMenuName.text = item.itemcfg.goodsName;
            menu.menulv = MenuLV.LV3;
            menu.mMenuRecipe = c;
            menu.SetMenuHint();
        }
    }

    //要稍微延后，否则无法获取已经有的道具数量
    public void SetMenuHint()
    {
        // Invoke looks up SetHint by its name string, so renaming that method stops this call from
        // running.
        Invoke("SetHint", 0.1f);
    }

    public void SetHint()
    {
        if (mMenuRecipe != null)
        {
            InvGameItem item = new InvGameItem(mMenuRecipe.preview, 0, 0);
            // For a usable recipe the leaf's own hint stays off. The leaf shows its maximum
            // compose count after a color tag, so a count of 3 shows (3) after the goods name, and
            // it lights the hints of its LV2 parent and LV1 grandparent.
            if (CraftManager.instance.CanRecipeUse(mMenuRecipe))
            {
                btnMenu.buttonHint.SetActive(false);
                //合成上限数量显示在name后面
                int maxcomposeNum = CraftManager.instance.CalMaxComposeNum(mMenuRecipe);
                if (txtMenuHint != null)
                {
                    txtMenuHint.text = maxcomposeNum.ToString();
                }
                txtMenuName.text = item.itemcfg.goodsName + "[00ff00]" + "(" + maxcomposeNum.ToString() + ")";
                parentMenu.btnMenu.buttonHint.SetActive(true);
                // This assumes the leaf sits exactly two levels below another menu, as BuildLV1
                // lays it out.
                parentMenu.parentMenu.btnMenu.buttonHint.SetActive(true);
            }
            else
            {
                btnMenu.buttonHint.SetActive(false);
                // An unusable recipe shows the item's name field rather than goodsName, behind a
                // color tag, and does not touch its ancestors' hints.
                txtMenuName.text = "[808080]" + item.itemcfg.name;
            }
        }
    }

    //上溯将所有LV3菜单红点设置一次
    public void UpdateAllLV3Menu()
    {
        // Only the root runs this refresh. All LV1 and LV2 hints are cleared first, because
        // SetHint only ever switches ancestor hints on. Each leaf is then recomputed, and a parent
        // is lit again if any child's hint is active.
        if (menulv == MenuLV.LV0)
        {
            foreach (MultiLvMenu lv1menu in Menulist)
            {
                lv1menu.btnMenu.buttonHint.SetActive(false);
                foreach (MultiLvMenu lv2menu in lv1menu.Menulist)
                {
                    lv2menu.btnMenu.buttonHint.SetActive(false);
                    foreach (MultiLvMenu lv3menu in lv2menu.Menulist)
                    {
                        if (lv3menu.menulv == MenuLV.LV3)
                        {
                            lv3menu.SetHint();
                        }
                        if (lv3menu.btnMenu.buttonHint.activeSelf)
                        {
                            lv2menu.btnMenu.buttonHint.SetActive(true);
                        }
                    }
                    if (lv2menu.btnMenu.buttonHint.activeSelf)
                    {
                        lv1menu.btnMenu.buttonHint.SetActive(true);
                    }
                }
            }
        }
    }
}
