namespace SettingWallpaper
{
    /// <summary>
    /// The part's own log tag, read as Application.Tag.
    /// </summary>
    internal static class Application
    {
        public const string Tag = "SettingWallpaper";
    }
}
