/*
 * Defines the Bluetooth state enums, a device record, the event argument types and a static
 * BtModel that passes each property, call and event subscription on to BtModelImpl.Instance. The
 * view and the controllers use only BtModel: the controllers call Enable, Disable and the
 * discovery methods, and the view subscribes to OperationStateChanged and DeviceChanged to learn
 * the results.
 */
using System;


namespace SettingBluetooth.Model
{
    public enum BtDeviceState
    {
        Idle,
        Pairing,
        Unpairing,
        Paired,
        Connecting,
        Connected,
        Disconnecting,
        ServiceSearching,
    }

    /// <summary>
    /// Carries an address and a state. DeviceState starts as Idle, the enum's default value, so
    /// BtMainView takes its Idle branch for a device unless the state is set.
    /// </summary>
    public class BtDevice
    {
        internal string RemoteDeviceAddress;
        internal BtDeviceState DeviceState;


        internal BtDevice(string address)
        {
            RemoteDeviceAddress = address;
        }

        internal static void Pair()
        {
        }

        internal static void Unpair()
        {
        }

        internal static void ConnectAudio()
        {
        }

        internal static void DisConnectAudio()
        {
        }

        internal static void ConnectHid()
        {
        }

        internal static void DisConnectHid()
        {
        }
    }

    public enum BtOperationState
    {
        Deactivated,
        Deactivating,
        Activated,
        Activating,
        Searching,
        Searched,
        Pairing,
        Connecting,
    }

    internal class BtOperationStateChangedEventArgs : EventArgs
    {
        internal BtOperationState OperationState;

        internal BtOperationStateChangedEventArgs(BtOperationState state)
        {
            OperationState = state;
        }
    }

    internal class BtDeviceChangedEventArgs : EventArgs
    {
        internal BtDevice btDevice;

        internal BtDeviceChangedEventArgs(BtDevice device)
        {
            btDevice = device;
        }
    }

    internal static class BtModel
    {
        internal static bool IsEnabled
        {
            get
            {
                return BtModelImpl.Instance.IsEnabled;
            }
        }

        internal static bool IsScanning
        {
            get
            {
                return BtModelImpl.Instance.IsScanning;
            }
        }

        internal static void Enable()
        {
            BtModelImpl.Instance.Enable();
        }

        internal static void Disable()
        {
            BtModelImpl.Instance.Disable();
        }

        internal static void StartDiscovery()
        {
            BtModelImpl.Instance.StartDiscovery();
        }

        internal static void StopDiscovery()
        {
            BtModelImpl.Instance.StopDiscovery();
        }


        /// <summary>
        /// The add and remove accessors pass straight through, so the handler list lives on
        /// BtModelImpl.Instance. Unsubscribing through BtModel therefore removes the handler from
        /// that same instance.
        /// </summary>
        internal static event EventHandler<BtOperationStateChangedEventArgs> OperationStateChanged
        {
            add
            {
                BtModelImpl.Instance.OperationStateChanged += value;
            }
            remove
            {
                BtModelImpl.Instance.OperationStateChanged -= value;
            }
        }

        internal static event EventHandler<BtDeviceChangedEventArgs> DeviceChanged
        {
            add
            {
                BtModelImpl.Instance.DeviceChanged += value;
            }
            remove
            {
                BtModelImpl.Instance.DeviceChanged -= value;
            }
        }
    }
}
