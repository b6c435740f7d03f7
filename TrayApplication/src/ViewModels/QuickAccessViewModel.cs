/*
 * Supplies the quick access bar with four fixed buttons (home, settings, volume and back) and a
 * background color that follows the platform theme. Each icon is a theme-specific PNG named after
 * its button, so a theme change only rebuilds every IconUrl from the new theme path and the
 * model's Name.
 */
using System.Collections;
using System.Collections.Generic;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.Binding;
using TrayApplication.Common;
using TrayApplication.Models;
using Tizen.NUI.Components;

namespace TrayApplication.ViewModels
{

    internal class QuickAccessViewModel : PropertyNotifier
    {
        private Color backgroundColor;
        private IEnumerable buttonsInfo;
        /// <summary>
        /// Only the first four names become buttons. Each name is also the icon file name, and
        /// "back" selects the key-event path in AppInfoModel.
        /// </summary>
        private readonly List<string> AppNames = new List<string> { "home", "settings", "volume", "back", "notifications", "gallery", "power" };

        public QuickAccessViewModel()
        {
            // Must be set before AddButtonsInfo, whose cast and Clear would otherwise run on a
            // null value.
            ButtonsInfo = new List<object>();

            BackgroundColor = ThemeManager.PlatformThemeId == Globals.DarkTheme ?
                    Resources.DarkQuickAccessBackground : Resources.LightQuickAccessBackground;
            AddButtonsInfo();

            ThemeManager.ThemeChanged += (sender, e) =>
            {
                if (e.IsPlatformThemeChanged)
                {
                    Log.Info(Globals.LogTag, $"Theme Changed: {e.ThemeId}");

                    UpdateTheme();
                }
            };
            Log.Info(Globals.LogTag, "QuickAccessViewModel");
        }

        /// <summary>
        /// This function creates the AppInfoModels and adds them to the ButtonsInfo
        /// </summary>
        private void AddButtonsInfo()
        {
            string currentThemePath = Resources.GetCurrentThemePath();
            ((List<object>)ButtonsInfo).Clear();

            // The back button gets an empty application ID because its selection goes to the
            // key-event path and never launches an app.
            List<object> buttons = new List<object>
            {
                new AppInfoModel(AppNames[0],Globals.HomeScreenId,currentThemePath + AppNames[0] + ".png"),
                new AppInfoModel(AppNames[1],Globals.SettingsId ,currentThemePath + AppNames[1] + ".png"),
                new AppInfoModel(AppNames[2],Globals.VolumeId, currentThemePath + AppNames[2] + ".png"),
                new AppInfoModel(AppNames[3],string.Empty, currentThemePath + AppNames[3] + ".png"),
            };

            // Assigning a new list raises the property change; clearing the old list in place does
            // not.
            ButtonsInfo = buttons;
            Log.Info(Globals.LogTag, "Done Adding ButtonsInfo");
        }

        /// <summary>
        /// Called when theme is changed
        /// </summary>
        public void UpdateTheme()
        {
            BackgroundColor = ThemeManager.PlatformThemeId == Globals.DarkTheme ?
                    Resources.DarkQuickAccessBackground : Resources.LightQuickAccessBackground;

            string basePath = Resources.GetCurrentThemePath();
            foreach (AppInfoModel item in ButtonsInfo)
            {
                // For example, the home button's URL becomes the current theme path followed by
                // "home.png".
                item.IconUrl = basePath + item.Name + ".png";
            }
        }

        public Color BackgroundColor
        {
            get => backgroundColor;
            set => SetProperty(ref backgroundColor, value);
        }

        public IEnumerable ButtonsInfo
        {
            get => buttonsInfo;
            set => SetProperty(ref buttonsInfo, value);
        }
    }
}
