/*
 * InitInputGenerator creates one shared key generator, and OnKeyEvent reuses it for every Back key
 * it sends, so initialization has to come first.
 */
using Tizen.System;

namespace TrayApplication.Core
{
    /// <summary>
    /// Sends the Back key through the platform's key generator.
    /// </summary>
    internal static class InputGeneratorBase
    {
        private const string BackKey = "XF86Back";
        private static InputGenerator inputGenerator;

        public static void InitInputGenerator()
        {
            inputGenerator = new InputGenerator();
        }

        public static void OnKeyEvent()
        {
            // Sending down and then up makes one complete key press; sending only the down would
            // leave Back held.
            inputGenerator.GenerateKey(BackKey, true);
            inputGenerator.GenerateKey(BackKey, false);
        }
    }
}
