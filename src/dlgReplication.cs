namespace BaseCode6
{
    /// <summary>
    /// The replication settings: remote replication on or off, and the package password.
    /// </summary>
    internal class dlgReplication : baseDlg
    {
        internal void ShowReplicationSettings()
        {
            gLogs.WriteErrorLog("The replication settings are not there yet.", "");
        }
    }
}
