/*
 * Turns UI input into Bluetooth model calls. The switch handler enables or disables Bluetooth only
 * when the requested state differs from IsEnabled, and the scan button starts or stops discovery
 * depending on IsScanning. The UI changes that follow come later through the model's events, which
 * BtMainView handles.
 */
using Tizen.NUI.Components;

using SettingBluetooth.Model;

namespace SettingBluetooth.Controller
{
    internal static class AdapterController
    {
        internal static void OnOffSwitchSelectedChanged(object obj, SelectedChangedEventArgs ev)
        {
            Tizen.Log.Debug(Program.LogTag, $"OnOffSwitchSelectedChanged. IsSelected: {ev.IsSelected.ToString()}, isEnabled: {BtModel.IsEnabled.ToString()}");

            if (ev.IsSelected && (!BtModel.IsEnabled))
            {
                Tizen.Log.Info(Program.LogTag, "Enable BT");
                BtModel.Enable();
            }
            else if ((!ev.IsSelected)  && BtModel.IsEnabled)
            {
                Tizen.Log.Info(Program.LogTag, "Disable BT");
                BtModel.Disable();
            }
            else
            {
                // Reached when the switch already matches the model, for example a switch selected
                // while Bluetooth is enabled; no model call is made.
                Tizen.Log.Error(Program.LogTag, $"Invalid state");
            }
        }

        internal static void ScanButtonClicked(object obj, ClickedEventArgs ev)
        {
            Tizen.Log.Debug(Program.LogTag, $"OnOffSwitchSelectedChanged. IsScanning: {BtModel.IsScanning.ToString()}");
            if (BtModel.IsScanning)
            {
                Tizen.Log.Info(Program.LogTag, $"Stop discovery");
                BtModel.StopDiscovery();
            }
            else
            {
                Tizen.Log.Info(Program.LogTag, $"Start discovery");
                BtModel.StartDiscovery();
            }
        }
    }
}
