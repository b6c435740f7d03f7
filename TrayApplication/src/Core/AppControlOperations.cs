namespace TrayApplication.Core
{
    /// <summary>
    /// The part's own names for the platform's launch operations.
    /// </summary>
    internal static class AppControlOperations
    {
        public const string MainAppControl = Tizen.Applications.AppControlOperations.Main;
        public const string DefaultAppControl = Tizen.Applications.AppControlOperations.Default;
    }
}
