/*
 * Stand-in for the touch-joystick package (UnityStandardAssets.CrossPlatformInput): the on-screen
 * buttons and stick read the same table as Input, which the start sets.
 */
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) { return Input.GetButton(name); }

        public static bool GetButtonUp(string name) { return Input.GetButtonUp(name); }

        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }

    // The on-screen stick; nothing is drawn.
    public class Joystick : MonoBehaviour
    {
    }
}
