using Tizen.Applications;
using Tizen.NUI;

namespace TrayApplication.Common
{
    internal static class Resources
    {
        public static readonly Color LightApplicationsBackground = new Color("#FAFAFA");
        public static readonly Color DarkApplicationsBackground = new Color("#1E1E1E");
        public static readonly Color LightQuickAccessBackground = new Color("#EEEFF1");
        public static readonly Color DarkQuickAccessBackground = new Color("#16131A");

        /// <summary>
        /// The images folder in the app's resources, ending with '/'.
        /// </summary>
        public static string GetImagePath()
        {
            return Application.Current.DirectoryInfo.Resource + "images/";
        }

        /// <summary>
        /// The folder of the current platform theme's images, ending with '/'.
        /// </summary>
        public static string GetCurrentThemePath()
        {
            return GetImagePath() + (ThemeManager.PlatformThemeId == Globals.DarkTheme ? "dark/" : "light/");
        }
    }
}
