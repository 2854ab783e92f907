/*
 * Holds static replication flags and code lists, and opens the replication settings dialog.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    sealed class gReplication
    {
        internal static bool EnableRemoteReplication = false;

        // ServerToClientTask
        internal static string RC_ServerToClientTask = "TSK";

        /// <summary>
        /// Each code is wrapped by pipes on both sides, including the first and the last.
        /// </summary>
        internal static string IncomingClientCodes = "|CTC|STC|SCM|SCN|";
        internal static string IncomingServerCodes = "|CTS|";

        internal static string _RepPkgPassword = "REPLICATION_PACKAGE_PASSWORD";


        /// <summary>
        /// Shows the settings window of dlgReplication; any exception is logged and not passed to
        /// the caller.
        /// </summary>
        internal static void OpenReplicationDialog()
        {
            var repSettings = new dlgReplication();
            try
            {
                repSettings.ShowReplicationSettings();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                repSettings = null;
            }
        }

        internal static void OpenReplicatorDialog()
        {
        }
    }
}
