using System.Collections.Generic;

/// <summary>
/// Base of the game's managers. Each manager is one instance, created and initialised on first use
/// through ManagerTemplate&lt;X&gt;.instance (or X.instance); the engine disposes them all in dispose order.
/// </summary>
public abstract class ManagerTemplate
{
	private static List<ManagerTemplate> managers = new List<ManagerTemplate>();
	private int disposeOrder;

	protected virtual void OnInit()
	{
	}

	protected virtual void OnDispose()
	{
	}

	/// <summary>
	/// Managers with a lower order are disposed first.
	/// </summary>
	protected void SetDisposeOrder(int order)
	{
		disposeOrder = order;
	}

	protected static void Add(ManagerTemplate manager)
	{
		managers.Add(manager);
		manager.OnInit();
	}

	protected abstract void Forget();

	/// <summary>
	/// Disposes every manager created so far; the next use creates a new one.
	/// </summary>
	public static void DisposeAll()
	{
		List<ManagerTemplate> list = new List<ManagerTemplate>(managers);
		list.Sort((a, b) => a.disposeOrder.CompareTo(b.disposeOrder));
		managers.Clear();
		foreach (ManagerTemplate manager in list)
		{
			manager.Forget();
			manager.OnDispose();
		}
	}
}

public class ManagerTemplate<T> : ManagerTemplate where T : ManagerTemplate<T>, new()
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
				Add(_instance);
			}
			return _instance;
		}
	}

	protected override void Forget()
	{
		if (_instance == this)
			_instance = null;
	}
}
