/*
 * Builds the wallpaper picker screen: a centred preview label and a rounded bottom bar holding a
 * previous button, an album-folder button, a strip of thumbnails and a next button. Every file in
 * the wallpaper directory becomes a thumbnail button kept in wallpaperIcons. UpdateWallpapers
 * shows a page of up to maxWallpapers of them starting at startingIndex, and the arrows move that
 * start by one. A thumbnail tap or picker reply sets CurrentWallpaper and raises WallpaperChanged.
 * Nothing is saved until SetCurrentWallpaper writes it to the home-screen setting.
 */
using Tizen;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.BaseComponents;
using Tizen.System;
using SettingWallpaper.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.Applications;
using DirectoryInfo = System.IO.DirectoryInfo;

namespace SettingWallpaper.Views
{
    internal class WallpaperView : View
    {
        /// <summary>
        /// Raised after CurrentWallpaper is set by a thumbnail tap or a successful picker reply;
        /// the system setting is not written at that point.
        /// </summary>
        public event System.EventHandler<System.EventArgs> WallpaperChanged;


        private TextLabel centerText;
        private View bottomView;
        private View wallpaperListView;
        private Button previousButton, nextButton, albumFolder;
        private const string WallpaperPath = "/opt/usr/data/settings/Wallpapers/";
        /// <summary>
        /// Static: every WallpaperView shares it, and constructing another one replaces it; the
        /// bottom bar's width is taken from it at creation and in UpdateView.
        /// </summary>
        private static Window window;
        /// <summary>
        /// Starts as the current home-screen wallpaper and holds the pending choice, an image path,
        /// until SetCurrentWallpaper saves it.
        /// </summary>
        public string CurrentWallpaper { get; set; }

        /// <summary>
        /// All thumbnail buttons, one per file, in the order GetFiles returned them; only one page
        /// of them is attached to wallpaperListView at a time.
        /// </summary>
        private List<Button> wallpaperIcons;
        /// <summary>
        /// Index in wallpaperIcons of the first shown thumbnail; each arrow click moves it by one,
        /// and it stays at zero or above because the previous button is disabled at zero.
        /// </summary>
        private int startingIndex;
        /// <summary>
        /// How many thumbnails fit in the strip; totalWallpapers below counts the files found and
        /// equals wallpaperIcons.Count.
        /// </summary>
        private int maxWallpapers;
        private int totalWallpapers;

        /// <summary>
        /// False while the label and bottom bar are visible; flipped by TogglePreview.
        /// </summary>
        private bool previewMode;

        public WallpaperView(Window win)
        {
            window = win;
            WidthSpecification = LayoutParamPolicies.MatchParent;
            HeightSpecification = LayoutParamPolicies.MatchParent;

            CurrentWallpaper = Tizen.System.SystemSettings.WallpaperHomeScreen;
            Layout = new RelativeLayout();
            AddTextLabel();
            // display all the Wallpapers
            AddBottomView();

            Log.Info(Application.Tag, "WallpaperView Created");
        }
        //Add Text Label
        private void AddTextLabel()
        {
            centerText = new TextLabel
            {
                HeightSpecification = 32.SpToPx(),
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                Text = res.resx.LanguageResources.Preview,
                TextColor = Color.White,
                PixelSize = 24.SpToPx(),
                FontFamily = "BreezeSans"
            };
            previewMode = false;
            Add(centerText);
            RelativeLayout.SetVerticalAlignment(centerText, RelativeLayout.Alignment.Center);
            RelativeLayout.SetHorizontalAlignment(centerText, RelativeLayout.Alignment.Center);
        }
        private void AddBottomView()
        {
            bottomView = new View
            {
                WidthSpecification = (int)(window.Size.Width * 0.55f),
                HeightSpecification = 144.SpToPx(),
                Margin = new Extents(0, 0, 0, 80).SpToPx(),
                CornerRadius = new Vector4(12.0f, 12.0f, 12.0f, 12.0f),
                BackgroundColor = new Color("#FFFFFF"),
                Layout = new LinearLayout()
                {
                    CellPadding = new Size2D(16, 0).SpToPx(),
                    LinearOrientation = LinearLayout.Orientation.Horizontal,
                    VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center
                },
            };
            bottomView.TouchEvent += (object source, View.TouchEventArgs e) =>
            {
                // Prevent touch event propogation to above view
                return true;
            };
            Add(bottomView);
            RelativeLayout.SetHorizontalAlignment(bottomView, RelativeLayout.Alignment.Center);
            RelativeLayout.SetVerticalAlignment(bottomView, RelativeLayout.Alignment.End);
            // Order matters here. The strip's width is computed from the previous and album
            // buttons, so they are added first. AddNextButton reads the maxWallpapers and
            // totalWallpapers values that the strip sets. UpdateWallpapers needs nextButton, so it
            // runs last.
            AddPreviousButton();
            AddAlbumsFolder();
            startingIndex = 0;
            AddWallpaperListView();
            AddNextButton();
            UpdateWallpapers();
        }
        private void AddPreviousButton()
        {
            StringSelector icons = new StringSelector
            {
                Normal = SettingWallpaper.Common.Resources.GetLightImagePath() + "previous.png",
                Pressed = SettingWallpaper.Common.Resources.GetLightImagePath() + "previous_pressed.png",
                Disabled = SettingWallpaper.Common.Resources.GetLightImagePath() + "previous_disabled.png",
            };
            previousButton = new Button
            {
                Size2D = new Size2D(48, 48).SpToPx(),
                IconURLSelector = icons,
                BackgroundColor = Color.Transparent,
                IsEnabled = false
            };
            previousButton.Clicked += OnPreviousButtonClicked;
            bottomView.Add(previousButton);
        }
        private void OnPreviousButtonClicked(object sender, ClickedEventArgs e)
        {
            // The guard stops startingIndex from going negative if a click arrives while the
            // button is disabled.
            if (previousButton.IsEnabled)
            {
                startingIndex--;
                UpdateWallpapers();
            }
        }
        private void AddAlbumsFolder()
        {
            albumFolder = new Button
            {
                Size2D = new Size2D(114, 114).SpToPx(),
                BackgroundImage = SettingWallpaper.Common.Resources.GetLightImagePath() + "background.png",
                IconURL = SettingWallpaper.Common.Resources.GetLightImagePath() + "folder.png",
            };
            albumFolder.Icon.Size2D = new Size2D(114, 114).SpToPx();
            albumFolder.Clicked += OnAlbumFolderClicked;
            bottomView.Add(albumFolder);
        }
        /// <summary>
        /// Asks the platform's image picker for an image; the picked one becomes the current
        /// wallpaper as a tapped icon does.
        /// </summary>
        private void OnAlbumFolderClicked(object sender, ClickedEventArgs e)
        {
            AppControl pickRequest = new AppControl
            {
                Operation = AppControlOperations.Pick,
                Mime = "image/*",
            };
            // The callback runs when the picker replies. On success, the first selected path
            // becomes the candidate wallpaper; any other result leaves CurrentWallpaper unchanged.
            AppControl.SendLaunchRequest(pickRequest, (launchRequest, replyRequest, result) =>
            {
                if (result == AppControlReplyResult.Succeeded)
                {
                    CurrentWallpaper = replyRequest.ExtraData.Get<IEnumerable<string>>(AppControlData.Selected).First();
                    WallpaperChanged.Invoke(this, new System.EventArgs());
                }
            });
        }
        private void AddWallpaperListView()
        {
            // The strip gets what is left of the bar after two arrow buttons, the album button and
            // another 64 sp. Each thumbnail takes 130 sp (114 wide plus 16 padding). The division
            // is integer, so with 700 px left and 1 px per sp, 700 / 130 gives 5 thumbnails.
            float listViewWidth = bottomView.SizeWidth - (2 * previousButton.SizeWidth) - albumFolder.SizeWidth - 64.SpToPx();
            maxWallpapers = (int)listViewWidth / (130.SpToPx());
            Log.Info(Application.Tag, "maxWallapers: " + maxWallpapers.ToString());
            wallpaperListView = new View
            {
                SizeWidth = listViewWidth,
                SizeHeight = 114.SpToPx(),
                Layout = new LinearLayout()
                {
                    CellPadding = new Size2D(16, 0).SpToPx(),
                    LinearOrientation = LinearLayout.Orientation.Horizontal,
                    VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                },
            };
            AddWallpaperButtons();
            bottomView.Add(wallpaperListView);
        }
        private void AddWallpaperButtons()
        {
            wallpaperIcons = new List<Button>();
            totalWallpapers = 0;

            DirectoryInfo files = new DirectoryInfo(WallpaperPath);
            // Every file in the directory becomes a button, whatever its type; each starts hidden
            // and is shown only when UpdateWallpapers attaches it to the strip.
            foreach (FileInfo file in files.GetFiles())
            {
                Log.Info(Application.Tag, "Image: " + file.Name);
                Button wallpaper = new Button
                {
                    ThemeChangeSensitive = true,
                    WidthSpecification = 114.SpToPx(),
                    HeightSpecification = 114.SpToPx(),
                    CornerRadius = new Vector4(12.0f, 12.0f, 12.0f, 12.0f),
                    BackgroundColor = Color.Transparent,
                    BackgroundImage = WallpaperPath + file.Name
                };
                // The lambda captures this button, so each tap reports its own image path.
                wallpaper.Clicked += (object sender, ClickedEventArgs e) =>
                {
                    CurrentWallpaper = wallpaper.BackgroundImage;
                    WallpaperChanged.Invoke(this, new System.EventArgs());
                };
                totalWallpapers++;
                wallpaper.Hide();
                wallpaperIcons.Add(wallpaper);
            }
        }

        private void UpdateWallpapers()
        {
            // Detaches every shown thumbnail first; the buttons stay in wallpaperIcons so a later
            // page can reattach them.
            while (wallpaperListView.ChildCount != 0)
            {
                Button button = wallpaperListView.GetChildAt(0u) as Button;
                button.Hide();
                wallpaperListView.Remove(button);
            }
            Log.Info(Application.Tag, "wallpapers count " + wallpaperIcons.Count.ToString());
            // Example: with 8 wallpapers and room for 5, startingIndex 0 shows indices 0–4 and
            // next is enabled (0 + 5 < 8). Three next clicks give startingIndex 3, which shows
            // 3–7, and next is disabled because 3 + 5 < 8 is false. The break stops a short last
            // page from indexing past the list.
            for (int I = 0; I < maxWallpapers; ++I)
            {
                if (I + startingIndex >= totalWallpapers)
                    break;
                Button wallpaper = wallpaperIcons[I + startingIndex];
                wallpaperListView.Add(wallpaper);
                wallpaper.Show();
            }
            Log.Info(Application.Tag, "new wallpapers Added ");
            previousButton.IsEnabled = startingIndex != 0;
            nextButton.IsEnabled = startingIndex + maxWallpapers < totalWallpapers;
        }

        private void AddNextButton()
        {
            StringSelector icons = new StringSelector
            {
                Normal = SettingWallpaper.Common.Resources.GetLightImagePath() + "next.png",
                Pressed = SettingWallpaper.Common.Resources.GetLightImagePath() + "next_pressed.png",
                Disabled = SettingWallpaper.Common.Resources.GetLightImagePath() + "next_disabled.png",
            };
            nextButton = new Button
            {
                Size2D = new Size2D(48, 48).SpToPx(),
                BackgroundColor = Color.Transparent,
                IconURLSelector = icons
            };
            // Disables next at creation when the first page already holds every wallpaper;
            // UpdateWallpapers recomputes this right after.
            if (!(startingIndex + maxWallpapers < totalWallpapers))
                nextButton.IsEnabled = false;
            nextButton.Clicked += OnNextButtonClicked;
            bottomView.Add(nextButton);
        }
        private void OnNextButtonClicked(object sender, ClickedEventArgs e)
        {
            // The guard stops startingIndex from moving past the last full page if a click arrives
            // while the button is disabled.
            if (nextButton.IsEnabled)
            {
                startingIndex++;
                UpdateWallpapers();
            }
        }

        public void TogglePreview()
        {
            // The first call hides the label and bar; the next call shows them again.
            if (previewMode)
                ShowItems();
            else
                HideItems();
            previewMode = !previewMode;
        }
        public void UpdateView()
        {
            // Derives the bar width again as 55% of the window, then the strip width and page size
            // as AddWallpaperListView does. startingIndex is kept, so the page may hold fewer
            // icons and the arrows may change state.
            bottomView.WidthSpecification = (int)((window.Size.Width) * 0.55f);
            float listViewWidth = bottomView.SizeWidth - (2 * previousButton.SizeWidth) - albumFolder.SizeWidth - 64.SpToPx();
            maxWallpapers = (int)listViewWidth / (130.SpToPx());
            wallpaperListView.SizeWidth = listViewWidth;
            UpdateWallpapers();
        }
        private void HideItems()
        {
            centerText.Hide();
            bottomView.Hide();
        }
        private void ShowItems()
        {
            centerText.Show();
            bottomView.Show();
        }

        /// <summary>
        /// Writes CurrentWallpaper to the system home-screen wallpaper setting. Any exception is
        /// logged and not rethrown, so the caller is not told when the path is rejected.
        /// </summary>
        public void SetCurrentWallpaper()
        {
            Log.Info(Application.Tag, "SaveButton Clicked.");
            try
            {
                SystemSettings.WallpaperHomeScreen = CurrentWallpaper;
            }
            catch (System.ArgumentException ae)
            {
                Log.Error(Application.Tag, "ArgumentException: " + ae.Message);
            }
            catch (System.NotSupportedException ne)
            {
                Log.Error(Application.Tag, "NotSupportedException: " + ne.Message);
            }
            catch (System.InvalidOperationException ie)
            {
                Log.Error(Application.Tag, "InvalidOperationException: " + ie.Message);
            }
            catch (System.UnauthorizedAccessException ue)
            {
                Log.Error(Application.Tag, "UnauthorizedAccessException Exception: " + ue.Message);
            }
            catch
            {
                Log.Error(Application.Tag, "Catch Unknown Exception: ");
            }
        }
        protected override void Dispose(DisposeTypes type)
        {
            // Returns early on a repeated Dispose so that base.Dispose runs only once.
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
            }
            Log.Info(Application.Tag, "WallpaperView Dispose");
            base.Dispose(type);
        }
    }
}
