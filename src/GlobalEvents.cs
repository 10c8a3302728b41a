/// <summary>
/// A process-wide instance, made on first use of It, that holds one HEventDispatcher for the whole
/// game.
/// </summary>
public class GlobalEvents
{
	private static GlobalEvents _it;
	private HEventDispatcher _events = new HEventDispatcher();

	public static GlobalEvents It
	{
		get
		{
			if (_it == null)
			{
				_it = new GlobalEvents();
			}
			return _it;
		}
	}

	public HEventDispatcher events { get { return this._events; } }
}
