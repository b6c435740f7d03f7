/*
 * Declares an internal class with only an empty constructor.
 */
namespace SettingBluetooth.Controller
{
    internal class ViewController
    {
        public ViewController()
        {
        }
    }
}
