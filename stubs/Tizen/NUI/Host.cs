// Part of the stand-in for the Tizen platform: the application host, the window, keys and gestures.
// Run creates the 1920x1080 window, starts the app (and a widget app's widgets), prints the window's
// views and then takes one command a line from standard input: tap N, longpress N, key NAME,
// resize W H, theme ID, pick PATH, launch APP_ID (as another app would), quit.
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.Network.Bluetooth;

namespace Tizen.NUI
{
    public class NUIApplication : Tizen.Applications.Application
    {
        protected virtual void OnCreate()
        {
        }

        /// <summary>
        /// The arguments are ignored and the app runs in this console host's loop instead of the
        /// platform's main loop, so Run returns only once the host stops or standard input ends.
        /// </summary>
        public void Run(string[] args)
        {
            Host.Run(this);
        }

        internal void Create()
        {
            OnCreate();
            Started();
        }

        internal virtual void Started()
        {
        }
    }

    public class NUIWidgetApplication : NUIApplication
    {
        private readonly Dictionary<Type, string> widgetSet;

        public NUIWidgetApplication(Dictionary<Type, string> widgetSet)
        {
            this.widgetSet = widgetSet;
        }

        /// <summary>Creates one widget of each class, as a widget host asking for each id would.</summary>
        internal override void Started()
        {
            // The content info passed here is empty, where on the platform the viewer that asks
            // for the widget passes its own.
            foreach (Type type in widgetSet.Keys)
            {
                Widget widget = (Widget)Activator.CreateInstance(type);
                Log.Info("WidgetHost", $"created {widgetSet[type]}");
                widget.Create(string.Empty, Window.Instance);
            }
        }
    }

    public class Widget
    {
        public enum TerminationType
        {
            Permanent,
            Temporary,
        }

        internal Window Window { get; private set; }

        protected virtual void OnCreate(string contentInfo, Window window)
        {
        }

        /// <summary>
        /// The host here never calls OnPause, OnResume, OnResize or OnUpdate, which the platform
        /// calls as the widget is hidden, shown, resized or given new content.
        /// </summary>
        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnResize(Window window)
        {
        }

        protected virtual void OnUpdate(string contentInfo, int force)
        {
        }

        protected virtual void OnTerminate(string contentInfo, TerminationType type)
        {
        }

        /// <summary>
        /// WIDGET_ACTION POP asks the host to take the widget away; the host then ends. A widget of an
        /// earlier start (its window no longer the host's) is not heard.
        /// </summary>
        public void SetContentInfo(string contentInfo)
        {
            Bundle bundle = Bundle.Decode(contentInfo);
            if (Window == Window.Instance && bundle.Items.TryGetValue("WIDGET_ACTION", out string action) && action == "POP")
            {
                Log.Info("WidgetHost", "widget popped");
                OnTerminate(contentInfo, TerminationType.Permanent);
                Window.Root.Children.ToList().ForEach(Window.Root.Remove);
                Host.Stop();
            }
        }

        internal void Create(string contentInfo, Window window)
        {
            Window = window;
            OnCreate(contentInfo, window);
        }
    }

    public class Key
    {
        public enum StateType
        {
            Unknown,
            Down,
            Up,
        }

        internal Key(string keyPressedName, StateType state)
        {
            KeyPressedName = keyPressedName;
            State = state;
        }

        public string KeyPressedName { get; }

        public StateType State { get; }
    }

    public class Window
    {
        internal readonly View Root = new View();
        private bool transparent;

        internal Window(Size2D size)
        {
            Size = size;
        }

        public static Window Instance { get; private set; }

        public event EventHandler<KeyEventArgs> KeyEvent;

        public event EventHandler<ResizedEventArgs> Resized;

        public Size2D Size { get; private set; }

        public Color BackgroundColor { get; set; }

        internal Navigator DefaultNavigator { get; set; }

        public void Add(View view) => Root.Add(view);

        public void Remove(View view) => Root.Remove(view);

        /// <summary>
        /// Transparency is only recorded here for the listing, whereas the platform makes the
        /// window's background see-through.
        /// </summary>
        public void SetTransparency(bool transparent) => this.transparent = transparent;

        internal static void Create() => Instance = new Window(new Size2D(1920, 1080));

        internal void SendKey(string name)
        {
            KeyEvent?.Invoke(this, new KeyEventArgs { Key = new Key(name, Key.StateType.Down) });
            KeyEvent?.Invoke(this, new KeyEventArgs { Key = new Key(name, Key.StateType.Up) });
        }

        internal void Resize(int width, int height)
        {
            Size = new Size2D(width, height);
            Resized?.Invoke(this, new ResizedEventArgs { WindowSize = Size });
        }

        internal string Describe() =>
            $"Window {Size.Width}x{Size.Height}{(transparent ? " transparent" : string.Empty)}{(BackgroundColor == null ? string.Empty : " background " + BackgroundColor)}";

        public class KeyEventArgs : EventArgs
        {
            public Key Key { get; internal set; }
        }

        public class ResizedEventArgs : EventArgs
        {
            public Size2D WindowSize { get; internal set; }
        }
    }

    public class LongPressGestureDetector
    {
        private static readonly List<LongPressGestureDetector> detectors = new List<LongPressGestureDetector>();
        private readonly List<View> attached = new List<View>();

        public LongPressGestureDetector()
        {
            detectors.Add(this);
        }

        public event EventHandler<DetectedEventArgs> Detected;

        public void Attach(View view) => attached.Add(view);

        /// <summary>Raises Detected on the detectors attached to the view or its nearest ancestor that has one.</summary>
        internal static void LongPress(View view)
        {
            for (; view != null; view = view.Parent)
            {
                List<LongPressGestureDetector> found = detectors.Where(detector => detector.attached.Contains(view)).ToList();
                found.ForEach(detector => detector.Detected?.Invoke(detector, new DetectedEventArgs { View = view }));
                if (found.Count > 0)
                {
                    return;
                }
            }
        }

        internal static void Reset() => detectors.Clear();

        public class DetectedEventArgs : EventArgs
        {
            public View View { get; internal set; }
        }
    }

    /// <summary>Plays the platform's part for one app at a time; tests drive it through Execute.</summary>
    public static class Host
    {
        private static bool running;

        internal static void Run(NUIApplication application)
        {
            BluetoothAdapter.Reset();
            ApplicationManager.Reset();
            AppControl.Reset();
            ThemeManager.Reset();
            LongPressGestureDetector.Reset();
            Window.Create();
            Tizen.Applications.Application.Current = application;
            running = true;
            application.Create();
            Console.WriteLine(Tree());
            string line;
            while (running && (line = Console.In.ReadLine()) != null)
            {
                if (Execute(line))
                {
                    Console.WriteLine(Tree());
                }
            }
        }

        internal static void Stop() => running = false;

        /// <summary>Runs one command; false once the app has ended.</summary>
        public static bool Execute(string command)
        {
            string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1] : string.Empty;
            List<View> shown = Shown().Select(entry => entry.Key).ToList();
            switch (words.FirstOrDefault())
            {
                case "tap" when int.TryParse(argument, out int n) && n >= 1 && n <= shown.Count:
                    Tap(shown[n - 1]);
                    break;
                case "longpress" when int.TryParse(argument, out int n) && n >= 1 && n <= shown.Count:
                    LongPressGestureDetector.LongPress(shown[n - 1]);
                    break;
                case "key" when argument.Length > 0:
                    Window.Instance.SendKey(argument);
                    break;
                case "resize" when argument.Split(' ') is string[] size && size.Length == 2
                        && int.TryParse(size[0], out int width) && int.TryParse(size[1], out int height):
                    Window.Instance.Resize(width, height);
                    break;
                case "theme" when argument.Length > 0:
                    ThemeManager.ChangePlatformTheme(argument);
                    break;
                case "pick" when argument.Length > 0:
                    if (!AppControl.AnswerPick(argument))
                    {
                        Console.WriteLine("no pick is waiting");
                    }
                    break;
                case "launch" when argument.Length > 0:
                    try
                    {
                        AppControl.SendLaunchRequest(new AppControl { ApplicationId = argument, Operation = AppControlOperations.Default });
                    }
                    catch (Tizen.Applications.Exceptions.AppNotFoundException ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    break;
                case "quit":
                    Stop();
                    break;
                default:
                    Console.WriteLine("commands: tap N, longpress N, key NAME, resize W H, theme ID, pick PATH, launch APP_ID, quit");
                    break;
            }
            return running;
        }

        /// <summary>
        /// The window, then a numbered line for each shown view, indented by depth; paths in the
        /// program's folder are shown relative to it.
        /// </summary>
        public static string Tree() =>
            string.Join(Environment.NewLine, new[] { Window.Instance.Describe() }.Concat(Shown().Select((entry, index) =>
                $"{index + 1,3} {new string(' ', 2 * entry.Value)}{entry.Key.GetType().Name}{entry.Key.Describe()}")))
                .Replace(AppContext.BaseDirectory, string.Empty);

        private static List<KeyValuePair<View, int>> Shown()
        {
            var shown = new List<KeyValuePair<View, int>>();
            void Collect(View view, int depth)
            {
                foreach (View child in view.Children.Where(child => child.Visibility))
                {
                    shown.Add(new KeyValuePair<View, int>(child, depth));
                    Collect(child, depth + 1);
                }
            }
            Collect(Window.Instance.Root, 0);
            return shown;
        }

        /// <summary>The innermost button takes the tap; else a touch goes up the views until a handler takes it.</summary>
        private static void Tap(View view)
        {
            for (; view != null; view = view.Parent)
            {
                if (view is Button button)
                {
                    if (button.IsEnabled)
                    {
                        button.Tap();
                    }
                    return;
                }
                if (view.RaiseTouch(PointStateType.Down))
                {
                    view.RaiseTouch(PointStateType.Up);
                    return;
                }
            }
        }
    }
}
