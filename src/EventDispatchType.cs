/*
 * Holds the string keys used to name dispatched events for the control guide, language changes,
 * door obstacles, the settings content and the costume list.
 */
using UnityEngine;


public class EventDispatchType {
	public const string CONTROL_GUIDE_ENABLE = "control_guide_enable";
	public const string CONTROL_GUIDE_TYPE = "control_guide_type";
	public const string CONTROL_GUIDE_STRING = "control_guide_string";
	public const string DEFAULT_CONTROL_GUIDE_STRING = "default_control_guide_string";

	public const string LANGUAGE_CHANGE = "language_change";

	public const string DOOR_OBSTACLE_ACTIVE = "door_obstacle_acitve";

	public const string SETTING_CONTENT_ACTIVE = "setting_content_active";

	public const string COSTUME_LIST_UPDATE = "costume_list_update";

}
