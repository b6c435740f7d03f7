/*
 * Shared constants: the log tag, three application ids, and the theme id that Resources compares
 * against to choose dark images.
 */
namespace TrayApplication.Common
{
    internal static class Globals
    {
        public const string LogTag = "TrayApplication";
        public const string HomeScreenId = "org.tizen.homescreen";
        public const string SettingsId = "org.tizen.settings";
        public const string VolumeId = "org.tizen.volume";
        public const string DarkTheme = "org.tizen.default-dark-theme";
    }
}
