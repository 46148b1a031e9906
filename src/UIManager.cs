using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the screens by their prefab path. Each prefab is loaded once and kept. A panel
/// opened as a main screen closes the other main screens; the others open on top. A closing panel
/// with a CloseParam opens the panel it names again.
/// </summary>
public class UIManager : ManagerTemplate<UIManager>
{
	/// <summary>
	/// Views made in place by CreateUIView, each from its prefab.
	/// </summary>
	public enum ObjectType
	{
		OT_ITEM,
	}

	private static readonly Dictionary<ObjectType, string> viewPaths = new Dictionary<ObjectType, string>
	{
		{ ObjectType.OT_ITEM, "UI/Prefab/Common/CommonItemSlot" },
	};

	public VirtualJoyStick JoyStick;

	private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
	private Dictionary<string, CloseParam> closeParams = new Dictionary<string, CloseParam>();
	private List<string> mainPanels = new List<string>();
	private NewNormalTips tips;

	/// <summary>
	/// Shows the panel at path under the UI layer and returns its object, or null when the project
	/// has no such screen. funcId names the function the screen belongs to (callers check it is
	/// open); depth orders panels on a screen, which this client does not draw.
	/// </summary>
	public GameObject ShowUIPanel(string path, bool isMain, string param = "", int funcId = 0, CloseParam close = null, int depth = PanelDepth._100)
	{
		GameObject go;
		if (!panels.TryGetValue(path, out go) || go == null)
		{
			go = Pool.Get(path, Scene.Instance.uiLayer);
			if (go == null)
			{
				JZLog.LogError("UIManager: no panel " + path);
				return null;
			}
			panels[path] = go;
		}
		if (isMain)
		{
			foreach (string other in mainPanels.ToArray())
			{
				if (other != path)
					CloseUIPanel(other);
			}
			mainPanels.Remove(path);
			mainPanels.Add(path);
		}
		closeParams[path] = close;
		go.SetActive(true);
		go.GetComponent<Panel>().ShowPanel(param);
		return go;
	}

	public void CloseUIPanel(string path)
	{
		Panel panel = getPanel(path);
		if (panel == null)
			return;
		mainPanels.Remove(path);
		panel.gameObject.SetActive(false);
		panel.HidePanel();
		CloseParam close;
		if (closeParams.TryGetValue(path, out close) && close != null)
		{
			closeParams[path] = null;
			ShowUIPanel(close.name, true, close.funEx);
		}
	}

	public void CloseUIPanel(Panel panel)
	{
		foreach (KeyValuePair<string, GameObject> pair in panels)
		{
			if (pair.Value == panel.gameObject)
			{
				CloseUIPanel(pair.Key);
				return;
			}
		}
	}

	/// <summary>
	/// The panel at path while it shows, else null.
	/// </summary>
	public Panel getPanel(string path)
	{
		GameObject go;
		if (panels.TryGetValue(path, out go) && go != null && go.activeSelf)
			return go.GetComponent<Panel>();
		return null;
	}

	public bool isPanelShow(string path)
	{
		return getPanel(path) != null;
	}

	/// <summary>
	/// Refreshes every panel that shows, so their function buttons and hints follow what is open.
	/// </summary>
	public void UpdateAllFunctionHint()
	{
		foreach (string path in new List<string>(panels.Keys))
		{
			Panel panel = getPanel(path);
			if (panel != null)
				panel._RefreshPanel();
		}
	}

	/// <summary>
	/// A view of the type made under parent at its origin; name renames it unless empty.
	/// </summary>
	public UIViewBase CreateUIView(ObjectType type, GameObject parent, string name)
	{
		GameObject go = Pool.Get(viewPaths[type], parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		if (!string.IsNullOrEmpty(name))
			go.name = name;
		return go.GetComponent<UIViewBase>();
	}

	/// <summary>
	/// An item slot made under parent.
	/// </summary>
	public CommonItemSlot crateItemSlot(GameObject parent, ObjectType type)
	{
		return (CommonItemSlot)CreateUIView(type, parent, string.Empty);
	}

	/// <summary>
	/// The item tips over the screen, in place of the tips shown before.
	/// </summary>
	public NewNormalTips CreateTips()
	{
		if (tips != null)
			Object.Destroy(tips.gameObject);
		tips = Pool.Get(NewNormalTips.PATH, Scene.Instance.uiLayer).GetComponent<NewNormalTips>();
		return tips;
	}
}
