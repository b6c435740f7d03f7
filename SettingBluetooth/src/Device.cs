/*
 * Holds the state shown in one device row: name, image URL, and connected and registered flags.
 * Each property setter stores the value and then raises PropertyChanged with that property's name.
 */
using System.ComponentModel;

namespace SettingBluetooth
{
    /// <summary>
    /// One row of a device list, made from its name; a bound row follows its changes.
    /// </summary>
    public class Device : INotifyPropertyChanged
    {
        private string name;
        private string imageUrl;
        private bool connected;
        private bool registered;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only the name is set here. ImageUrl stays null and both flags stay false until assigned,
        /// and no event is raised during construction.
        /// </summary>
        public Device(string deviceName)
        {
            name = deviceName;
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value, nameof(Name));
        }

        public string ImageUrl
        {
            get => imageUrl;
            set => SetProperty(ref imageUrl, value, nameof(ImageUrl));
        }

        public bool Connected
        {
            get => connected;
            set => SetProperty(ref connected, value, nameof(Connected));
        }

        public bool Registered
        {
            get => registered;
            set => SetProperty(ref registered, value, nameof(Registered));
        }

        /// <summary>
        /// There is no equality check: every assignment raises PropertyChanged, even when the new
        /// value equals the old one.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
