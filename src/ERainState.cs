/*
 * The weather carried by "rain_state_change_event": no rain, normal rain or heavy rain. The rain
 * managers, the outdoor environment and the window glass cast the event's Data back to it.
 */
public enum ERainState
{
	None,
	Normal,
	Heavy
}
