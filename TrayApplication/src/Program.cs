/*
 * Starts the tray. It hooks the usage-score store to app launches, then builds the apps row and
 * the quick-access row, each with its own view model. The two rows are stacked vertically in the
 * main window. Remove-mode toggles from the apps row are forwarded to the quick-access row, and
 * each window resize refreshes the apps model.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using TrayApplication.Core;
using TrayApplication.ViewModels;
using TrayApplication.Views;

namespace TrayApplication
{
    /// <summary>
    /// The tray: the most-used apps row above the quick-access row, each bound to its view model.
    /// </summary>
    public class Program : NUIApplication
    {
        // The view model caps this by orientation: 6 in landscape, 4 in portrait.
        private const int AppsCount = 6;

        protected override void OnCreate()
        {
            base.OnCreate();
            // Subscribes the score store to app launches before any view or view model is built.
            AppScoreDataBase.InitDataBase();

            ApplicationViewModel applicationViewModel = new ApplicationViewModel(AppsCount);
            ApplicationView applicationView = new ApplicationView
            {
                BindingContext = applicationViewModel,
            };

            QuickAccessView quickAccessView = new QuickAccessView
            {
                BindingContext = new QuickAccessViewModel(),
            };
            // ApplicationView sets these same two bindings in its own constructor, so only the
            // quick-access view gets them here.
            quickAccessView.SetBinding(View.BackgroundColorProperty, "BackgroundColor");
            quickAccessView.SetBinding(QuickAccessView.AppListProperty, "ButtonsInfo");
            // Keeps the quick-access row in step with the apps row whenever remove mode flips.
            applicationView.RemoveModeToggled += quickAccessView.OnRemoveModeToggled;

            View trayView = new View
            {
                WidthSpecification = LayoutParamPolicies.MatchParent,
                Layout = new LinearLayout { LinearOrientation = LinearLayout.Orientation.Vertical },
            };
            trayView.Add(applicationView);
            trayView.Add(quickAccessView);

            Window window = Window.Instance;
            window.Add(trayView);
            // Each resize refreshes the apps model with the same cap, so turning between portrait
            // and landscape can change how many apps show.
            window.Resized += (sender, e) => applicationViewModel.UpdateViewModel(AppsCount);
        }

        private static void Main(string[] args)
        {
            new Program().Run(args);
        }
    }
}
