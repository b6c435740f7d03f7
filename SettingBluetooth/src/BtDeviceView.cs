/*
 * Keeps device lists as observable collections for a grouped list view: DeviceSource is the outer
 * collection of groups, and here it holds one DeviceCollection whose Title is the group header.
 * Callers add, find and remove devices by display name through DeviceSource, which passes each
 * call to that single group. Adding or removing raises the collection-changed notifications that a
 * bound view listens for.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SettingBluetooth
{
    public class DeviceCollection : ObservableCollection<Device>
    {
        private string title;
        public string Title
        {
            set
            {
                title = value;
                // Raises a property change so a bound header shows a title that is set after
                // creation.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
            }
            get
            {
                return title;
            }
        }

        public DeviceCollection(string groupTitle)
        {
            title = groupTitle;
        }

        public void AddDevice(string deviceName)
        {
            Add(new Device(deviceName));
        }

        public void RemoveDevice(string deviceName)
        {
            // Removes only the first device whose Name matches. The break must come right after
            // Remove, because changing the collection while enumerating it makes the enumerator
            // throw on its next step.
            foreach (var device in this)
            {
                if (device.Name == deviceName)
                {
                    Remove(device);
                    Tizen.Log.Info(Program.LogTag, $"device({deviceName}) removed");
                    break;
                }
            }
        }
    }

    public class DeviceSource : ObservableCollection<DeviceCollection>
    {
        private DeviceCollection collection;

        public DeviceSource()
        {
            Tizen.Log.Info(Program.LogTag, "DeviceSource created");

            collection = new DeviceCollection(res.locale.Resources.IDS_BT_BODY_AVAILABLE_DEVICES);
            Add(collection);
        }

        public void UpdateTitle(string title)
        {
            collection.Title = title;
        }

        public void AddDevice(string deviceName)
        {
            collection.AddDevice(deviceName);
        }

        public void RemoveDevice(string deviceName)
        {
            collection.RemoveDevice(deviceName);
        }

        public Device FindDevice(string deviceName)
        {
            foreach (var device in collection)
            {
                if (device.Name == deviceName)
                {
                    Tizen.Log.Info(Program.LogTag, $"Device({deviceName}) found");
                    return device;
                }
            }
            return null;
        }
    }
}
