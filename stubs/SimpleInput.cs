// Stand-in for the SimpleInput joystick plug-in (with this project's local AxisInputUI.axis1): the
// axes and buttons hold the values the host sets, as the on-screen controls would.
using System.Collections.Generic;
using UnityEngine;

public static class SimpleInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<string> pressed = new HashSet<string>();
    static int pressedFrame = -1;

    public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0; }

    public static bool GetButtonDown(string button) { return pressedFrame == Time.frameCount && pressed.Contains(button); }

    /// <summary>Host: holds an axis at a value.</summary>
    public static void SetAxis(string axis, float value) { axes[axis] = value; }

    /// <summary>Host: the button goes down during the next frame.</summary>
    public static void PressButton(string button)
    {
        if (pressedFrame != Time.frameCount + 1) pressed.Clear();
        pressedFrame = Time.frameCount + 1;
        pressed.Add(button);
    }

    /// <summary>Host: lets go of every axis and button.</summary>
    public static void Reset() { axes.Clear(); pressed.Clear(); SimpleInputNamespace.AxisInputUI.axis1 = 0; }
}

namespace SimpleInputNamespace
{
    public class AxisInputUI : MonoBehaviour
    {
        public static float axis1;
    }
}
