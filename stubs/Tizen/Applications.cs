// Part of the stand-in for the Tizen platform: the application framework. Installed apps come from
// the file that TIZEN_APPS names, one a line: "APP_ID,LABEL,ICON_PATH".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.Applications.Exceptions;

namespace Tizen.Applications
{
    public abstract class Application
    {
        public static Application Current { get; internal set; }

        public DirectoryInfo DirectoryInfo => new DirectoryInfo(GetType().Assembly.GetName().Name);

        public virtual void Exit()
        {
            Tizen.NUI.Host.Stop();
        }
    }

    public class DirectoryInfo
    {
        private readonly string appName;

        internal DirectoryInfo(string appName)
        {
            this.appName = appName;
        }

        /// <summary>The app's own data folder in TIZEN_STATE_DIR, kept across starts.</summary>
        public string Data
        {
            get
            {
                // Unlike Tizen's fixed per-app data folder, this stub builds the path under
                // TIZEN_STATE_DIR and creates the folder on every read.
                string path = Path.Combine(Platform.StateDir, appName, "data") + "/";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The res folder shipped beside the program.</summary>
        public string Resource => Path.Combine(AppContext.BaseDirectory, "res") + "/";
    }

    /// <summary>
    /// Key-value pairs, encoded as a query string.
    /// </summary>
    public class Bundle
    {
        internal readonly Dictionary<string, string> Items = new Dictionary<string, string>();

        public void AddItem(string key, string value)
        {
            Items[key] = value;
        }

        public string Encode() =>
            string.Join("&", Items.Select(item => Uri.EscapeDataString(item.Key) + "=" + Uri.EscapeDataString(item.Value)));

        public static Bundle Decode(string bundleRaw)
        {
            Bundle bundle = new Bundle();
            foreach (string pair in (bundleRaw ?? string.Empty).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                bundle.AddItem(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty);
            }
            return bundle;
        }
    }

    public static class AppControlOperations
    {
        public const string Main = "http://tizen.org/appcontrol/operation/main";
        public const string Default = "http://tizen.org/appcontrol/operation/default";
        public const string Pick = "http://tizen.org/appcontrol/operation/pick";
    }

    public static class AppControlData
    {
        public const string Selected = "http://tizen.org/appcontrol/data/selected";
    }

    public enum AppControlReplyResult
    {
        Failed,
        Canceled,
        Succeeded,
    }

    public delegate void AppControlReplyCallback(AppControl launchRequest, AppControl replyRequest, AppControlReplyResult result);

    public class AppControl
    {
        private static AppControl pendingPick;
        private static AppControlReplyCallback pendingReply;

        public string ApplicationId { get; set; }

        public string Operation { get; set; }

        public string Mime { get; set; }

        public ExtraDataCollection ExtraData { get; } = new ExtraDataCollection();

        public static void SendLaunchRequest(AppControl launchRequest)
        {
            SendLaunchRequest(launchRequest, null);
        }

        /// <summary>
        /// A pick with no app id waits for the user's answer (the host's pick command); any other
        /// request launches its app, which must be installed.
        /// </summary>
        public static void SendLaunchRequest(AppControl launchRequest, AppControlReplyCallback replyCallback)
        {
            // Unlike Tizen, where a pick opens a picker app, this stub only stores the request and
            // answers when AnswerPick is called. A second pick replaces the first.
            if (string.IsNullOrEmpty(launchRequest.ApplicationId) && launchRequest.Operation == AppControlOperations.Pick)
            {
                pendingPick = launchRequest;
                pendingReply = replyCallback;
                Log.Info("AppControl", $"pick {launchRequest.Mime}: waiting for the user's choice");
                return;
            }
            if (ApplicationInfo.Find(launchRequest.ApplicationId) == null)
            {
                throw new AppNotFoundException($"{launchRequest.ApplicationId} is not installed");
            }
            Log.Info("AppControl", $"launched {launchRequest.ApplicationId} ({launchRequest.Operation})");
            // Here a launch only raises ApplicationLaunched, at once on the caller's thread. On
            // Tizen the app really starts, and the event comes from the platform for any launched
            // app.
            ApplicationManager.RaiseLaunched(launchRequest.ApplicationId);
        }

        internal static bool AnswerPick(string path)
        {
            if (pendingPick == null)
            {
                return false;
            }
            AppControl reply = new AppControl();
            reply.ExtraData.Add(AppControlData.Selected, new[] { path });
            AppControl request = pendingPick;
            pendingPick = null;
            pendingReply?.Invoke(request, reply, AppControlReplyResult.Succeeded);
            return true;
        }

        internal static void Reset()
        {
            pendingPick = null;
        }

        public class ExtraDataCollection
        {
            private readonly Dictionary<string, object> data = new Dictionary<string, object>();

            public void Add(string key, IEnumerable<string> value)
            {
                data[key] = value;
            }

            public T Get<T>(string key) => (T)data[key];
        }
    }

    public class ApplicationInfo : IDisposable
    {
        private readonly string[] entry;

        public ApplicationInfo(string applicationId)
        {
            entry = Find(applicationId);
        }

        public string Label => entry?[1];

        public string IconPath => entry?[2];

        /// <summary>
        /// Empty in this stub; on Tizen it releases the native info handle.
        /// </summary>
        public void Dispose()
        {
        }

        internal static string[] Find(string applicationId) =>
            Platform.ReadList("TIZEN_APPS", 3).FirstOrDefault(entry => entry[0] == applicationId);
    }

    public class ApplicationRunningContext
    {
        internal ApplicationRunningContext(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; }
    }

    public class ApplicationLaunchedEventArgs : EventArgs
    {
        internal ApplicationLaunchedEventArgs(string applicationId)
        {
            ApplicationRunningContext = new ApplicationRunningContext(applicationId);
        }

        public ApplicationRunningContext ApplicationRunningContext { get; }
    }

    public static class ApplicationManager
    {
        public static event EventHandler<ApplicationLaunchedEventArgs> ApplicationLaunched;

        internal static void RaiseLaunched(string applicationId)
        {
            ApplicationLaunched?.Invoke(null, new ApplicationLaunchedEventArgs(applicationId));
        }

        internal static void Reset()
        {
            ApplicationLaunched = null;
        }
    }
}

namespace Tizen.Applications.Exceptions
{
    public class AppNotFoundException : Exception
    {
        public AppNotFoundException(string message) : base(message) { }
    }

    public class LaunchRejectedException : Exception
    {
        public LaunchRejectedException(string message) : base(message) { }
    }

    public class LaunchFailedException : Exception
    {
        public LaunchFailedException(string message) : base(message) { }
    }

    public class OutOfMemoryException : Exception
    {
        public OutOfMemoryException(string message) : base(message) { }
    }

    public class PermissionDeniedException : Exception
    {
        public PermissionDeniedException(string message) : base(message) { }
    }
}
