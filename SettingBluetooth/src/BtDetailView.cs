/*
 * Declares an internal class that has no members.
 */
namespace SettingBluetooth
{
    internal class BtDetailView
    {
    }
}
