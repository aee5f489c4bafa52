/*
 * Collects text lines in memory. On Dump it writes them to a new timestamped file in a crash-log
 * folder under the user's personal documents folder, creating the folder if needed. global is a
 * shared instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace cs.Blit
{
    public class Log
    {
        private List<String> log;

        /// <summary>
        /// True once the local clock is past a fixed calendar date.
        /// </summary>
        public static bool released = (DateTime.Now - new DateTime(2020, 01, 15)).TotalDays > 0;
        public static Log global = new Log();

        public Log() { log = new List<string>(); }

        public Stopwatch time;

        public void StartCounting() { time = Stopwatch.StartNew(); }
        /// <summary>
        /// Throws until StartCounting has run, because time starts null.
        /// </summary>
        public float Time() { return time.ElapsedMilliseconds/1000f; }

        public void Clear() { log.Clear(); }
        public static String Stack() { return new StackTrace().ToString(); }

        public void Dump()
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US", false);
            culture.NumberFormat.CurrencyDecimalSeparator = ".";

            // The fixed en-US culture and this pattern give day_month_year__hour_minute_second,
            // with no characters that are invalid in file names.
            string date = DateTime.Now.ToString("dd_MM_yyyy__HH_mm_ss", culture);
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Ironwood Studio\\Full Metal Furies\\Crash Logs\\";

            bool folderExists = Directory.Exists(path);
            if (!folderExists)
                Directory.CreateDirectory(path);

            path += "Execution_Replay_" + date + ".txt";

            File.WriteAllLines(path, log);

            // The log restarts holding one empty line rather than none.
            log = new List<string>(new string[] { "" });
        }

        public void Add(String args = "") { log.Add(args); }
    }
}
