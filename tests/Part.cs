using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Tizen.NUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a part's program through the stand-in host, without standard input, and drives it with
    /// the host's commands, as a user would.
    /// </summary>
    internal static class Part
    {
        public static StringWriter Log { get; private set; }

        public static string Dir { get; private set; }

        /// <summary>
        /// A fresh platform state folder and, where given, the list file that the variable names
        /// ($DIR in it stands for the folder).
        /// </summary>
        public static void NewState(string variable = null, string list = null)
        {
            Dir = Directory.CreateTempSubdirectory("tizen-test").FullName;
            Environment.SetEnvironmentVariable("TIZEN_STATE_DIR", Dir);
            if (variable != null)
            {
                File.WriteAllText(Path.Combine(Dir, "list.txt"), list.Replace("$DIR", Dir));
                Environment.SetEnvironmentVariable(variable, Path.Combine(Dir, "list.txt"));
            }
        }

        /// <summary>
        /// Runs the program's Main; the named static fields of the part (its singletons, which a new
        /// process would not have) are cleared first.
        /// </summary>
        public static void Start(Type program, params (Type type, string field)[] statics)
        {
            foreach (var (type, field) in statics)
            {
                type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            Log = new StringWriter();
            Console.SetError(Log);
            Console.SetOut(new StringWriter());
            Console.SetIn(new StringReader(string.Empty));
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }

        public static string Tree => Host.Tree();

        /// <summary>The number of the first listed view whose line holds the text.</summary>
        public static int Find(string text)
        {
            string line = Tree.Split(Environment.NewLine).Skip(1).FirstOrDefault(entry => entry.Contains(text));
            Assert.True(line != null, $"'{text}' is not shown:{Environment.NewLine}{Tree}");
            return int.Parse(line.Trim().Split(' ')[0]);
        }

        public static int Count(string text) => Tree.Split(Environment.NewLine).Count(line => line.Contains(text));

        public static bool Do(string command) => Host.Execute(command);

        public static bool Tap(string text) => Do("tap " + Find(text));
    }
}
