/*
 * Tests the wallpaper settings part by rebuilding a wallpaper folder of eight empty PNG files,
 * starting the program through Part, and driving it with tap, pick and resize commands.
 * ViewManager's static instance and ApplicationClosed are cleared before each Main. Checks read
 * the view tree and the home-screen wallpaper setting, which lives in the state folder and so
 * outlives a restart when newState is false.
 */
using System.IO;
using System.Reflection;
using SettingWallpaper;
using Tizen.System;
using Xunit;

namespace Tests
{
    public class SettingWallpaperTests
    {
        /// <summary>
        /// An absolute path: each new state deletes this folder and fills it again with wall1.png
        /// to wall8.png. Only the file names matter, as the files are empty.
        /// </summary>
        private const string WallpaperPath = "/opt/usr/data/settings/Wallpapers/";
        private const string Icon = "Button image " + WallpaperPath;

        /// <summary>
        /// A non-null homeScreen is written to the wallpaper setting before Main runs, so the
        /// preview starts on that image.
        /// </summary>
        private static void Start(bool newState = true, string homeScreen = null)
        {
            if (newState)
            {
                Part.NewState();
                if (Directory.Exists(WallpaperPath))
                {
                    Directory.Delete(WallpaperPath, true);
                }
                Directory.CreateDirectory(WallpaperPath);
                for (int i = 1; i <= 8; i++)
                {
                    File.WriteAllBytes(WallpaperPath + $"wall{i}.png", new byte[0]);
                }
            }
            if (homeScreen != null)
            {
                SystemSettings.WallpaperHomeScreen = homeScreen;
            }
            Part.Start(typeof(Program), (typeof(ViewManager), "instance"), (typeof(ViewManager), "ApplicationClosed"));
        }

        /// <summary>The image path of the n-th icon shown in the strip.</summary>
        private static string ShownIcon(int n)
        {
            string line = Part.Tree.Split(System.Environment.NewLine)[Part.Find(Icon) + n - 1];
            return line.Substring(line.IndexOf(WallpaperPath));
        }

        [Fact]
        public void StartShowsPreviewTextAndAStripOfSixIcons()
        {
            Start(homeScreen: WallpaperPath + "wall3.png");
            Assert.Contains("TextLabel \"Preview\"", Part.Tree);
            Assert.Equal(6, Part.Count(Icon));
            Assert.Contains("previous_disabled.png", Part.Tree);
            Assert.Contains("res/images/light/folder.png", Part.Tree);
            Assert.Contains("res/images/light/next.png", Part.Tree);
            Assert.Contains("WallpaperView image " + WallpaperPath + "wall3.png", Part.Tree);
        }

        [Fact]
        public void ArrowsMoveTheStripOneIconAndStopAtEachEnd()
        {
            Start();
            string second = ShownIcon(2);
            // Eight images with six shown leave two steps. After the first next, the old second
            // icon is first; after the second, next is disabled and a further tap changes nothing.
            Part.Tap("next.png");
            Assert.Equal(second, ShownIcon(1));
            Assert.Contains("previous.png", Part.Tree);
            Part.Tap("next.png");
            Assert.Contains("next_disabled.png", Part.Tree);
            Part.Tap("next_disabled.png");
            Assert.Equal(6, Part.Count(Icon));

            Part.Tap("previous.png");
            Part.Tap("previous.png");
            Assert.Equal(second, ShownIcon(2));
            Assert.Contains("previous_disabled.png", Part.Tree);
        }

        [Fact]
        public void TappingAnIconPreviewsIt()
        {
            Start();
            string third = ShownIcon(3);
            // The first icon's number plus 2 is the third icon, whose path the preview must then
            // show.
            Part.Do("tap " + (Part.Find(Icon) + 2));
            Assert.Contains("WallpaperView image " + third, Part.Tree);
        }

        [Fact]
        public void TappingThePageTogglesPreviewButTheStripDoesNot()
        {
            Start();
            // A tap on the white page background leaves the preview text and strip in place. A tap
            // on the preview text hides both, and a tap on the wallpaper view brings both back.
            Part.Tap("View background #FFFFFFFF");
            Assert.Contains("\"Preview\"", Part.Tree);
            Part.Tap("\"Preview\"");
            Assert.DoesNotContain("\"Preview\"", Part.Tree);
            Assert.Equal(0, Part.Count(Icon));
            Part.Tap("WallpaperView");
            Assert.Contains("\"Preview\"", Part.Tree);
            Assert.Equal(6, Part.Count(Icon));
        }

        [Fact]
        public void SaveWritesTheWallpaperAndClosesTheWidget()
        {
            Start();
            string first = ShownIcon(1);
            Part.Tap(Icon);
            // Tap returns false because Save ends the program. The first icon's path must be
            // saved, and ApplicationClosed must be left null.
            Assert.False(Part.Tap("\"Save\""));
            Assert.Equal(first, SystemSettings.WallpaperHomeScreen);
            Assert.Contains("widget popped", Part.Log.ToString());
            Assert.Null(typeof(ViewManager).GetField("ApplicationClosed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

            // Restarting on the same state shows that the saved wallpaper is read back at start.
            Start(newState: false);
            Assert.Contains("WallpaperView image " + first, Part.Tree);
        }

        [Fact]
        public void AlbumFolderPicksAnImage()
        {
            Start();
            Part.Tap("folder.png");
            // The pick command answers the picker that the folder button opened, with the path to
            // preview.
            Part.Do("pick /tmp/picked.png");
            Assert.Contains("WallpaperView image /tmp/picked.png", Part.Tree);
        }

        [Fact]
        public void ResizeRecomputesHowManyIconsFit()
        {
            Start();
            // At 1000 by 600 only two icons fit beside the arrows and folder; at 1920 by 1080 six
            // fit again.
            Part.Do("resize 1000 600");
            Assert.Equal(2, Part.Count(Icon));
            Assert.Contains("res/images/light/next.png", Part.Tree);
            Part.Do("resize 1920 1080");
            Assert.Equal(6, Part.Count(Icon));
        }
    }
}
