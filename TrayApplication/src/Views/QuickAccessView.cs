using System.Collections;
using System.Collections.Generic;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;
using static Tizen.NUI.GraphicsTypeExtensions;
using TrayApplication.Common;
using TrayApplication.Models;
using TrayApplication.ViewModels;

namespace TrayApplication.Views
{
    /// <summary>
    /// Tray row of icon buttons, one per item in AppList; each button binds to its item's IconUrl
    /// and AppSelectCommand.
    /// </summary>
    public class QuickAccessView : View
    {
        private const int QuickAccessViewHeight = 124;
        private const int IconSize = 76;

        private List<Button> defaultButtons;
        private IEnumerable appList;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickAccessView"/> class.
        /// </summary>
        public QuickAccessView()
        {
            Name = "QuickAccessView";
            WidthSpecification = LayoutParamPolicies.MatchParent;
            HeightSpecification = QuickAccessViewHeight.SpToPx();
            CornerRadius = new Vector4(0, 0, 20, 20);
            // Buttons sit in a single centered horizontal row with 16 sp between them.
            Layout = new LinearLayout
            {
                LinearOrientation = LinearLayout.Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                CellPadding = new Size2D(16, 0).SpToPx(),
            };
            defaultButtons = new List<Button>();
            Tizen.Log.Info(Globals.LogTag, "QuickAccessView");
        }


        /// <summary>
        /// On change, the old list is cleared before the new one is taken, so a shared
        /// List&lt;object&gt; passed in again by a view model is emptied here. The old value must
        /// be a List&lt;object&gt; or the cast throws.
        /// </summary>
        public static readonly BindableProperty AppListProperty =
            BindableProperty.Create(nameof(AppList), typeof(IEnumerable), typeof(QuickAccessView), default(IEnumerable), BindingMode.OneWay, propertyChanged: (bindable, oldvalue, newValue) =>
            {
                var control = (QuickAccessView)bindable;
                if (oldvalue != newValue)
                {
                    if (oldvalue != null)
                    {
                        ((List<object>)oldvalue).Clear();
                    }
                    // A null new value keeps the previous appList, and UpdateButtons then rebuilds
                    // from that.
                    if (newValue != null)
                    {
                        control.appList = (IEnumerable)newValue;
                    }
                    control.UpdateButtons();
                }
            }, defaultValueCreator: bindable => ((QuickAccessView)bindable).appList);

        public IEnumerable AppList
        {
            get => (IEnumerable)GetValue(AppListProperty);
            set => SetValue(AppListProperty, value);
        }

        /// <summary>
        /// Initializes new instance of Button.
        /// This is only for the buttons
        /// </summary>
        private Button CreateNewButton()
        {
            return new Button(new ButtonStyle()
            {
                Icon = new ImageViewStyle()
                {
                    MaximumSize = new Size2D(IconSize.SpToPx(), IconSize.SpToPx()),
                },
                IsEnabled = true,
                IsSelectable = true,
            })
            {
                WidthSpecification = IconSize.SpToPx(),
                HeightSpecification = IconSize.SpToPx(),
            };
        }

        /// <summary>
        /// Updates the buttons when AppsViewModel updates i.e. apps are changed
        /// </summary>
        private void UpdateButtons()
        {
            foreach (var button in defaultButtons)
            {
                Remove(button);
                button.Dispose();
            }
            defaultButtons.Clear();

            // appList must not be null here; the default value is null, so setting AppList to null
            // first would throw.
            foreach (var app in appList)
            {
                var newButton = CreateNewButton();

                Add(newButton);
                defaultButtons.Add(newButton);

                // The binding context is set after Add, so the icon and command bindings resolve
                // against this item.
                newButton.BindingContext = app;
                newButton.Icon.SetBinding(ImageView.ResourceUrlProperty, nameof(AppInfoModel.IconUrl));
                // The command is bound by name, so each item must expose a property called
                // AppSelectCommand.
                newButton.SetBinding(Button.CommandProperty, "AppSelectCommand");
                Log.Info(Globals.LogTag, "Buttons Added");
            }
        }

        /// <summary>
        /// This function is called when the remove mode is toggled
        /// </summary>
        public void OnRemoveModeToggled(bool removeMode)
        {
            // In remove mode the buttons stop taking input and the whole row dims to 40% opacity.
            if (removeMode)
            {
                DisableButtons();
                Opacity = 0.4f;
            }
            else
            {
                EnableButtons();
                Opacity = 1.0f;
            }
        }

        private void DisableButtons()
        {
            foreach (var button in defaultButtons)
            {
                button.IsEnabled = false;
                button.IsSelectable = false;
            }
        }

        private void EnableButtons()
        {
            foreach (var button in defaultButtons)
            {
                button.IsEnabled = true;
                button.IsSelectable = true;
            }
        }

        /// <summary>
        /// Called when the view is disposed
        /// </summary>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            // The current buttons are removed and disposed here only on explicit disposal; UpdateButtons
            // disposes the ones it replaces. defaultButtons is then set to null, so no other member
            // that walks the list may be called afterwards.
            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resourceas here.
                while (defaultButtons.Count > 0)
                {
                    var item = defaultButtons[0];
                    defaultButtons.RemoveAt(0);
                    Remove(item);
                    item.Dispose();
                }

                defaultButtons.Clear();
                defaultButtons = null;
            }
            Tizen.Log.Info(Globals.LogTag, "QuickAccessView Dispose");

            // You must call base.Dispose(type) just before exit.
            base.Dispose(type);
        }

        /// <summary>
        /// Deletes the view
        /// </summary>
        public void DeleteView()
        {
            Dispose();
        }
    }
}
