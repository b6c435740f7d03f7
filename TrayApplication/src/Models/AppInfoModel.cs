/*
 * Holds one tray button's bindable state: its name, application ID, icon URL, select command and
 * background visual map. Selecting a model named "back" calls InputGeneratorBase, which the
 * three-argument constructor sets up; any other name launches its ApplicationId through
 * AppLauncher. SetExtractedBackground loads the icon pixels, builds a palette and picks two stop
 * colors. It then sets IconBackground to a vertical gradient, or to a default image visual when
 * fewer than two colors are found. The finalizer disposes the visuals and the background map.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Tizen;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Binding;
using TrayApplication.Common;
using TrayApplication.Core;

namespace TrayApplication.Models
{
    internal class AppInfoModel : PropertyNotifier
    {
        private ImageVisual defaultVisual;
        private GradientVisual gradientVisual;

        private string iconUrl;
        private PropertyMap iconBackground;
        private ICommand appSelectCommand;

        /// <summary>
        /// Only this constructor sets ApplicationId and AppSelectCommand. A model named "back" also
        /// initializes InputGeneratorBase here, before OnAppSelect can call it.
        /// </summary>
        public AppInfoModel(string name, string applicationId, string url)
        {
            Name = name;
            ApplicationId = applicationId;
            IconUrl = url;
            AppSelectCommand = new Command(OnAppSelect);

            if (Name == "back")
            {
                InputGeneratorBase.InitInputGenerator();
            }
        }

        /// <summary>
        /// Leaves ApplicationId and AppSelectCommand null, so a button bound to such a model gets
        /// no command.
        /// </summary>
        public AppInfoModel(string name, string url)
        {
            Name = name;
            IconUrl = url;
        }

        public string Name { get; internal set; }

        public string ApplicationId { get; internal set; }

        public string IconUrl
        {
            get => iconUrl;
            set => SetProperty(ref iconUrl, value);
        }

        /// <summary>
        /// Holds the OutputVisualMap of whichever visual SetExtractedBackground chose; the
        /// finalizer disposes it.
        /// </summary>
        public PropertyMap IconBackground
        {
            get => iconBackground;
            set => SetProperty(ref iconBackground, value);
        }

        public ICommand AppSelectCommand
        {
            get => appSelectCommand;
            set => SetProperty(ref appSelectCommand, value);
        }

        /// <summary>
        /// This function is called when the button is clicked
        /// </summary>
        /// <param name="selectedItem"></param>
        private void OnAppSelect(object selectedItem)
        {
            // The name, not the ID, picks the branch, so the quick access "back" model works with
            // an empty ApplicationId.
            if (Name == "back")
            {
                InputGeneratorBase.OnKeyEvent();
            }
            else
            {
                AppLauncher.LaunchApplication(ApplicationId);
            }
        }

        /// <summary>
        /// Sets the default visual incase there are errors while extracting the color
        /// </summary>
        private void SetDefaultImageVisual()
        {
            defaultVisual = new ImageVisual()
            {
                URL = Resources.GetImagePath() + "default_gradient.png"
            };
        }

        /// <summary>
        /// Sets the gradient visual with the radial gradient effect
        /// </summary>
        private void SetGradientVisual(PropertyArray stopColor)
        {
            // The gradient runs along the vertical axis from (0, -1) to (0, 1). Pad spreading
            // fills the area beyond the end points with the end colors.
            gradientVisual = new GradientVisual()
            {
                StartPosition = new Vector2(0.0f, -1.0f),
                EndPosition = new Vector2(0.0f, 1.0f),
                StopColor = stopColor,
                SpreadMethod = GradientVisualSpreadMethodType.Pad
            };
        }

        /// <summary>
        /// Gets the individual stop colors for the gradient visual
        /// </summary>
        /// <returns>PropertyArray with the 2 PropertyValue of RGB for stop colors </returns>
        private PropertyArray GetGradientStopColors(Palette palette)
        {
            // An empty array is returned when the palette is null. The caller treats any result
            // with fewer than two entries as a failure.
            PropertyArray array = new PropertyArray();

            if (palette == null)
            {
                Log.Error(Globals.LogTag, @"Color palette from background is null");

                return array;
            }

            // Pairs are tried in order: light and dark muted, then light and dark vibrant, then
            // muted and vibrant. The first pair with both swatches present is used, with the
            // lighter color pushed first.
            Palette.Swatch swatch = palette.GetLightMutedSwatch();
            Palette.Swatch darkSwatch = palette.GetDarkMutedSwatch();

            if (swatch != null && darkSwatch != null)
            {
                array.PushBack(new PropertyValue(swatch.GetRgb()));
                array.PushBack(new PropertyValue(darkSwatch.GetRgb()));
                return array;
            }

            swatch = palette.GetLightVibrantSwatch();
            darkSwatch = palette.GetDarkVibrantSwatch();

            if (swatch != null && darkSwatch != null)
            {
                array.PushBack(new PropertyValue(swatch.GetRgb()));
                array.PushBack(new PropertyValue(darkSwatch.GetRgb()));
                return array;
            }

            swatch = palette.GetMutedSwatch();
            darkSwatch = palette.GetVibrantSwatch();

            if (swatch != null && darkSwatch != null)
            {
                array.PushBack(new PropertyValue(swatch.GetRgb()));
                array.PushBack(new PropertyValue(darkSwatch.GetRgb()));
                return array;
            }

            // As a last resort, the first two non-null swatches are taken in the palette's own
            // order. The count check before each push stops at two; if the palette has fewer,
            // fewer remain.
            IReadOnlyCollection<Palette.Swatch> swatches = palette.GetSwatches();

            foreach (Palette.Swatch item in swatches)
            {
                if (array.Count() >= 2)
                {
                    return array;
                }

                if (item != null)
                {
                    array.PushBack(new PropertyValue(item.GetRgb()));
                }
            }

            return array;
        }

        /// <summary>
        /// Extracts Palette of colors from the icon information and sets the gradient visual
        /// </summary>
        /// <param name="path">Path to the icon</param>
        public void SetExtractedBackground(string path)
        {
            Log.Debug(Globals.LogTag, @"Path for the color image thumbnail" + path);

            using PixelBuffer pixels = ImageLoader.LoadImageFromFile(path);

            Palette palette = null;
            try
            {
                palette = Palette.Generate(pixels);
            }
            catch (System.ArgumentNullException ex)
            {
                Log.Error(Globals.LogTag, @"ArgumentNullException: " + ex.Message);
            }

            PropertyArray array = GetGradientStopColors(palette);

            if (array.Count() < 2)
            {
                Log.Info(Globals.LogTag, @"Palette or palatte values not valid, adding default gradient");
                SetDefaultImageVisual();
                IconBackground = defaultVisual.OutputVisualMap;
            }
            else
            {
                Log.Info(Globals.LogTag, @"setting palette color");
                SetGradientVisual(array);
                IconBackground = gradientVisual.OutputVisualMap;
            }
        }

        /// <summary>
        /// Runs when the model is garbage collected and disposes the NUI visuals and the
        /// PropertyMap it holds.
        /// </summary>
        ~AppInfoModel()
        {
            Log.Info(Globals.LogTag, "Clearing NUI PropertyMap resources");

            defaultVisual?.Dispose();
            defaultVisual = null;

            gradientVisual?.Dispose();
            gradientVisual = null;

            IconBackground?.Dispose();
            IconBackground = null;
        }

    }
}
