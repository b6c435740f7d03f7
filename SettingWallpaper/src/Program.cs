using Tizen.NUI;
using Tizen.Applications;
using SettingWallpaper;

namespace SettingWallpaper
{
    /// <summary>
    /// Abstract: The Application class is derived from NUIApplication.
    /// When AUL launches the application,
    /// an Application instance is created and the OnCreate()
    /// will be called in NUIApplication.OnCreate() function.
    /// Creates and initializes GraphicsCore(Window, Scene, RenderSurface, Graphics, Shader, RenderingClient, and so on) in depth first; set a default scene to the window.
    /// Runs the event thread, which reports an event and run an render instruction.
    /// </summary>
    public class Program : NUIWidgetApplication
    {
        /// <summary>
        /// widgetSet maps each widget class to the widget id it is created for, and is handed to
        /// the base class unchanged.
        /// </summary>
        public Program(System.Collections.Generic.Dictionary<System.Type, string> widgetSet) : base(widgetSet)
        {
        }
        protected override void OnCreate()
        {
            base.OnCreate();
        }
        static void Main(string[] args)
        {

            System.Collections.Generic.Dictionary<System.Type, string> widgetSet =
            new System.Collections.Generic.Dictionary<System.Type, string>();
            // The key joins the widget name and the application id with '@'. It must match the id
            // the widget host requests, or SettingWidgetWallpaper is never instantiated.
            widgetSet.Add(typeof(SettingWidgetWallpaper), "wallpaper" + "@" + "org.tizen.cssetting-wallpaper");

            Program app = new Program(widgetSet);
            app.Run(args);
        }
    }
}
