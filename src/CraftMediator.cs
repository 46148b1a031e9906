using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Hands the craft screen's notifications to its strengthen page and compose menus while it shows.
/// </summary>
public class CraftMediator : Mediator
{
	public static new string NAME = "CraftMediator";

	/// <summary>
	/// Goods type 1 of the goods table: equipment.
	/// </summary>
	private const int TYPE_EQUIP = 1;

	/// <summary>
	/// data is not used.
	/// </summary>
	public CraftMediator(object data) : base(NAME)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("CRAFT_CHOOSE_STRENGTHEN_EQUIP");
		list.Add("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
		list.Add("CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP");
		list.Add("CRAFT_CHOOSE_COMPOSE_MENU_FIRST");
		list.Add("CRAFT_CHOOSE_COMPOSE_MENU_SECOND");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		CraftPanel2 panel = (CraftPanel2)ManagerTemplate<UIManager>.instance.getPanel(CraftPanel2.PATH);
		if (panel == null)
			return;
		switch (notification.Name)
		{
			case "CRAFT_CHOOSE_STRENGTHEN_EQUIP":
				panel.strengthenPage.UpdatePreview(notification.Body as InvGameItem);
				break;
			case "CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP":
				FillStrengthenStorage(panel.strengthenPage, ManagerTemplate<ItemManager>.instance.EquipList);
				break;
			case "CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP":
				FillStrengthenStorage(panel.strengthenPage, ManagerTemplate<ItemManager>.instance.GetItemlistByType(TYPE_EQUIP));
				break;
			case "CRAFT_CHOOSE_COMPOSE_MENU_FIRST":
				panel.composeMenu.ShowSecondMenu(notification.Body as Recipe);
				break;
			case "CRAFT_CHOOSE_COMPOSE_MENU_SECOND":
				panel.composeMenu.ShowComposeRecipe(notification.Body as SubRecipe);
				break;
		}
	}

	/// <summary>
	/// The storage shows the equipment, then marks the chosen one and those that can be strengthened.
	/// </summary>
	private void FillStrengthenStorage(CraftPageStrengthen page, List<InvGameItem> equips)
	{
		page.invStorage.Fill(equips);
		page.UpdateChooseSlot();
	}
}
