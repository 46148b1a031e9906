using System.Collections.Generic;

namespace ZALMERIOEngine.Managers
{
	public delegate void EventListener(params object[] args);

	/// <summary>
	/// Game events by target and name. A listener is removed by delegate equality, so a new delegate
	/// of the same method on the same object removes it.
	/// </summary>
	public class EventManager : ManagerTemplate<EventManager>
	{
		private Dictionary<object, Dictionary<string, List<EventListener>>> listeners = new Dictionary<object, Dictionary<string, List<EventListener>>>();

		/// <summary>
		/// The two flags are accepted for the callers' sake; every listener is kept strongly and called
		/// in the order added.
		/// </summary>
		public void AddEventListener(object target, string name, EventListener listener, bool useCapture = false, bool useWeakReference = false)
		{
			Dictionary<string, List<EventListener>> byName;
			if (!listeners.TryGetValue(target, out byName))
			{
				byName = new Dictionary<string, List<EventListener>>();
				listeners[target] = byName;
			}
			List<EventListener> list;
			if (!byName.TryGetValue(name, out list))
			{
				list = new List<EventListener>();
				byName[name] = list;
			}
			list.Add(listener);
		}

		public void RemoveEventListener(object target, string name, EventListener listener)
		{
			Dictionary<string, List<EventListener>> byName;
			List<EventListener> list;
			if (listeners.TryGetValue(target, out byName) && byName.TryGetValue(name, out list))
			{
				list.Remove(listener);
			}
		}

		public void DispatchEvent(object target, string name, params object[] args)
		{
			Dictionary<string, List<EventListener>> byName;
			List<EventListener> list;
			if (listeners.TryGetValue(target, out byName) && byName.TryGetValue(name, out list))
			{
				foreach (EventListener listener in list.ToArray())
				{
					listener(args);
				}
			}
		}
	}
}
