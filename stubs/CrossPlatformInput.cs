// Stand-in for Unity's Standard Assets CrossPlatformInput: the touch pad's sensitivities and the
// virtual buttons, which the host presses and lets go.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public interface IPointerDown
    {
    }

    public class TouchPad : MonoBehaviour
    {
        public float Xsensitivity = 1;
        public float Ysensitivity = 1;
    }

    public static class CrossPlatformInputManager
    {
        private static readonly HashSet<string> Held = new HashSet<string>();

        public static bool GetButton(string name) => Held.Contains(name);

        public static void SetButtonDown(string name) => Held.Add(name);

        public static void SetButtonUp(string name) => Held.Remove(name);
    }
}
