/*
 * Builds the Bluetooth settings page as a widget and keeps its device lists in step with the
 * Bluetooth model. OnCreate lays out a vertical view with an on/off switch row and subscribes to
 * the model's operation-state and device events. All UI state is held in static fields that every
 * instance shares. The Activated state adds the paired list, the searched list and a scan button;
 * Searching rebuilds the searched list; Searched restores its title and button text; Deactivated
 * removes them all. Device events replace the placeholder rows with device addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using SettingBluetooth.Controller;
using SettingBluetooth.Model;

namespace SettingBluetooth
{
    internal class BtMainView : Widget
    {
        /// <summary>
        /// These fields are static so the static event handlers can reach them; they point at the
        /// views built by whichever instance ran OnCreate last.
        /// </summary>
        private static ContentPage mainPage;
        private static View mainView;
        private static CollectionView pairedDeviceView;
        private static CollectionView searchedDeviceView;
        private static Button scanButton;
        private static BtOperationState operationState;
        private static DeviceSource searchedDevice;
        private static DeviceSource pairedDevice;

        public BtMainView()
        {
        }

        /// <summary>
        /// Builds a grouped, vertically scrolling list bound to source. Each group header shows a
        /// DeviceCollection's Title, and each row shows a Device's Name and ImageUrl with an "i"
        /// button. When fixHeight is false, HeightSpecification keeps its default instead of
        /// MatchParent.
        /// </summary>
        private static CollectionView CreateCollectionView(DeviceSource source, bool fixHeight = true)
        {
            CollectionView cview = new CollectionView()
            {
                ItemsSource = source,
                ItemsLayouter = new LinearLayouter(),
                ItemTemplate = new DataTemplate(() =>
                {
                    var item = new DefaultLinearItem()
                    {
                        WidthSpecification = LayoutParamPolicies.MatchParent,
                    };
                    item.Label.SetBinding(TextLabel.TextProperty, "Name");
                    item.Label.HorizontalAlignment = HorizontalAlignment.Begin;

                    item.Icon.SetBinding(ImageView.ResourceUrlProperty, "ImageUrl");
                    item.Icon.WidthSpecification = 40;
                    item.Icon.HeightSpecification = 40;

                    Button button = new Button() { Text = "i" };
                    button.WidthSpecification = 40;
                    button.Clicked += (obj, ev) =>
                    {
                        var button = (Button)obj;
                        // The click handler only logs. It gets the device name by casting the
                        // button's BindingContext to Device.
                        var device = button.BindingContext as Device;
                        Tizen.Log.Debug(Program.LogTag, $"Button clicked. Name: {device.Name}");
                    };

                    item.Extra = button;
                    return item;
                }),
                GroupHeaderTemplate = new DataTemplate(() =>
                {
                    var item = new DefaultTitleItem()
                    {
                        WidthSpecification = LayoutParamPolicies.MatchParent,
                    };
                    // This binding picks up the change notification that DeviceCollection.Title
                    // raises, so UpdateTitle calls reach the header.
                    item.Label.SetBinding(TextLabel.TextProperty, "Title");
                    item.Label.HorizontalAlignment = HorizontalAlignment.Begin;
                    return item;
                }),
                IsGrouped = true,
                ScrollingDirection = ScrollableBase.Direction.Vertical,
                WidthSpecification = LayoutParamPolicies.MatchParent,
                SelectionMode = ItemSelectionMode.Single,
            };

            if (fixHeight)
            {
                cview.HeightSpecification = LayoutParamPolicies.MatchParent;
            }

            // Row selection goes to DeviceController, which sets Connected on the devices that
            // enter and leave the selection.
            cview.SelectionChanged += DeviceController.DeviceViewSelectionChanged;

            return cview;
        }

        /// <summary>
        /// Builds a new source and list on every call, and needs mainView from OnCreate. Any paired
        /// list already shown stays in place unless RemoveAllView ran first.
        /// </summary>
        internal static void AddPairedDeviceView()
        {
            pairedDevice = new DeviceSource();
            pairedDeviceView = CreateCollectionView(pairedDevice, false);

            // Adds a placeholder row. BtModelDeviceChanged finds it by this exact text and removes
            // it when the first paired device arrives.
            pairedDevice.AddDevice("Paired device");
            // A new DeviceSource starts with the available-devices title, so the header is
            // switched to the paired-devices string here.
            pairedDevice.UpdateTitle(res.locale.Resources.IDS_BT_BODY_PAIRED_DEVICES);

            mainView.Add(pairedDeviceView);
        }

        internal static void AddSearchedDeviceView()
        {
            searchedDevice = new DeviceSource();
            searchedDeviceView = CreateCollectionView(searchedDevice);

            // This placeholder is matched by its exact text and removed when the first Idle device
            // is reported.
            searchedDevice.AddDevice("No devices found");

            mainView.Add(searchedDeviceView);

            // The scan button is created and added right after the searched list, so it sits below
            // the list and RemoveSearchedDeviceView removes both together.
            scanButton = new Button()
            {
                Text = res.locale.Resources.IDS_BT_SK_SCAN
            };
            scanButton.Clicked += AdapterController.ScanButtonClicked;
            mainView.Add(scanButton);
        }

        /// <summary>
        /// Needs AddSearchedDeviceView to have run first, because searchedDevice is null until
        /// then.
        /// </summary>
        internal static void UpdateSearchedViewTitle(string title)
        {
            searchedDevice.UpdateTitle(title);
        }

        internal static void UpdateScanButtonText(string text)
        {
            scanButton.Text = text;
        }

        internal static void RemoveSearchedDeviceView()
        {
            // The NUI view converts to a bool that is false when the field was never created, so
            // removal is skipped in that case.
            if (searchedDeviceView)
            {
                mainView.Remove(searchedDeviceView);
            }
            if (scanButton)
            {
                mainView.Remove(scanButton);
            }
        }

        internal static void RemoveAllView()
        {
            RemoveSearchedDeviceView();
            if (pairedDeviceView)
            {
                mainView.Remove(pairedDeviceView);
            }
        }

        private static void BtModelOperationStateChanged(object obj, BtOperationStateChangedEventArgs ev)
        {
            Tizen.Log.Debug(Program.LogTag, $"BtModelOperationStateChanged. OperationState: {ev.OperationState.ToString()}");

            // The transitional states (Deactivating, Activating, Pairing, Connecting) change
            // nothing on screen.
            switch (ev.OperationState)
            {
                case BtOperationState.Deactivated:
                    RemoveAllView();
                    break;
                case BtOperationState.Deactivating:
                    break;
                case BtOperationState.Activated:
                    // The paired list is added first, so in the vertical layout it appears above
                    // the searched list and scan button.
                    AddPairedDeviceView();
                    AddSearchedDeviceView();
                    break;
                case BtOperationState.Activating:
                    break;
                case BtOperationState.Searching:
                    // Each scan starts from a new source that holds only the placeholder row. The
                    // scan button is rebuilt too, then relabeled with the stop string.
                    RemoveSearchedDeviceView();
                    AddSearchedDeviceView();
                    UpdateSearchedViewTitle(res.locale.Resources.IDS_BT_BODY_SCANNING_FOR_DEVICES_ING);
                    UpdateScanButtonText(res.locale.Resources.IDS_BT_SK_STOP);
                    break;
                case BtOperationState.Searched:
                    // When discovery ends, the list title and the button label go back to their
                    // idle strings.
                    UpdateSearchedViewTitle(res.locale.Resources.IDS_BT_BODY_AVAILABLE_DEVICES);
                    UpdateScanButtonText(res.locale.Resources.IDS_BT_SK_SCAN);
                    break;
                case BtOperationState.Pairing:
                    break;
                case BtOperationState.Connecting:
                    break;
                default:
                    break;
            }
        }

        private static void BtModelDeviceChanged(object obj, BtDeviceChangedEventArgs ev)
        {
            Tizen.Log.Debug(Program.LogTag,
                    $"BtModelDeviceChanged. " +
                    $"Address: {ev.btDevice.RemoteDeviceAddress}, " +
                    $"State: {ev.btDevice.DeviceState.ToString()}");


            // Paired devices go to the paired list and Idle devices go to the searched list;
            // devices in any other state are only logged. A row shows the remote address, not a
            // name.
            if (ev.btDevice.DeviceState == BtDeviceState.Paired)
            {
                // The placeholder is removed only if it is present, so the first real device
                // replaces it and later devices are appended. If the same address is reported
                // twice, it gets two rows.
                if (pairedDevice.FindDevice("Paired device") != null)
                {
                    pairedDevice.RemoveDevice("Paired device");
                }

                pairedDevice.AddDevice(ev.btDevice.RemoteDeviceAddress);
            }
            else if (ev.btDevice.DeviceState == BtDeviceState.Idle)
            {
                if (searchedDevice.FindDevice("No devices found") != null)
                {
                    searchedDevice.RemoveDevice("No devices found");
                }

                searchedDevice.AddDevice(ev.btDevice.RemoteDeviceAddress);
            }
        }

        protected override void OnCreate(string contentInfo, Window window)
        {
            AppBar appBar = new AppBar()
            {
                Title = res.locale.Resources.IDS_BT_BODY_BLUETOOTH,
            };

            mainView = new View()
            {
                Layout = new LinearLayout()
                {
                    LinearOrientation = LinearLayout.Orientation.Vertical,
                    HorizontalAlignment = HorizontalAlignment.Center,
                },
                WidthSpecification = LayoutParamPolicies.MatchParent,
                HeightSpecification = LayoutParamPolicies.MatchParent
            };

            DefaultLinearItem item = new DefaultLinearItem()
            {
                WidthSpecification = LayoutParamPolicies.MatchParent,
                Text = res.locale.Resources.IDS_BT_BODY_BLUETOOTH,
            };
            item.Label.HorizontalAlignment = HorizontalAlignment.Begin;

            // The switch starts from the model's current IsEnabled value, and each toggle goes to
            // AdapterController.
            Switch onOffSwitch = new Switch() { IsSelected = BtModel.IsEnabled };
            onOffSwitch.SelectedChanged += AdapterController.OnOffSwitchSelectedChanged;

            item.Extra = onOffSwitch;

            mainView.Add(item);


            // Connect model events with handlers to update UI; the handlers are static, so a widget
            // created again drops the earlier subscription first and each event runs once.
            BtModel.OperationStateChanged -= BtModelOperationStateChanged;
            BtModel.OperationStateChanged += BtModelOperationStateChanged;
            BtModel.DeviceChanged -= BtModelDeviceChanged;
            BtModel.DeviceChanged += BtModelDeviceChanged;

            mainPage = new ContentPage()
            {
                AppBar = appBar,
                Content = mainView,
            };
            // The page becomes visible by being pushed onto the window's default navigator.
            window.GetDefaultNavigator().Push(mainPage);
        }
    }
}
