// Part of the stand-in for the Tizen platform: logging, and the files where the platform's state and the user's input live.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tizen
{
    public static class Log
    {
        public static void Debug(string tag, string message) => Write('D', tag, message);

        public static void Info(string tag, string message) => Write('I', tag, message);

        public static void Warn(string tag, string message) => Write('W', tag, message);

        public static void Error(string tag, string message) => Write('E', tag, message);

        private static void Write(char level, string tag, string message)
        {
            Console.Error.WriteLine($"{level}/{tag}: {message}");
        }
    }

    /// <summary>
    /// What the platform keeps across starts lives in TIZEN_STATE_DIR; what a device or another app
    /// would answer comes from the comma-separated text files that the user names.
    /// </summary>
    internal static class Platform
    {
        internal static string StateDir =>
            Environment.GetEnvironmentVariable("TIZEN_STATE_DIR") ?? Path.Combine(Path.GetTempPath(), "tizen-stand-in");

        internal static string ReadState(string name)
        {
            string path = Path.Combine(StateDir, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        internal static void WriteState(string name, string value)
        {
            Directory.CreateDirectory(StateDir);
            File.WriteAllText(Path.Combine(StateDir, name), value ?? string.Empty);
        }

        /// <summary>
        /// The lines of the file that the variable names, each split at its first (fields - 1) commas;
        /// blank lines and lines starting with '#' are skipped.
        /// </summary>
        internal static IEnumerable<string[]> ReadList(string variable, int fields)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return Enumerable.Empty<string[]>();
            }
            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split(',', fields).Select(field => field.Trim()).ToArray())
                .Where(entry => entry.Length == fields);
        }
    }
}
