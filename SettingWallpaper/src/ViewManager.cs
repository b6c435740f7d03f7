using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using SettingWallpaper.res.resx;
using SettingWallpaper.Views;

namespace SettingWallpaper
{
    /// <summary>
    /// Builds the wallpaper page around a WallpaperView: the title, a Save control and the preview of
    /// the current wallpaper. Save writes the wallpaper and then raises ApplicationClosed.
    /// </summary>
    internal class ViewManager
    {
        private static ViewManager instance;
        private WallpaperView wallpaperView;
        private ContentPage contentPage;

        public static event EventHandler ApplicationClosed;

        public static ViewManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ViewManager();
                }
                return instance;
            }
        }

        public void Initialize(Window window)
        {
            wallpaperView = new WallpaperView(window);
            wallpaperView.BackgroundImage = wallpaperView.CurrentWallpaper;
            wallpaperView.WallpaperChanged += (sender, e) =>
            {
                wallpaperView.BackgroundImage = wallpaperView.CurrentWallpaper;
            };
            // Touches on the strip stop there; any other touch on the page ends as a tap here.
            wallpaperView.TouchEvent += (object source, View.TouchEventArgs e) =>
            {
                if (e.Touch.GetState(0) == PointStateType.Up)
                {
                    wallpaperView.TogglePreview();
                }
                return true;
            };

            Button saveButton = new Button
            {
                Text = LanguageResources.Save,
            };
            saveButton.Clicked += (sender, e) =>
            {
                wallpaperView.SetCurrentWallpaper();
                ApplicationClosed?.Invoke(this, EventArgs.Empty);
            };

            contentPage = new ContentPage
            {
                AppBar = new AppBar
                {
                    Title = LanguageResources.Title,
                    Actions = new View[] { saveButton },
                },
                Content = wallpaperView,
            };
        }

        public ContentPage GetContentPage()
        {
            return contentPage;
        }

        public void UpdateViews()
        {
            wallpaperView.UpdateView();
        }
    }
}
