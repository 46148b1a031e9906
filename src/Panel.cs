using UnityEngine;

/// <summary>
/// A screen opened by UIManager from its prefab: _FirstInit the first time it shows, _FunPanel with
/// the caller's parameter, _Init and then _RefreshPanel each time it shows (the skill screen draws
/// only there), _Dispose when it closes. A panel made outside
/// UIManager (the loading screen) runs its first-show hooks at its first frame, and shows again each
/// time it is enabled.
/// </summary>
public class Panel : MonoBehaviour
{
	private bool inited;
	private bool started;

	protected virtual void _FirstInit()
	{
	}

	protected virtual void _Init()
	{
	}

	protected virtual void _Dispose()
	{
	}

	public virtual void _RefreshPanel()
	{
	}

	public virtual void _FunPanel(string param)
	{
	}

	void OnEnable()
	{
		if (started)
			ShowPanel(string.Empty);
	}

	void Start()
	{
		if (!inited)
		{
			started = true;
			ShowPanel(string.Empty);
		}
	}

	internal void ShowPanel(string param)
	{
		if (!inited)
		{
			inited = true;
			_FirstInit();
		}
		if (!string.IsNullOrEmpty(param))
			_FunPanel(param);
		_Init();
		_RefreshPanel();
	}

	internal void HidePanel()
	{
		_Dispose();
	}
}
