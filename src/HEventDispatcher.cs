using System.Collections.Generic;

public delegate void HEventListener(HEvent evt);

/// <summary>
/// Listeners by event type; dispatchEvent calls each listener bound to the event's type, in the
/// order they were bound.
/// </summary>
public class HEventDispatcher
{
	private Dictionary<string, List<HEventListener>> _listeners = new Dictionary<string, List<HEventListener>>();

	public void bindEventListener(bool bind, string type, HEventListener listener)
	{
		List<HEventListener> list;
		if (!_listeners.TryGetValue(type, out list))
		{
			list = new List<HEventListener>();
			_listeners.Add(type, list);
		}
		list.Remove(listener);
		if (bind)
		{
			list.Add(listener);
		}
	}

	public void dispatchEvent(HEvent evt)
	{
		List<HEventListener> list;
		if (_listeners.TryGetValue(evt.type, out list))
		{
			foreach (HEventListener listener in list.ToArray())
			{
				listener(evt);
			}
		}
	}
}
