/*
 * Lays the most-used apps out as a centred horizontal row. The row is rebuilt each time a non-null
 * list reaches AppList through the ButtonsInfo binding. Each item is a vertical container holding
 * the app button first and the '-' control second; ToggleRemoveMode relies on that child order. A
 * single long-press detector serves every app button, so one long press anywhere flips the mode
 * for the whole row. The constructor binds by path against BindingContext, so nothing fills until
 * a view model is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;
using TrayApplication.Common;
using TrayApplication.Models;

namespace TrayApplication.Views
{
    /// <summary>
    /// Tray row of the most-used apps, bound to an ApplicationViewModel: each button shows its
    /// item's IconUrl over its IconBackground and runs its AppSelectCommand. A long press on an app
    /// toggles remove mode, in which each app shows a remove control that runs AppRemoveCommand.
    /// </summary>
    public class ApplicationView : View
    {
        /// <summary>
        /// Both sizes pass through SpToPx before use.
        /// </summary>
        private const int ApplicationViewHeight = 124;
        private const int IconSize = 76;

        /// <summary>
        /// One container per model, in list order; each one is removed and disposed on the next
        /// rebuild.
        /// </summary>
        private List<View> appItems;
        private IEnumerable appList;
        /// <summary>
        /// Kept across rebuilds, so items made while remove mode is on start with their remove
        /// control shown.
        /// </summary>
        private bool removeMode;
        private LongPressGestureDetector longPressDetector;

        /// <summary>
        /// Raised with the new state each time remove mode is turned on or off.
        /// </summary>
        public event Action<bool> RemoveModeToggled;

        public ApplicationView()
        {
            Name = "ApplicationView";
            WidthSpecification = LayoutParamPolicies.MatchParent;
            HeightSpecification = ApplicationViewHeight.SpToPx();
            // Only the top two corners are rounded.
            CornerRadius = new Vector4(20, 20, 0, 0);
            Layout = new LinearLayout
            {
                LinearOrientation = LinearLayout.Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                CellPadding = new Size2D(16, 0).SpToPx(),
            };
            appItems = new List<View>();
            longPressDetector = new LongPressGestureDetector();
            longPressDetector.Detected += (sender, e) => ToggleRemoveMode();

            // These paths resolve against BindingContext, which Program assigns in its object
            // initializer after this constructor has run.
            SetBinding(BackgroundColorProperty, "BackgroundColor");
            SetBinding(AppListProperty, "ButtonsInfo");
            SetBinding(AppRemoveCommandProperty, "AppRemoveCommand");
            Log.Info(Globals.LogTag, "ApplicationView");
        }

        public static readonly BindableProperty AppListProperty =
            BindableProperty.Create(nameof(AppList), typeof(IEnumerable), typeof(ApplicationView), default(IEnumerable), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (ApplicationView)bindable;
                // A null list is ignored, so the current buttons stay in place; only a non-null
                // list triggers a rebuild.
                if (newValue != null)
                {
                    control.appList = (IEnumerable)newValue;
                    control.UpdateButtons();
                }
            }, defaultValueCreator: bindable => ((ApplicationView)bindable).appList);

        public IEnumerable AppList
        {
            get => (IEnumerable)GetValue(AppListProperty);
            set => SetValue(AppListProperty, value);
        }

        public static readonly BindableProperty AppRemoveCommandProperty =
            BindableProperty.Create(nameof(AppRemoveCommand), typeof(ICommand), typeof(ApplicationView));

        public ICommand AppRemoveCommand
        {
            get => (ICommand)GetValue(AppRemoveCommandProperty);
            set => SetValue(AppRemoveCommandProperty, value);
        }

        /// <summary>
        /// Builds one item a model: the app's button and, shown only in remove mode, its remove control.
        /// </summary>
        private void UpdateButtons()
        {
            // Old items are removed from the row and disposed before new ones are built, so the
            // row always shows just the latest list.
            foreach (var item in appItems)
            {
                Remove(item);
                item.Dispose();
            }
            appItems.Clear();

            foreach (var app in appList)
            {
                var item = new View
                {
                    Layout = new LinearLayout { LinearOrientation = LinearLayout.Orientation.Vertical },
                };
                Add(item);
                appItems.Add(item);
                // Setting the context on the container lets the app button's bindings below read
                // this model's IconBackground, IconUrl and AppSelectCommand.
                item.BindingContext = app;

                var appButton = new Button
                {
                    WidthSpecification = IconSize.SpToPx(),
                    HeightSpecification = IconSize.SpToPx(),
                };
                item.Add(appButton);
                appButton.SetBinding(BackgroundProperty, nameof(AppInfoModel.IconBackground));
                appButton.Icon.SetBinding(ImageView.ResourceUrlProperty, nameof(AppInfoModel.IconUrl));
                appButton.SetBinding(Button.CommandProperty, nameof(AppInfoModel.AppSelectCommand));
                // Each rebuild attaches the new buttons to the same detector made in the
                // constructor.
                longPressDetector.Attach(appButton);

                var removeButton = new Button { Text = "-" };
                // The lambda captures this iteration's model, so each control removes its own app.
                // If no command is bound, the click does nothing.
                removeButton.Clicked += (sender, e) => AppRemoveCommand?.Execute(app);
                item.Add(removeButton);
                if (!removeMode)
                {
                    // Hidden rather than left out, so the remove control always sits at child
                    // index 1.
                    removeButton.Hide();
                }
            }
        }

        private void ToggleRemoveMode()
        {
            removeMode = !removeMode;
            Log.Info(Globals.LogTag, $"Remove mode: {removeMode}");
            foreach (var item in appItems)
            {
                if (removeMode)
                {
                    // Index 1 is the remove control that UpdateButtons adds after the app button.
                    item.GetChildAt(1).Show();
                }
                else
                {
                    item.GetChildAt(1).Hide();
                }
            }
            // Raised after every item has been updated, carrying the new state; Program forwards
            // it to the quick-access row.
            RemoveModeToggled?.Invoke(removeMode);
        }
    }
}
