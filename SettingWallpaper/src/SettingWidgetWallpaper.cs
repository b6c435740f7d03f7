/*
 * Hosts the wallpaper setting as a NUI widget. On creation it makes the widget window transparent,
 * hands that window to the ViewManager singleton, and pushes the manager's content page onto the
 * window's default navigator. Later window resizes are passed on to ViewManager.UpdateViews, and
 * the ViewManager.ApplicationClosed event becomes a content-info message for the widget host.
 */
using System;
using Tizen;
using Tizen.NUI;
using SettingWallpaper;
using Tizen.Applications;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

namespace SettingWallpaper
{
    internal class SettingWidgetWallpaper : Tizen.NUI.Widget
    {
        /// <summary>
        /// Static, so these fields hold the navigator and window of the most recently created
        /// widget instance.
        /// </summary>
        private static Navigator navigator;
        private static Window window;
        private EventHandler applicationClosed;

        protected override void OnCreate(string contentInfo, Window win)
        {
            Bundle bundle = Bundle.Decode(contentInfo);
            window = win;
            navigator = NUIWindowExtentions.GetDefaultNavigator(window);
            window.SetTransparency(true);
            window.BackgroundColor = Color.Transparent;

            // The view manager gets the window here, before its content page is requested and
            // pushed below.
            ViewManager.Instance.Initialize(window);

            // When the view manager reports the application closed, this tells the widget host
            // through the content info, as a bundle with WIDGET_ACTION set to POP. The handler is
            // removed again when this widget terminates.
            applicationClosed = (sender, e) =>
            {
                Bundle contentInfoMessage = new Bundle();
                contentInfoMessage.AddItem("WIDGET_ACTION", "POP");
                string encodedContentInfo = contentInfoMessage.Encode();
                SetContentInfo(encodedContentInfo);

            };
            ViewManager.ApplicationClosed += applicationClosed;
            navigator.Push(ViewManager.Instance.GetContentPage());
            // Subscribed last, so resizes are passed on only once the content page has been
            // pushed.
            window.Resized += OnWindowResized;
        }

        private void OnWindowResized(object sender, Window.ResizedEventArgs e)
        {
            Log.Info(Application.Tag, " Window Resized");
            ViewManager.Instance.UpdateViews();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnResize(Window window)
        {
            base.OnResize(window);
        }

        protected override void OnUpdate(string contentInfo, int force)
        {
            base.OnUpdate(contentInfo, force);
        }

        protected override void OnTerminate(string contentInfo, TerminationType type)
        {
            ViewManager.ApplicationClosed -= applicationClosed;
            base.OnTerminate(contentInfo, type);
        }
    }
}
