using System;
using SettingAppTextResopurces.TextResources;

namespace SettingAppTextResopurces.Example
{
    /// <summary>
    /// Prints a few of the library's strings through their typed properties.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine(Resources.IDS_TPLATFORM_OPT_BLUETOOTH);
            Console.WriteLine(Resources.IDS_WIFI_BODY_IP);
            Console.WriteLine(Resources.IDS_TASKMGR_BUTTON_CLEAR_CACHE);
            Console.WriteLine(Resources.IDS_TASKMGR_BODY_ACTIVE_APPLICATIONS_C_PD.Replace("%d", "3"));
            Console.WriteLine(Resources.IDS_ST_TPOP_TRY_AGAIN);
        }
    }
}
