// Part of the stand-in for the Tizen platform: system settings and the key generator.
namespace Tizen.System
{
    public static class SystemSettings
    {
        public static string WallpaperHomeScreen
        {
            get => Platform.ReadState("wallpaper_home_screen");
            set => Platform.WriteState("wallpaper_home_screen", value);
        }
    }

    /// <summary>
    /// Sends key events to the application in front; here that application is the log.
    /// </summary>
    public class InputGenerator
    {
        public void GenerateKey(string keyName, bool pressed)
        {
            Log.Info("InputGenerator", $"{keyName} {(pressed ? "down" : "up")}");
        }
    }
}
