namespace BaseCode6
{
    /// <summary>
    /// The Contact_Notes table, the child of Contacts.
    /// </summary>
    internal class objCtNotes : objTbl
    {
        internal void UpdateEmailedCustomers(ref string[] customerKeyIDs, string emailSubject)
        {
            gLogs.WriteErrorLog("UpdateEmailedCustomers is not there yet.", emailSubject);
        }
    }
}
