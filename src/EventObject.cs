/*
 * One event sent through EventDispatcher: the name that selects the listeners, and an optional
 * payload (a bool, a control guide type, a rain state, the popup that opened ...) that each
 * listener casts back to the type its event carries.
 */

public class EventObject
{
	/// <summary> The event name listeners are registered under. </summary>
	public string Type { get; private set; }

	/// <summary> The payload, or null for an event that carries none. </summary>
	public object Data { get; private set; }

	public EventObject( string type, object data = null )
	{
		this.Type = type;
		this.Data = data;
	}
}
