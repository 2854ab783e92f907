using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Appends errors to the log file in the settings folder. Only WriteErrorLog with showMessage
    /// tells the user; WriteToLog never shows anything.
    /// </summary>
    internal sealed class gLogs
    {
        private static readonly List<string> _loggedOnce = new List<string>();

        internal static string LogFile
        {
            get { return Path.Combine(gPrefs.SettingsFolder, "Planner.log"); }
        }

        internal static void WriteToLog(ref Exception ex, bool neverAgain = false, string extra = "")
        {
            try
            {
                // neverAgain writes the same message once per run, so a failure inside a loop does
                // not fill the log.
                if (neverAgain)
                {
                    if (_loggedOnce.Contains(ex.Message)) return;
                    _loggedOnce.Add(ex.Message);
                }

                AppendToLog(ex.Message + (extra.Length > 0 ? "\r\n" + extra : ""), ex.ToString());
            }
            catch
            {
            }
        }

        internal static void WriteErrorLog(string message, string detail, bool showMessage = false)
        {
            try
            {
                AppendToLog(message, detail);
                if (showMessage)
                {
                    MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
            }
        }

        private static void AppendToLog(string message, string detail)
        {
            Directory.CreateDirectory(gPrefs.SettingsFolder);
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message + "\r\n" + detail + "\r\n\r\n");
        }
    }
}
