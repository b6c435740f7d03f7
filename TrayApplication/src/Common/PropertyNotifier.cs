/*
 * SetProperty compares values with the type's default equality comparer. An equal value leaves
 * storage untouched and raises nothing, and the caller's member name fills propertyName when it is
 * omitted.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TrayApplication.Common
{
    /// <summary>
    /// Base of the models: SetProperty stores a changed value and raises PropertyChanged.
    /// </summary>
    internal class PropertyNotifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true only when the value changed, so a setter can run follow-up work just on
        /// real changes.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
