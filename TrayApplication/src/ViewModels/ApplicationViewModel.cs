/*
 * Builds the tray's list of app buttons from usage scores and keeps it in step with the score
 * database, orientation and platform theme. Scored apps come first, in the order the score data
 * enumerates them, and a fixed Apps button is always appended last. AppInfoModel instances are
 * cached per application ID, so a rebuild reuses earlier models and their extracted backgrounds.
 * Removing an app only lowers its score; the list is rebuilt when the database raises its update
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Tizen;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Binding;
using TrayApplication.Common;
using TrayApplication.Core;
using TrayApplication.Models;

namespace TrayApplication.ViewModels
{
    internal class ApplicationViewModel : PropertyNotifier
    {
        /// <summary>
        /// Keys are the application IDs to show; the values are not read here.
        /// </summary>
        private Dictionary<string, int> appScoreData;
        /// <summary>
        /// Caches models by application ID, including the Apps button under AppsId. Entries are
        /// only added here, never removed.
        /// </summary>
        private Dictionary<string, AppInfoModel> appInfoModelDictionary;
        private const string AppsId = "org.tizen.Apps";

        private const int maxAppsPortrait = 4;
        private const int maxAppsLandscape = 6;

        private int appsCount;
        private int maxAppsCount;

        private Color backgroundColor;
        private IEnumerable buttonsInfo;
        private ICommand appRemoveCommand;

        public ApplicationViewModel(int appsCount)
        {
            // The visible count is capped by orientation. For example, a request for 8 apps
            // becomes 4 in portrait and 6 in landscape, while a request for 3 stays 3.
            maxAppsCount = DeviceInfo.IsPortrait ? maxAppsPortrait : maxAppsLandscape;
            this.appsCount = appsCount < maxAppsCount ? appsCount : maxAppsCount;

            // One entry fewer is requested from the score data, which leaves room for the Apps
            // button that AddButtonsInfo appends.
            appScoreData = AppScoreDataBase.ReadData(this.appsCount - 1);
            BackgroundColor = ThemeManager.PlatformThemeId == Globals.DarkTheme ?
                    Resources.DarkApplicationsBackground : Resources.LightApplicationsBackground;
            appInfoModelDictionary = new Dictionary<string, AppInfoModel>();

            // The Apps model must be in the dictionary before AddButtonsInfo looks it up by
            // AppsId.
            AddAppsApplication();
            AddButtonsInfo();

            AppRemoveCommand = new Command(OnAppRemove);

            AppScoreDataBase.OnDatabaseUpdate += OnDatabaseUpdate;

            // Only platform theme changes trigger UpdateTheme.
            ThemeManager.ThemeChanged += (sender, e) =>
            {
                if (e.IsPlatformThemeChanged)
                {
                    Log.Info(Globals.LogTag, $"Theme Changed: {e.ThemeId}");

                    UpdateTheme();
                }
            };
            Log.Info(Globals.LogTag, "ApplicationViewModel");
        }

        /// <summary>
        /// Called when the app usage scores are updated in the database
        /// </summary>
        private void OnDatabaseUpdate(object sender, EventArgs e)
        {
            UpdateButtonsInfo();
        }

        /// <summary>
        /// This function adds the Button mapped to Apps
        /// This is the default button and always present whenever window is opened
        /// </summary>
        private void AddAppsApplication()
        {
            AppInfoModel appsApp = new AppInfoModel("Apps", AppsId, Resources.GetCurrentThemePath() + "apps.png");

            appsApp.SetExtractedBackground(string.Empty);
            appInfoModelDictionary.Add(AppsId, appsApp);
        }

        /// <summary>
        /// This function creates AppInfoModel and adds it to Dictionary for reusability
        /// </summary>
        private void CreateAppInfoModel(string appId)
        {

            // The label and icon path are read before the ApplicationInfo is disposed; the model
            // keeps only those strings.
            ApplicationInfo applicationInfo = new ApplicationInfo(appId);
            AppInfoModel appInfoModel = new AppInfoModel(applicationInfo.Label, appId, applicationInfo.IconPath);

            appInfoModel.SetExtractedBackground(appInfoModel.IconUrl);
            appInfoModelDictionary.Add(appId, appInfoModel);

            applicationInfo.Dispose();
        }

        /// <summary>
        /// Adds the AppInfoModel to ButtonsInfo
        /// </summary>
        private void AddButtonsInfo()
        {
            List<object> appInfos = new List<object>();
            foreach (var item in appScoreData)
            {
                if (!appInfoModelDictionary.ContainsKey(item.Key))
                {
                    CreateAppInfoModel(item.Key);
                }
                appInfos.Add(appInfoModelDictionary[item.Key]);
            }

            // The Apps button is always the last element, and UpdateTheme relies on this when it
            // swaps its icon.
            appInfos.Add(appInfoModelDictionary[AppsId]);
            ButtonsInfo = appInfos;
        }

        /// <summary>
        /// Is called when the app usage scores are changed in the database
        /// </summary>
        private void UpdateButtonsInfo()
        {
            // ButtonsInfo is emptied in place before AddButtonsInfo assigns a fresh list.
            appScoreData.Clear();
            appScoreData = AppScoreDataBase.ReadData(appsCount - 1);

            ((List<object>)ButtonsInfo).Clear();

            AddButtonsInfo();
        }

        /// <summary>
        /// This can be used to change the number of apps shown in the app list
        /// </summary>
        /// <param name="count">new room in the app list</param>
        public void UpdateViewModel(int count)
        {
            maxAppsCount = DeviceInfo.IsPortrait ? maxAppsPortrait : maxAppsLandscape;
            // Applies the same cap as the constructor, recomputed from the current orientation.
            appsCount = count < maxAppsCount ? count : maxAppsCount;
            UpdateButtonsInfo();
        }

        /// <summary>
        /// Called when theme is changed
        /// </summary>
        public void UpdateTheme()
        {
            BackgroundColor = ThemeManager.PlatformThemeId == Globals.DarkTheme ?
                    Resources.DarkApplicationsBackground : Resources.LightApplicationsBackground;

            // Only the Apps icon depends on the theme path; the scored apps keep their installed
            // icons.
            List<object> buttons = (List<object>)buttonsInfo;
            ((AppInfoModel)buttons[buttons.Count - 1]).IconUrl = Resources.GetCurrentThemePath() + "apps.png";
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

        public ICommand AppRemoveCommand
        {
            get => appRemoveCommand;
            set => SetProperty(ref appRemoveCommand, value);
        }

        private void OnAppRemove(object removedItem)
        {
            // The command parameter must be an AppInfoModel. The visible list does not change
            // here, only when a later rebuild runs, such as through OnDatabaseUpdate.
            AppInfoModel removedApp = (AppInfoModel)removedItem;
            AppScoreDataBase.DecreaseScore(removedApp.ApplicationId);
        }
    }
}
