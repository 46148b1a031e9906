using System.Collections.Generic;
using UnityEngine;

namespace ZALMERIOEngine
{
	/// <summary>
	/// Something the engine ticks once a frame until it is removed.
	/// </summary>
	public interface ITickObject
	{
		void Tick();
	}

	/// <summary>
	/// The MonoBehaviour that drives the game: the one instance, and the objects ticked each frame.
	/// </summary>
	public class ZALMERIOBaseEngine : MonoBehaviour
	{
		public static ZALMERIOBaseEngine instance;

		private static List<ITickObject> tickObjects = new List<ITickObject>();

		public static void AddTickObject(ITickObject tickObject)
		{
			tickObjects.Add(tickObject);
		}

		/// <summary>
		/// Removing null, or an object that is not ticked, does nothing.
		/// </summary>
		public static void RemoveTickObject(ITickObject tickObject)
		{
			tickObjects.Remove(tickObject);
		}

		protected void TickAll()
		{
			foreach (ITickObject tickObject in tickObjects.ToArray())
			{
				tickObject.Tick();
			}
		}

		protected void ClearTickObjects()
		{
			tickObjects.Clear();
		}
	}
}
