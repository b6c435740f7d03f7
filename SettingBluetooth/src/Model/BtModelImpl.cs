/*
 * Wraps the static BluetoothAdapter in one lazily made instance whose constructor subscribes to
 * the adapter's state and discovery events. Enable and Disable announce Activating or Deactivating
 * first and then call the adapter. The adapter's StateChanged later gives Activated or
 * Deactivated, and an enabled radio also causes each bonded device to be reported. Discovery
 * events map Started to Searching, Found to a device event, and Finished to Searched. Each device
 * is passed on as a new BtDevice built from its address, with its state set.
 */
using System;
using Tizen.Network.Bluetooth;

namespace SettingBluetooth.Model
{
    /// <summary>
    /// Turns the platform adapter's state and discovery events into BtOperationState changes, and
    /// reports bonded devices as Paired once the radio is on and discovered ones as Idle.
    /// </summary>
    internal class BtModelImpl
    {
        /// <summary>
        /// Made on the first read of Instance and then kept, so its handlers stay attached to the
        /// adapter's static events.
        /// </summary>
        private static BtModelImpl instance;

        internal event EventHandler<BtOperationStateChangedEventArgs> OperationStateChanged;

        internal event EventHandler<BtDeviceChangedEventArgs> DeviceChanged;

        /// <summary>
        /// Private, so Instance is the only way in. Because the handlers are subscribed here, they
        /// are in place from the first use of Instance, and nothing here removes them.
        /// </summary>
        private BtModelImpl()
        {
            BluetoothAdapter.StateChanged += AdapterStateChanged;
            BluetoothAdapter.DiscoveryStateChanged += AdapterDiscoveryStateChanged;
        }

        internal static BtModelImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BtModelImpl();
                }
                return instance;
            }
        }

        internal bool IsEnabled
        {
            get
            {
                return BluetoothAdapter.IsBluetoothEnabled;
            }
        }

        internal bool IsScanning
        {
            get
            {
                return BluetoothAdapter.IsDiscoveryInProgress;
            }
        }

        internal void Enable()
        {
            // Raised before the adapter call, so listeners see Activating ahead of the Activated
            // that AdapterStateChanged raises.
            RaiseOperationStateChanged(BtOperationState.Activating);
            BluetoothAdapter.Enable();
        }

        internal void Disable()
        {
            RaiseOperationStateChanged(BtOperationState.Deactivating);
            BluetoothAdapter.Disable();
        }

        internal void StartDiscovery()
        {
            BluetoothAdapter.StartDiscovery();
        }

        internal void StopDiscovery()
        {
            BluetoothAdapter.StopDiscovery();
        }

        private void AdapterStateChanged(object sender, StateChangedEventArgs e)
        {
            if (e.BTState == BluetoothState.Enabled)
            {
                RaiseOperationStateChanged(BtOperationState.Activated);
                // Bonded devices are reported on each Enabled event, so enabling twice reports
                // them twice.
                foreach (BluetoothDevice device in BluetoothAdapter.GetBondedDevices())
                {
                    RaiseDeviceChanged(device, BtDeviceState.Paired);
                }
            }
            else
            {
                RaiseOperationStateChanged(BtOperationState.Deactivated);
            }
        }

        private void AdapterDiscoveryStateChanged(object sender, DiscoveryStateChangedEventArgs e)
        {
            switch (e.DiscoveryState)
            {
                case BluetoothDeviceDiscoveryState.Started:
                    RaiseOperationStateChanged(BtOperationState.Searching);
                    break;
                case BluetoothDeviceDiscoveryState.Found:
                    RaiseDeviceChanged(e.DeviceFound, BtDeviceState.Idle);
                    break;
                case BluetoothDeviceDiscoveryState.Finished:
                    RaiseOperationStateChanged(BtOperationState.Searched);
                    break;
            }
        }

        private void RaiseOperationStateChanged(BtOperationState state)
        {
            OperationStateChanged?.Invoke(this, new BtOperationStateChangedEventArgs(state));
        }

        private void RaiseDeviceChanged(BluetoothDevice device, BtDeviceState state)
        {
            // Only the address is carried over; the platform device's name is not passed to
            // listeners.
            BtDevice btDevice = new BtDevice(device.Address);
            btDevice.DeviceState = state;
            DeviceChanged?.Invoke(this, new BtDeviceChangedEventArgs(btDevice));
        }
    }
}
