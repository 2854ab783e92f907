/*
 * Holds the application-wide settings and table lists, and keeps one lazily created table object
 * per custom table in static fields. IsObjectInitialized creates the object for a table name on
 * first request and reports whether it is ready. ReferenceToTableObject hands back whatever is
 * currently cached without creating anything. CloseAppObject closes the object and clears its
 * field so the next request builds a new one. The contact helpers go through IsObjectInitialized
 * first, the emailing helper only uses an object that already exists, and the methods with bodies
 * catch exceptions, log them through gLogs and return a failure value instead of rethrowing.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using Application = System.Windows.Forms.Application;

namespace BaseCode6
{
    internal sealed class gApp
    {

        private static string _sectionKey = "gApp";

        internal static bool AppRequiresLicense = false;
        internal static bool AppAllowsCustomDesigns = true;

        private static string _keyFld = mData.FLD_KEYID;

        internal static string AppTitleCustom = "lorsarix Planner v6";
        internal static string AppLicenseKey = "lorsarix Planner v6-1";
        internal static string LicenseResultsMessage = "";

        internal static string AppDescription = "Event Planning System";
        /// <summary>
        /// The colour is stored as one packed 32-bit ARGB integer and handed straight to
        /// Color.FromArgb.
        /// </summary>
        internal static System.Drawing.Color AppDefaultBackcolor = Color.FromArgb(-7363887);
        internal static string AppDefaultOpenPage = "<Show Toolbar>";

        internal static string AppWebAddress = "http://www.lorsarix.com";
        internal static string AppEmailAddress = "support@lorsarix.com";

        /// <summary>
        /// Pipe-delimited names of the tables this application adds on top of the system tables;
        /// AppAllTables joins the two lists with one extra "|" so the result stays a single
        /// delimited string.
        /// </summary>
        internal static string TABLES_CUSTOM = "Sales_Tax_Rates|Contacts|Contact_Notes|Projects|Project_Items";
        /// <summary>
        /// The worksheet list is the system tables plus only three of the five custom tables, built
        /// once when the class is first used.
        /// </summary>
        internal static string TABLES_WKSHEET = gBase.TABLES_SYSTEM + "|Sales_Tax_Rates|Contacts|Projects";
        internal static string TABLES_PARENT = "Contacts|Projects";
        internal static string AppAllTables
        {
            get
            {
                return gBase.TABLES_SYSTEM + "|" + TABLES_CUSTOM;
            }
        }

        internal static string AppParentTables
        {
            get
            {
                return TABLES_PARENT;
            }
        }

        /// <summary>
        /// Cached table objects, one per custom table; null means the object was never created or
        /// has been closed since.
        /// </summary>
        private static objContacts _oCont = null;
        private static objCtNotes _oContNt = null;
        private static objDesign _oTaxRates = null;

        /// <summary>
        /// These names are the keys every dispatcher compares against tableName with ==, so
        /// matching is exact and case-sensitive: "contacts" matches nothing and falls through to
        /// the unknown-table branch.
        /// </summary>
        internal static string _tblSalesTaxRates = "Sales_Tax_Rates";
        internal static string _tblContacts = "Contacts";
        internal static string _tblContactNotes = "Contact_Notes";

        private static objProjects _oProjects = null;
        private static objProjItms _oProjItms = null;

        internal static string _projectsTable = "Projects";
        internal static string _projectItmsTable = "Project_Items";

        internal static bool AppUseEmailer = true;

        internal static void VerifyLicenseRequirements()
        {
        }

        /// <summary>
        /// Creates the cached object for tableName if needed and returns that object's own
        /// IsInitialized result. WasInitialized tells the caller whether the object already existed
        /// before this call.
        /// </summary>
        internal static bool IsObjectInitialized(ref bool WasInitialized, string tableName)
        {
            bool functionReturnValue = false;

            try
            {
                // WasInitialized starts true and is reset to false only when this call creates the
                // object. For example, the first request for "Contacts" yields false and the
                // second yields true, whatever IsInitialized returns.
                WasInitialized = true;

                if (tableName == _tblSalesTaxRates)
                {
                    if (_oTaxRates == null)
                    {
                        _oTaxRates = new objDesign();
                        // The tax-rate table uses the generic objDesign class, so its table name
                        // must be set before IsInitialized runs on it.
                        _oTaxRates._tableName = _tblSalesTaxRates;
                        WasInitialized = false;
                    }

                    // A newly created object that reports false still stays cached, so a later
                    // call reuses it rather than constructing another.
                    functionReturnValue = _oTaxRates.IsInitialized();
                }
                else if (tableName == _tblContacts)
                {
                    if (_oCont == null)
                    {
                        _oCont = new objContacts();
                        WasInitialized = false;
                    }

                    functionReturnValue = _oCont.IsInitialized();
                }
                else if (tableName == _tblContactNotes)
                {
                    if (_oContNt == null)
                    {
                        _oContNt = new objCtNotes();
                        WasInitialized = false;
                    }

                    functionReturnValue = _oContNt.IsInitialized();
                }
                else if (tableName == _projectsTable)
                {
                    if (_oProjects == null)
                    {
                        _oProjects = new objProjects();
                        WasInitialized = false;
                    }

                    functionReturnValue = _oProjects.IsInitialized();
                }
                else if (tableName == _projectItmsTable)
                {
                    if (_oProjItms == null)
                    {
                        _oProjItms = new objProjItms();
                        WasInitialized = false;
                    }

                    functionReturnValue = _oProjItms.IsInitialized();
                }
                else
                {
                    // For an unrecognised name the user sees a message box and the method returns
                    // false, while WasInitialized stays true because nothing was created.
                    MessageBox.Show("There is no design object defined for the table '" + tableName + "; this class has not been coded.", "No Object Definition", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    functionReturnValue = false;
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;

                // Any exception, from a constructor or from IsInitialized, is logged and turned
                // into a false result.
                functionReturnValue = false;
                gLogs.WriteToLog(ref errExc, true, "");
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the cached object for tableName without creating it. The result is null if the
        /// table was never initialised, has been closed, or the name is unknown, so callers must
        /// check for null.
        /// </summary>
        internal static objTbl ReferenceToTableObject(string tableName)
        {
            objTbl thisReference = null;
            try
            {
                if (tableName == _tblSalesTaxRates)
                {
                    thisReference = _oTaxRates;
                }
                else if (tableName == _tblContacts)
                {
                    thisReference = _oCont;
                }
                else if (tableName == _tblContactNotes)
                {
                    thisReference = _oContNt;
                }
                else if (tableName == _projectsTable)
                {
                    thisReference = _oProjects;
                }
                else if (tableName == _projectItmsTable)
                {
                    thisReference = _oProjItms;
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;

                gLogs.WriteToLog(ref errExc, false, "");
                thisReference = null;
            }
            return thisReference;
        }

        /// <summary>
        /// Closes and forgets the cached object for tableName; unknown names and tables with no
        /// cached object are ignored.
        /// </summary>
        internal static void CloseAppObject(string tableName)
        {
            try
            {
                if (tableName == _tblSalesTaxRates)
                {
                    if (_oTaxRates != null)
                    {
                        // CloseObject runs before the field is cleared, and clearing it makes the
                        // next IsObjectInitialized call build a fresh object.
                        _oTaxRates.CloseObject();
                        _oTaxRates = null;
                    }
                }
                else if (tableName == _tblContacts)
                {
                    if (_oCont != null)
                    {
                        _oCont.CloseObject();
                        _oCont = null;
                    }
                }
                else if (tableName == _tblContactNotes)
                {
                    if (_oContNt != null)
                    {
                        _oContNt.CloseObject();
                        _oContNt = null;
                    }
                }
                else if (tableName == _projectsTable)
                {
                    if (_oProjects != null)
                    {
                        _oProjects.CloseObject();
                        _oProjects = null;
                    }
                }
                else if (tableName == _projectItmsTable)
                {
                    if (_oProjItms != null)
                    {
                        _oProjItms.CloseObject();
                        _oProjItms = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;
                gLogs.WriteToLog(ref errExc, true, "");
            }
        }

        /// <summary>
        /// Rewrites table-specific field labels inside fieldLabels in place, replacing
        /// fromLabelName with toLabelName.
        /// </summary>
        internal static void ChangeFieldLabels(ref string fieldLabels, string tableName)
        {
            string toLabelName = "";
            string fromLabelName = "";
            try
            {
                if (tableName == "")
                {
                    toLabelName = "";
                    fromLabelName = "";
                }

                // Replacement happens only when a target label has been set; as the code stands
                // both names stay empty for every tableName, so fieldLabels comes back unchanged.
                if (toLabelName.Length > 0)
                {
                    fieldLabels = fieldLabels.Replace(fromLabelName, toLabelName);
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;
                gLogs.WriteToLog(ref errExc, false, "");
            }
        }

        internal static void ApplicationClose()
        {
        }
        internal static void UpdateEmailedCustomers(ref string[] customerKeyIDs, ref string[] keyCodes, string emailSubject, string sourceTable)
        {
            // This lookup does not create the notes object, so if Contact_Notes has not been
            // initialised beforehand the cast yields null and no customers are updated. The call
            // also sits outside the try, relying on ReferenceToTableObject catching its own
            // errors.
            var objCtNt = (objCtNotes)ReferenceToTableObject(_tblContactNotes);

            try
            {
                if (objCtNt != null)
                {
                    // Only the customer key IDs and the email subject are passed on to the notes
                    // object.
                    objCtNt.UpdateEmailedCustomers(ref customerKeyIDs, emailSubject);
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;
                gLogs.WriteToLog(ref errExc, false, "");
            }
        }

        internal static bool LookupContactInfo(ref string companyKeyID, ref string companyName, ref string companyAddress, ref string phones, ref string webSiteEmailAdd, ref string companyIDNo, string otherCompanyKey = "", string otherCompanyID = "")
        {
            bool functionReturnValue = false;

            try
            {
                bool contactWasInitialized = false;

                // Going through IsObjectInitialized guarantees _oCont exists before it is
                // dereferenced. Whether it was newly created is not used here.
                if (IsObjectInitialized(ref contactWasInitialized, _tblContacts))
                {
                    // The ref arguments are filled in by the contact object and come back to the
                    // caller through this method's own ref parameters.
                    functionReturnValue = _oCont.LookupContactInfo(ref companyKeyID, ref companyName, ref companyAddress, ref phones, ref webSiteEmailAdd, ref companyIDNo, otherCompanyKey, otherCompanyID);
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;
                gLogs.WriteToLog(ref errExc, true, "");
            }

            return functionReturnValue;
        }

        internal static bool AddContact(
           string companyName, string firstName, string lastName,
           string midName, string streetAddress, string cityName, string stateName,
           string zipCode, string countryName, string phoneNo,
           string emailAddress,
           string contactType,
           string additionalNotes = "")
        {
            bool functionReturnValue = false;

            try
            {
                bool contactWasInitialized = false;

                // Uses the same lazy-creation check as LookupContactInfo, so adding a contact
                // works even when the contacts table has not been opened elsewhere.
                if (IsObjectInitialized(ref contactWasInitialized, _tblContacts))
                {
                    functionReturnValue = _oCont.AddContact(companyName, firstName, lastName,
                        midName, streetAddress, cityName, stateName, zipCode, countryName, phoneNo, emailAddress,
                        contactType, additionalNotes);
                }
            }
            catch (Exception ex)
            {
                Exception errExc = ex;
                // A failure while adding is logged and reported as false rather than rethrown.
                functionReturnValue = false;
                gLogs.WriteToLog(ref errExc, true, "");
            }

            return functionReturnValue;
        }

        internal static void UpdateParentNames(string parentTableName)
        {
        }
    }
}
