/*
 * Portrait means the main window is narrower than it is tall; a square window counts as landscape.
 */
using Tizen.NUI;

namespace TrayApplication.Common
{
    internal static class DeviceInfo
    {
        public static bool IsPortrait => Window.Instance.Size.Width < Window.Instance.Size.Height;
    }
}
