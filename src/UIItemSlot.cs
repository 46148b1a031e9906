using UnityEngine;

/// <summary>
/// A slot that shows the goods a storage holds at its place: subclasses say which goods that is and
/// how a goods put there replaces it.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UILabel numberLabel;

	/// <summary>
	/// The goods at the slot's place, or null.
	/// </summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Puts item at the slot's place and gives back the goods that was there.
	/// </summary>
	protected abstract InvGameItem Replace(InvGameItem item);
}
