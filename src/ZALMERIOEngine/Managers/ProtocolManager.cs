using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ZALMERIOEngine.Managers
{
	/// <summary>
	/// Numbered server messages: sends requests through SocketManager and, each frame on the main
	/// thread, hands every received message to the listeners of its id as (int code, message).
	/// </summary>
	public class ProtocolManager : ManagerTemplate<ProtocolManager>
	{
		private Dictionary<int, List<EventListener>> listeners = new Dictionary<int, List<EventListener>>();

		public void SendMessage(int id, object msg)
		{
			SocketManager.instance.SendMessage(id, msg);
		}

		public void AddProtocolListent(int id, EventListener listener)
		{
			List<EventListener> list;
			if (!listeners.TryGetValue(id, out list))
			{
				list = new List<EventListener>();
				listeners[id] = list;
			}
			list.Add(listener);
		}

		public void RemoveProtocolListent(int id, EventListener listener)
		{
			List<EventListener> list;
			if (listeners.TryGetValue(id, out list))
			{
				list.Remove(listener);
			}
		}

		/// <summary>
		/// Hands out every message received since the last frame.
		/// </summary>
		public void Update()
		{
			string line;
			while (SocketManager.instance.TryReceive(out line))
			{
				Dispatch(line);
			}
		}

		/// <summary>
		/// One line "&lt;id&gt; &lt;code&gt; &lt;ResponseType&gt; &lt;json&gt;"; the json is read into NetProtocol.&lt;ResponseType&gt;.
		/// </summary>
		private void Dispatch(string line)
		{
			string[] parts = line.Split(new char[] { ' ' }, 4);
			int id, code;
			if (parts.Length < 4 || !int.TryParse(parts[0], out id) || !int.TryParse(parts[1], out code))
			{
				JZLog.LogError("ProtocolManager bad message: " + line);
				return;
			}
			object msg = null;
			if (parts[2] != "null")
			{
				Type type = GetType().Assembly.GetType("NetProtocol." + parts[2]);
				if (type == null)
				{
					JZLog.LogError("ProtocolManager unknown message type: " + parts[2]);
					return;
				}
				try
				{
					msg = JsonSerializer.Deserialize(parts[3], type, SocketManager.JsonOptions);
				}
				catch (JsonException e)
				{
					JZLog.LogError("ProtocolManager bad json for " + id + ": " + e.Message);
					return;
				}
			}
			List<EventListener> list;
			if (listeners.TryGetValue(id, out list))
			{
				foreach (EventListener listener in list.ToArray())
				{
					listener(code, msg);
				}
			}
		}
	}
}
