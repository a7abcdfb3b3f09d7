using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.Events
{
	/// <summary>
	/// Keeps the handlers added under each event name and calls them, with this dispatcher as the
	/// target, when an event of that name is dispatched.
	/// </summary>
	public class DRADELOR_EventDispatcher : MonoBehaviour
	{
		private Dictionary<string, DRADELOR_EventHandler> listeners = new Dictionary<string, DRADELOR_EventHandler> ();

		public void addEventListener (string type, DRADELOR_EventHandler handler)
		{
			DRADELOR_EventHandler h;
			listeners.TryGetValue (type, out h);
			listeners[type] = h + handler;
		}

		public void dispatchEvent (DRADELOR_Event e)
		{
			DRADELOR_EventHandler h;
			if (listeners.TryGetValue (e.name, out h) && h != null) {
				h (this, e);
			}
		}
	}
}
