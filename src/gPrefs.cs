using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BaseCode6
{
    /// <summary>
    /// User settings, one value per section and key, kept in one file under the user's
    /// application-data folder so that they survive a restart.
    /// </summary>
    internal sealed class gPrefs
    {
        internal static string SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Planner");

        private static Dictionary<string, string> _prefs = null;
        private static string _prefsFolder = "";

        private static string PrefsFile
        {
            get { return Path.Combine(SettingsFolder, "Planner.prefs"); }
        }

        internal static string UserPrefRead(string section, string key)
        {
            string value = "";
            LoadPrefs().TryGetValue(section + "\t" + key, out value);
            return value ?? "";
        }

        /// <summary>
        /// flush writes the file at once; otherwise the value is kept in memory and written with the
        /// next flushing save or when the application closes (FlushPrefs).
        /// </summary>
        internal static void UserPrefSave(string section, string key, string value, bool flush = true)
        {
            try
            {
                LoadPrefs()[section + "\t" + key] = (value ?? "").Replace("\r", "").Replace("\n", " ");
                if (flush) FlushPrefs();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        internal static void FlushPrefs()
        {
            try
            {
                Directory.CreateDirectory(SettingsFolder);
                var lines = new List<string>();
                foreach (var pref in LoadPrefs())
                {
                    lines.Add(pref.Key + "\t" + pref.Value);
                }
                File.WriteAllLines(PrefsFile, lines);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// Reads the file once per settings folder, so a changed folder starts from its own file.
        /// </summary>
        private static Dictionary<string, string> LoadPrefs()
        {
            if (_prefs != null && _prefsFolder == SettingsFolder) return _prefs;

            _prefs = new Dictionary<string, string>();
            _prefsFolder = SettingsFolder;
            if (File.Exists(PrefsFile))
            {
                foreach (string line in File.ReadAllLines(PrefsFile))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3) _prefs[parts[0] + "\t" + parts[1]] = parts[2];
                }
            }
            return _prefs;
        }

        /// <summary>
        /// The screen's scaling as the form builder compares it: "100%", "125%" or "150%".
        /// </summary>
        internal static string PrefDisplaySetting
        {
            get
            {
                float dpi = 96f;
                using (var g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    dpi = g.DpiX;
                }
                if (dpi >= 144f) return "150%";
                if (dpi >= 120f) return "125%";
                return "100%";
            }
        }

        internal static Color PrefFormBackColor
        {
            get { return gApp.AppDefaultBackcolor; }
        }
    }
}
