/*
 * Thin static wrappers over Unity's Input class, with the horizontal and vertical helpers reading
 * the fixed axis names HorizontalStandard and VerticalStandard.
 */
using UnityEngine;

public class CustomInputManager
{
    public static bool GetButtonDown(string id)
    {
        return Input.GetButtonDown(id);
    }

    public static float GetAxis(string id)
    {
        return Input.GetAxis(id);
    }

    public static float GetHorizontal()
    {
        return Input.GetAxis("HorizontalStandard");
    }

    public static float GetVertical()
    {
        return Input.GetAxis("VerticalStandard");
    }

    public static float GetFireLeft()
    {
        return 0;
    }

    public static float GetFireRight()
    {
        return 0;
    }
}
