/*
 * Named int values: Aqua and Cyan share one value, and Red needs unchecked to fit in an int.
 */
using UnityEngine;

public enum StringColor
{
    Aqua = 0xFFFFFF,
    Cyan = 0xFFFFFF,
    Black = 0xFF,
    Blue = 0xFFFF,
    lime = 0xFF00FF,
    Red = unchecked((int)0xFF0000FF)
}
