using System;
using System.Diagnostics;

namespace BaseCode6
{
    internal sealed class gFiles
    {
        /// <summary>
        /// Opens a file, folder or address with the desktop's handler. Off Windows the address goes
        /// to xdg-open, since Mono does not hand Process.Start(address) to an opener.
        /// </summary>
        internal static void LaunchFile(string filePath, int windowStyle, bool waitForExit)
        {
            try
            {
                var info = Environment.OSVersion.Platform == PlatformID.Unix
                    ? new ProcessStartInfo("xdg-open", "\"" + filePath.Replace("\"", "\\\"") + "\"") { UseShellExecute = false }
                    : new ProcessStartInfo(filePath) { UseShellExecute = true, WindowStyle = (ProcessWindowStyle)windowStyle };

                using (Process proc = Process.Start(info))
                {
                    if (waitForExit && proc != null) proc.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("Could not open " + filePath + ":\r\n" + ex.Message, ex.ToString(), true);
            }
        }
    }
}
