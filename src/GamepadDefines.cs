/// <summary>
/// Gamepad axis and button identifiers plus input event kinds; these are plain enum declarations
/// with no logic.
/// </summary>
public enum GamepadAxis
{
    LeftStickX,
    LeftStickY,
    RightStickX,
    RightStickY,
    LeftTrigger,
    RightTrigger,
}

public enum GamepadButton
{
    Action1,
    Action2,
    Action3,
    Action4,
    Menu,
    Start,
    Back,
    DpadLeft,
    DpadUp,
    DpadRight,
    DpadDown,
    LeftBumper,
    RightBumper,
    LeftStickButton,
    RightStickButton,
}

public enum InputEventType
{
    /// <summary>
    /// None is 0, the value an unset InputEventType field holds.
    /// </summary>
    None,
    Up,
    Down,
    Left,
    Right,
    CrossUp,
    CrossDown,
    CrossLeft,
    CrossRight,
    AxisUp,
    AxisDown,
    AxisLeft,
    AxisRight,
    Submit,
    Cancel,
    Menu,
    ShoulderL1,
    ShoulderR1,
}
