// Part of the stand-in for the Tizen platform: the Bluetooth radio. Its on/off state lives in
// TIZEN_STATE_DIR; its devices come from the file that TIZEN_BT_DEVICES names, one a line:
// "paired,ADDRESS,NAME" for a bonded device, "nearby,ADDRESS,NAME" for one that discovery finds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.Network.Bluetooth
{
    public enum BluetoothState
    {
        Disabled,
        Enabled,
    }

    public enum BluetoothDeviceDiscoveryState
    {
        Started,
        Finished,
        Found,
    }

    public class BluetoothDevice
    {
        internal BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; }

        public string Name { get; }
    }

    public class StateChangedEventArgs : EventArgs
    {
        internal StateChangedEventArgs(BluetoothState state)
        {
            BTState = state;
        }

        public BluetoothState BTState { get; }
    }

    public class DiscoveryStateChangedEventArgs : EventArgs
    {
        internal DiscoveryStateChangedEventArgs(BluetoothDeviceDiscoveryState state, BluetoothDevice device = null)
        {
            DiscoveryState = state;
            DeviceFound = device;
        }

        public BluetoothDeviceDiscoveryState DiscoveryState { get; }

        public BluetoothDevice DeviceFound { get; }
    }

    public static class BluetoothAdapter
    {
        public static event EventHandler<StateChangedEventArgs> StateChanged;

        public static event EventHandler<DiscoveryStateChangedEventArgs> DiscoveryStateChanged;

        public static bool IsBluetoothEnabled => Platform.ReadState("bluetooth") == "on";

        public static bool IsDiscoveryInProgress { get; private set; }

        public static void Enable()
        {
            Platform.WriteState("bluetooth", "on");
            StateChanged?.Invoke(null, new StateChangedEventArgs(BluetoothState.Enabled));
        }

        public static void Disable()
        {
            IsDiscoveryInProgress = false;
            Platform.WriteState("bluetooth", "off");
            StateChanged?.Invoke(null, new StateChangedEventArgs(BluetoothState.Disabled));
        }

        /// <summary>
        /// Returns the paired entries even while the radio is off, where Tizen throws.
        /// </summary>
        public static IEnumerable<BluetoothDevice> GetBondedDevices() => Devices("paired");

        /// <summary>
        /// Reports each nearby device as found; discovery then stays in progress until stopped.
        /// </summary>
        public static void StartDiscovery()
        {
            // Unlike Tizen, which throws when the radio is off and reports devices over time, this
            // stub reports every nearby device at once, and Finished comes only from
            // StopDiscovery.
            IsDiscoveryInProgress = true;
            DiscoveryStateChanged?.Invoke(null, new DiscoveryStateChangedEventArgs(BluetoothDeviceDiscoveryState.Started));
            foreach (BluetoothDevice device in Devices("nearby"))
            {
                DiscoveryStateChanged?.Invoke(null, new DiscoveryStateChangedEventArgs(BluetoothDeviceDiscoveryState.Found, device));
            }
        }

        public static void StopDiscovery()
        {
            IsDiscoveryInProgress = false;
            DiscoveryStateChanged?.Invoke(null, new DiscoveryStateChangedEventArgs(BluetoothDeviceDiscoveryState.Finished));
        }

        private static IEnumerable<BluetoothDevice> Devices(string kind) =>
            Platform.ReadList("TIZEN_BT_DEVICES", 3).Where(entry => entry[0] == kind)
                .Select(entry => new BluetoothDevice(entry[1], entry[2])).ToList();

        internal static void Reset()
        {
            StateChanged = null;
            DiscoveryStateChanged = null;
            IsDiscoveryInProgress = false;
        }
    }
}
