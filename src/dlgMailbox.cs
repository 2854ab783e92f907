namespace BaseCode6
{
    /// <summary>
    /// Lists the files put in the mailbox, each with the record and table it came with.
    /// </summary>
    internal class dlgMailbox : baseDlg
    {
        internal void AddDocumentFileToList(string filePath, string parentRecordKeyID, string parentTable)
        {
            gLogs.WriteErrorLog("The mailbox is not there yet.", filePath);
        }

        internal void CloseThisDialog()
        {
            Close();
        }
    }
}
