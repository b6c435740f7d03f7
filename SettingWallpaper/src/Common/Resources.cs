namespace SettingWallpaper.Common
{
    internal static class Resources
    {
        /// <summary>
        /// The folder of the light-theme images in the app's resources, ending with '/'.
        /// </summary>
        public static string GetLightImagePath()
        {
            return Tizen.Applications.Application.Current.DirectoryInfo.Resource + "images/light/";
        }
    }
}
