/*
 * Tests the Bluetooth settings part by starting its program through Part with a device list file,
 * then tapping listed views and checking the view tree, BtModel's state and the log. Each Start
 * clears BtModelImpl's static instance, so Main builds a fresh model as a new process would.
 * Passing newState false keeps the previous state folder, so a radio state saved by one run is
 * read by the next.
 */
using System.Reflection;
using SettingBluetooth;
using SettingBluetooth.Model;
using Xunit;

namespace Tests
{
    public class SettingBluetoothTests
    {
        /// <summary>
        /// Each line is a kind, an address and a name. Both paired devices are listed as soon as
        /// the radio is on; the two nearby ones appear only after a scan.
        /// </summary>
        private const string Devices =
            "paired,00:00:00:00:00:01,Headset\npaired,00:00:00:00:00:02,Keyboard\n" +
            "nearby,00:00:00:00:00:03,Speaker\nnearby,00:00:00:00:00:04,Phone\n";

        /// <summary>
        /// With newState false, the list file and the state folder of the last run stay in place,
        /// so only the model instance is reset.
        /// </summary>
        private static void Start(string devices = Devices, bool newState = true)
        {
            if (newState)
            {
                Part.NewState("TIZEN_BT_DEVICES", devices);
            }
            Part.Start(typeof(Program), (typeof(BtModelImpl), "instance"));
        }

        /// <summary>
        /// Reads BtMainView's private static searchedDevice by reflection to get the Device object
        /// behind a row, so a test can check Connected and Registered, which the tree does not
        /// show.
        /// </summary>
        private static Device FoundDevice(string address)
        {
            var source = (DeviceSource)typeof(BtMainView).GetField("searchedDevice", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return source.FindDevice(address);
        }

        [Fact]
        public void StartShowsAppBarAndSwitchFollowingTheRadio()
        {
            Start();
            Assert.Contains("AppBar \"Bluetooth\"", Part.Tree);
            Assert.Contains("TextLabel \"Bluetooth\"", Part.Tree);
            Assert.DoesNotContain("Switch selected", Part.Tree);

            // The radio is switched on and the program is started again on the same state, so the
            // switch must come up selected from the saved state alone.
            Part.Tap("Switch");
            Start(newState: false);
            Assert.Contains("Switch selected", Part.Tree);
        }

        [Fact]
        public void SwitchingOnShowsListsAndOffTakesThemAway()
        {
            Start();
            Part.Tap("Switch");
            Assert.True(BtModel.IsEnabled);
            Assert.Contains("\"Paired devices\"", Part.Tree);
            Assert.Contains("\"00:00:00:00:00:01\"", Part.Tree);
            Assert.Contains("\"00:00:00:00:00:02\"", Part.Tree);
            Assert.DoesNotContain("\"Paired device\"", Part.Tree);
            Assert.Contains("\"Available devices\"", Part.Tree);
            Assert.Contains("\"No devices found\"", Part.Tree);
            Assert.Contains("Button \"Scan\"", Part.Tree);

            Part.Tap("Switch");
            Assert.False(BtModel.IsEnabled);
            Assert.Equal(0, Part.Count("CollectionView"));
            Assert.DoesNotContain("\"Scan\"", Part.Tree);
        }

        [Fact]
        public void AWidgetCreatedAgainShowsEachListOnce()
        {
            Start();
            // Runs Widget.Create a second time, on a new BtMainView. Switching on must still give
            // two lists and one row per address, with no list added twice.
            typeof(Tizen.NUI.Widget).GetMethod("Create", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new BtMainView(), new object[] { string.Empty, Tizen.NUI.Window.Instance });
            Part.Tap("Switch");
            Assert.Equal(2, Part.Count("CollectionView"));
            Assert.Equal(1, Part.Count("\"00:00:00:00:00:01\""));
        }

        [Fact]
        public void ScanFindsNearbyDevicesAndStopEndsIt()
        {
            Start();
            Part.Tap("Switch");
            Part.Tap("\"Scan\"");
            Assert.True(BtModel.IsScanning);
            Assert.Contains("\"Scanning for devices ...\"", Part.Tree);
            Assert.Contains("\"00:00:00:00:00:03\"", Part.Tree);
            Assert.Contains("\"00:00:00:00:00:04\"", Part.Tree);
            Assert.DoesNotContain("\"No devices found\"", Part.Tree);
            Assert.Equal(1, Part.Count("Button \"Stop\""));

            Part.Tap("\"Stop\"");
            Assert.False(BtModel.IsScanning);
            Assert.Contains("\"Available devices\"", Part.Tree);
            Assert.Equal(1, Part.Count("Button \"Scan\""));
            Assert.Contains("\"00:00:00:00:00:03\"", Part.Tree);
        }

        [Fact]
        public void SelectingARowConnectsItsDeviceAndReleasesThePreviousOne()
        {
            Start();
            Part.Tap("Switch");
            Part.Tap("\"Scan\"");
            Part.Tap("\"00:00:00:00:00:03\"");
            Device speaker = FoundDevice("00:00:00:00:00:03");
            Assert.True(speaker.Connected);
            Assert.True(speaker.Registered);

            Part.Tap("\"00:00:00:00:00:04\"");
            Device phone = FoundDevice("00:00:00:00:00:04");
            Assert.False(speaker.Connected);
            Assert.True(speaker.Registered);
            Assert.True(phone.Connected);
            // A row's DefaultLinearItem is listed one line above its address label, so the
            // selected item's number is the label's number minus 1. For example, a label numbered
            // 20 needs item 19 to be the selected one.
            Assert.Equal(Part.Find("\"00:00:00:00:00:04\"") - 1, Part.Find("DefaultLinearItem selected"));
        }

        [Fact]
        public void InfoButtonLogsItsRowsDevice()
        {
            Start();
            Part.Tap("Switch");
            // The view two lines below the address label is taken to be that row's info button.
            // Tapping it only logs: the second check strips the switch's own "selected" and
            // expects no row to be selected.
            Part.Do("tap " + (Part.Find("\"00:00:00:00:00:02\"") + 2));
            Assert.Contains("Button clicked. Name: 00:00:00:00:00:02", Part.Log.ToString());
            Assert.DoesNotContain("selected", Part.Tree.Replace("Switch selected", string.Empty));
        }

        [Fact]
        public void BackKeyExitsAndOtherKeysDoNot()
        {
            Start();
            // Do gives false once the program has ended. Return leaves it running and Escape ends
            // it, so a fresh Start is needed before XF86Back is tried.
            Assert.True(Part.Do("key Return"));
            Assert.False(Part.Do("key Escape"));
            Start();
            Assert.False(Part.Do("key XF86Back"));
        }

        [Fact]
        public void PlaceholderRowStaysWithoutBondedDevices()
        {
            // The list has no paired device, so the paired list keeps its placeholder row. The one
            // nearby device found by the scan replaces the "No devices found" text.
            Start("nearby,00:00:00:00:00:03,Speaker\n");
            Part.Tap("Switch");
            Assert.Contains("\"Paired device\"", Part.Tree);
            Part.Tap("\"Scan\"");
            Assert.DoesNotContain("\"No devices found\"", Part.Tree);
        }

        [Fact]
        public void SwitchChangeMatchingTheRadioDoesNothing()
        {
            Start();
            // Enable turns the radio on while the switch still shows off, so the tap asks for the
            // state the radio already has. The model must stay on, log "Invalid state", and keep
            // both lists shown.
            BtModel.Enable();
            Part.Tap("Switch");
            Assert.True(BtModel.IsEnabled);
            Assert.Contains("Invalid state", Part.Log.ToString());
            Assert.Equal(2, Part.Count("CollectionView"));
        }
    }
}
