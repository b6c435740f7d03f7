/*
 * Drives the tray application end to end through the Part harness. Each test seeds an app list and
 * generated PNG icons, starts Program and replays launches. It then taps, long-presses, resizes or
 * switches theme, and asserts on the rendered tree text and the log. Tests compare the positions
 * Part.Find returns, so ordering checks follow node order in the tree. Start(false) keeps the
 * state of an earlier run, so launch counts carry over.
 */
using System.IO;
using BigGustave;
using Tizen.NUI;
using TrayApplication;
using TrayApplication.Core;
using Xunit;

namespace Tests
{
    public class TrayApplicationTests
    {
        /// <summary>
        /// One app per line as id, name and icon file; the three org.tizen entries back the quick
        /// access buttons and reuse clock.png.
        /// </summary>
        private const string Apps =
            "org.tizen.homescreen,Home,$DIR/clock.png\norg.tizen.settings,Settings,$DIR/clock.png\norg.tizen.volume,Volume,$DIR/clock.png\n" +
            "org.example.camera,Camera,$DIR/camera.png\norg.example.gallery,Gallery,$DIR/gallery.png\n" +
            "org.example.music,Music,$DIR/music.png\norg.example.clock,Clock,$DIR/clock.png\norg.example.mail,Mail,$DIR/mail.png\n";

        /// <summary>
        /// Text the tree shows for each app button, used with Part.Count to see how many the row
        /// holds.
        /// </summary>
        private const string AppButton = "Button background";

        /// <summary>An 8x8 icon in horizontal bands, one a colour, as many rows each as its count.</summary>
        private static void Icon(string name, params (byte r, byte g, byte b, int rows)[] bands)
        {
            // Eight by eight with alpha; the bands in each call add up to eight rows (camera is 4
            // + 4), so every pixel is set.
            PngBuilder builder = PngBuilder.Create(8, 8, true);
            int y = 0;
            foreach (var band in bands)
            {
                // y is not reset per band, so each band starts on the row where the previous one
                // ended.
                for (int end = y + band.rows; y < end; y++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        builder.SetPixel(band.r, band.g, band.b, x, y);
                    }
                }
            }
            using FileStream file = File.Create(Path.Combine(Part.Dir, name + ".png"));
            builder.Save(file);
        }

        private static void Start(bool newState = true, params string[] launches)
        {
            // Only a fresh state rewrites the app list and icons; Start(false) restarts over the
            // stored state.
            if (newState)
            {
                Part.NewState("TIZEN_APPS", Apps);
                Icon("camera", (230, 40, 40, 4), (40, 40, 160, 4));
                Icon("gallery", (230, 40, 40, 4), (200, 190, 180, 2), (70, 60, 55, 2));
                Icon("music", (250, 130, 200, 4), (120, 20, 90, 4));
                Icon("clock", (40, 200, 60, 8));
                Icon("mail", (120, 110, 100, 4), (60, 120, 230, 4));
            }
            Part.Start(typeof(Program), (typeof(AppScoreDataBase), "OnDatabaseUpdate"));
            foreach (string id in launches)
            {
                // Each launch counts toward an app's score, so repeating an id ranks it higher.
                AppLauncher.LaunchApplication(id);
            }
        }

        [Fact]
        public void StartShowsMostUsedAppsThenAppsAndTheQuickAccessRow()
        {
            Start(true, "org.example.mail", "org.example.camera", "org.example.mail");
            // Second start without new state: mail, launched twice, must still come before camera,
            // launched once.
            Start(false);
            Assert.Equal(3, Part.Count(AppButton));
            Assert.True(Part.Find("mail.png") < Part.Find("camera.png"));
            Assert.True(Part.Find("camera.png") < Part.Find("light/apps.png"));
            Assert.True(Part.Find("light/apps.png") < Part.Find("light/home.png"));
            Assert.True(Part.Find("light/home.png") < Part.Find("light/settings.png"));
            Assert.True(Part.Find("light/settings.png") < Part.Find("light/volume.png"));
            Assert.True(Part.Find("light/volume.png") < Part.Find("light/back.png"));
            Assert.Contains("ApplicationView background #FAFAFAFF", Part.Tree);
            Assert.Contains("QuickAccessView background #EEEFF1FF", Part.Tree);
        }

        [Fact]
        public void QuickAccessButtonsLaunchTheirAppsAndBackSendsTheKey()
        {
            Start();
            Part.Tap("light/home.png");
            Part.Tap("light/settings.png");
            Part.Tap("light/volume.png");
            Part.Tap("light/back.png");
            string log = Part.Log.ToString();
            // Home is launched with the main operation, while settings and volume use the default
            // one.
            Assert.Contains("launched org.tizen.homescreen (http://tizen.org/appcontrol/operation/main)", log);
            Assert.Contains("launched org.tizen.settings (http://tizen.org/appcontrol/operation/default)", log);
            Assert.Contains("launched org.tizen.volume (http://tizen.org/appcontrol/operation/default)", log);
            Assert.Contains("XF86Back down", log);
            Assert.Contains("XF86Back up", log);
        }

        [Fact]
        public void AppButtonLaunchesItsAppAndAnUninstalledOneIsOnlyLogged()
        {
            Start(true, "org.example.camera");
            Part.Tap("camera.png");
            Assert.Contains("launched org.example.camera", Part.Log.ToString());
            // The tap reports true, but the launch for this button only logs App not found and the
            // button stays in the tree.
            Assert.True(Part.Tap("light/apps.png"));
            Assert.Contains("App not found", Part.Log.ToString());
            Assert.Contains("light/apps.png", Part.Tree);
        }

        [Fact]
        public void LaunchRaisesTheScoreAndRebuildsTheRowMostUsedFirst()
        {
            Start(true, "org.example.camera");
            Part.Tap("light/home.png");
            Part.Tap("light/home.png");
            // Home launches org.tizen.homescreen, whose icon is clock.png; two taps give it a
            // score of 2 against camera's 1, so clock.png moves first.
            Assert.True(Part.Find("clock.png") < Part.Find("camera.png"));
            Assert.Equal(3, Part.Count(AppButton));
        }

        [Fact]
        public void RemoveModeDimsQuickAccessAndItsControlLowersTheScore()
        {
            Start(true, "org.example.camera", "org.example.mail");
            Assert.Equal(0, Part.Count("Button \"-\""));
            // A long press on an app icon enters remove mode.
            Part.Do("longpress " + Part.Find("camera.png"));
            Assert.Contains("QuickAccessView background #EEEFF1FF opacity 0.4", Part.Tree);
            // Each of the three app buttons gets a minus control, and quick access taps do nothing
            // meanwhile.
            Assert.Equal(3, Part.Count("Button \"-\""));
            Part.Tap("light/home.png");
            Assert.DoesNotContain("launched org.tizen.homescreen", Part.Log.ToString());

            // The node right after camera's icon is its minus control; tapping it drops camera
            // from the row.
            Part.Do("tap " + (Part.Find("camera.png") + 1));
            Assert.DoesNotContain("camera.png", Part.Tree);
            Assert.Equal(2, Part.Count("Button \"-\""));

            // A second long press leaves remove mode and clears the dimming.
            Part.Do("longpress " + Part.Find("mail.png"));
            Assert.Equal(0, Part.Count("Button \"-\""));
            Assert.DoesNotContain("opacity", Part.Tree);
        }

        [Fact]
        public void IconBackgroundComesFromItsColoursOrTheDefaultGradient()
        {
            Start(true, "org.example.camera", "org.example.clock");
            // The gradient node sits just before the icon. Camera's bands (230,40,40) and
            // (40,40,160) give #E62828FF and #2828A0FF, while clock's single band falls back to
            // the default image.
            Assert.Equal(Part.Find("GRADIENT #E62828FF #2828A0FF") + 1, Part.Find("camera.png"));
            Assert.Equal(Part.Find("IMAGE res/images/default_gradient.png") + 1, Part.Find("clock.png"));
        }

        [Fact]
        public void MutedSwatchPairComesBeforeTheVibrantColours()
        {
            Start(true, "org.example.gallery");
            // Gallery's first band is the red one, yet the gradient takes the light and dark bands
            // (200,190,180) and (70,60,55).
            Assert.Equal(Part.Find("GRADIENT #C8BEB4FF #463C37FF") + 1, Part.Find("gallery.png"));
        }

        [Fact]
        public void ThemeChangeSwitchesColoursAndIcons()
        {
            Start();
            Part.Do("theme org.tizen.default-dark-theme");
            Assert.Contains("ApplicationView background #1E1E1EFF", Part.Tree);
            Assert.Contains("QuickAccessView background #16131AFF", Part.Tree);
            Assert.Contains("dark/apps.png", Part.Tree);
            Assert.Contains("dark/back.png", Part.Tree);
            Assert.DoesNotContain("light/", Part.Tree);
        }

        [Fact]
        public void PortraitHoldsFourAppsAndLandscapeSix()
        {
            // Six launched apps fill the landscape row.
            Start(true, "org.example.camera", "org.example.gallery", "org.example.music", "org.example.clock",
                "org.example.mail", "org.tizen.homescreen");
            Assert.Equal(6, Part.Count(AppButton));
            // A window taller than wide holds four app buttons, and the apps icon remains.
            Part.Do("resize 600 1000");
            Assert.Equal(4, Part.Count(AppButton));
            Assert.Contains("light/apps.png", Part.Tree);
            Part.Do("resize 1000 600");
            Assert.Equal(6, Part.Count(AppButton));
        }
    }
}
