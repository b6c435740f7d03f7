/*
 * Starts the app as a NUI widget application that maps BtMainView to its widget id. It exits when
 * Back or Escape is pressed on the default window.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Components;

namespace SettingBluetooth
{
    public class Program : NUIWidgetApplication
    {
        public static readonly string LogTag = "SettingBluetooth";

        public Program(Dictionary<Type, string> widgetSet) : base(widgetSet)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            Window.Instance.KeyEvent += OnKeyEvent;
        }

        public void OnKeyEvent(object sender, Window.KeyEventArgs e)
        {
            // Only the key-down event is handled, so one press calls Exit once rather than on both
            // press and release.
            if (e.Key.State == Tizen.NUI.Key.StateType.Down && (e.Key.KeyPressedName == "XF86Back" || e.Key.KeyPressedName == "Escape"))
            {
               Exit();
            }
        }

        private static void Main(string[] args)
        {
            Dictionary<Type, string> widgetMap = new Dictionary<Type, string>
            {
                [typeof(BtMainView)] = "bluetooth@org.tizen.cssetting-bluetooth"
            };

            var app = new Program(widgetMap);
            app.Run(args);
        }
    }
}
