namespace BaseCode6
{
    /// <summary>
    /// The Contacts table.
    /// </summary>
    internal class objContacts : objTbl
    {
        internal bool LookupContactInfo(ref string companyKeyID, ref string companyName, ref string companyAddress, ref string phones, ref string webSiteEmailAdd, ref string companyIDNo, string otherCompanyKey = "", string otherCompanyID = "")
        {
            gLogs.WriteErrorLog("LookupContactInfo is not there yet.", companyKeyID);
            return false;
        }

        internal bool AddContact(string companyName, string firstName, string lastName, string midName, string streetAddress, string cityName, string stateName, string zipCode, string countryName, string phoneNo, string emailAddress, string contactType, string additionalNotes = "")
        {
            gLogs.WriteErrorLog("AddContact is not there yet.", companyName);
            return false;
        }
    }
}
