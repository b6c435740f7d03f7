/*
 * Sends a launch request for an application ID to the platform and then raises AppLaunched. The
 * home screen is launched with the main operation and every other app with the default one. The
 * launch failures listed in the catch blocks are logged and swallowed, so callers get no error
 * back and the event still fires.
 */
using System;
using Tizen;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using TrayApplication.Common;

namespace TrayApplication.Core
{
    internal static class AppLauncher
    {
        /// <summary>
        /// Raised at the end of every LaunchApplication call that does not throw, whether the
        /// launch succeeded or a caught exception was logged. The sender is a new object, not a
        /// launcher instance.
        /// </summary>
        public static event EventHandler<EventArgs> AppLaunched;

        /// <summary>
        /// Launches the app with a default launch request
        /// If launch is home screen, then it will be launched with main operation
        /// </summary>
        /// <param name="id">Application ID of the App</param>
        public static void LaunchApplication(string id)
        {
            var appControl = new AppControl
            {
                ApplicationId = id,
                Operation = id == Globals.HomeScreenId ?
                AppControlOperations.MainAppControl :
                AppControlOperations.DefaultAppControl
            };

            // Exception types not listed below propagate to the caller and skip the AppLaunched
            // event.
            try
            {
                AppControl.SendLaunchRequest(appControl);
            }
            catch (LaunchRejectedException ex)
            {
                Log.Error(Globals.LogTag, "Launch Exception" + ex.Message);
            }
            catch (ArgumentException ex)
            {
                Log.Error(Globals.LogTag, "Argument is invalid" + ex.Message);
            }
            catch (AppNotFoundException ex)
            {
                Log.Error(Globals.LogTag, "App not found" + ex.Message);
            }
            catch (LaunchFailedException ex)
            {
                Log.Error(Globals.LogTag, "Launch failed" + ex.Message);
            }
            catch (Tizen.Applications.Exceptions.OutOfMemoryException ex)
            {
                Log.Error(Globals.LogTag, "Out of memory" + ex.Message);
            }
            catch (PermissionDeniedException ex)
            {
                Log.Error(Globals.LogTag, "permission denied" + ex.Message);
            }
            catch (TimeoutException ex)
            {
                Log.Error(Globals.LogTag, "app timeout" + ex.Message);
            }

            AppLaunched?.Invoke(new object(), new EventArgs());
        }
    }
}
