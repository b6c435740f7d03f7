/*
 * Copies list selection onto Device objects. Devices that leave the selection get Connected
 * cleared, and devices that enter it get Connected and Registered set.
 */
using Tizen.NUI.Components;

using SettingBluetooth.Model;

namespace SettingBluetooth.Controller
{
    internal static class DeviceController
    {
        internal static void DeviceViewSelectionChanged(object obj, SelectionChangedEventArgs ev)
        {
            Tizen.Log.Debug(Program.LogTag, $"DeviceViewSelectionChanged");

            foreach (var selection in ev.PreviousSelection)
            {
                // The loop stops at the first null entry, so entries after a null are not
                // processed.
                if (selection == null)
                {
                    break;
                }

                var device = selection as Device;
                if (device != null)
                {
                    device.Connected = false;
                }
            }

            foreach (var selection in ev.CurrentSelection)
            {
                if (selection == null)
                {
                    break;
                }

                var device = selection as Device;
                if (device != null)
                {
                    Tizen.Log.Debug(Program.LogTag, $"Name: {device.Name}");
                    device.Connected = true;
                    device.Registered = true;
                }
            }
        }
    }
}
