using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.Applications;

namespace TrayApplication.Core
{
    /// <summary>
    /// Each app's usage score, one "id score" line an app in a small file in the app's data folder.
    /// A launch that the platform reports raises the app's score by one; DecreaseScore lowers it,
    /// and an app whose score reaches 0 is dropped. Each change raises OnDatabaseUpdate.
    /// </summary>
    internal static class AppScoreDataBase
    {
        private const string FileName = "app_scores.txt";

        public static event EventHandler<EventArgs> OnDatabaseUpdate;

        private static string FilePath => Application.Current.DirectoryInfo.Data + FileName;

        public static void InitDataBase()
        {
            ApplicationManager.ApplicationLaunched += (sender, e) => ChangeScore(e.ApplicationRunningContext.ApplicationId, 1);
        }

        /// <summary>
        /// The count top-scored app ids with their scores, highest first (ties by id).
        /// </summary>
        public static Dictionary<string, int> ReadData(int count)
        {
            return Load().OrderByDescending(entry => entry.Value).ThenBy(entry => entry.Key, StringComparer.Ordinal)
                .Take(count).ToDictionary(entry => entry.Key, entry => entry.Value);
        }

        public static void DecreaseScore(string appId)
        {
            ChangeScore(appId, -1);
        }

        private static void ChangeScore(string appId, int change)
        {
            Dictionary<string, int> scores = Load();
            scores.TryGetValue(appId, out int score);
            score += change;
            if (score > 0)
            {
                scores[appId] = score;
            }
            else
            {
                scores.Remove(appId);
            }
            File.WriteAllLines(FilePath, scores.Select(entry => entry.Key + " " + entry.Value));
            OnDatabaseUpdate?.Invoke(null, EventArgs.Empty);
        }

        private static Dictionary<string, int> Load()
        {
            if (!File.Exists(FilePath))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadAllLines(FilePath).Select(line => line.Split(' '))
                .ToDictionary(fields => fields[0], fields => int.Parse(fields[1]));
        }
    }
}
