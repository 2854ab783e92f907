/*
 * Defines the Contacts table for the objTbl base class and adds two helpers for other code. The
 * constructor stores the design as positional pipe-separated lists in the Ex fields.
 * InitializeDesign copies them into the inherited fields and builds the empty typed table once, so
 * it has to run before ValidateDataRow or the base class reads them. FillLists fills the
 * Contact_Type combo, ValidateDataRow hands a row and the design to gBase.ValidateInput,
 * LookupContactInfo turns one stored contact into display strings, and AddContact saves a new
 * contact through NewDataRow and SaveDataRow.
 */
using System;
using System.Collections;
using System.Data;

namespace BaseCode6
{
    class objContacts : objTbl
    {
        #region "Base Code"

        #region "Private and Public Declarations"

        /// <summary>
        /// Each Ex field holds one part of the design and is copied, unchanged, by InitializeDesign
        /// into the inherited field of the same name without Ex.
        /// </summary>
        private string _tableNameEx;
        private string _fldNamesEx;
        private string _fldLabelsEx;
        private string _fldTypesEx;
        private string _fldLengthsEx;
        private string _fldFormatsEx;
        private string _fldRequiredEx;
        private string _fldVisibleEx;
        private string _fldCalcsEx;
        private string _fldControlsEx;
        private string _fldButtonsEx;
        private string _fldWidthsEx;
        private string _fldGroupsEx;
        private string _fldSectionsEx;
        private string _navigatorFldEx;
        private string _copyFieldEx;
        private string _dupCheckFldEx;
        private string _colorFldEx;
        private string _colorFieldsEx;
        private string _autoNumFieldEx;
        private int _autoNumStartEx;
        private string _column2FieldEx;
        private string _crossLinkFldEx;
        private string _defSortEx;
        private string _defLabelTemplateEx;
        private string _formTitleEx;
        private int _defaultColumnWidthEx;
        private int _defaultColumnWidth2Ex;
        private string _filterFieldsEx;
        private string _typeAheadFieldsEx;
        private string _storageFolderSettingEx;
        private string _storageFieldEx;
        private string _parentTableEx;
        private string _parentKeyFldEx;
        private string _parentNavFldEx;
        private string _childTablesEx;
        private string _optionBtnsEx;
        private string _optionSheetBtnsEx;
        private string _newItemOptionsEx;
        /// <summary>
        /// Built-in contact types, pipe-separated; FillLists appends any not yet in use to the
        /// Contact_Type list. This field has no base-class copy.
        /// </summary>
        private string _contactTypeList;

        #endregion

        #region "Constructor"

        public objContacts()
        {
            _tableNameEx = "Contacts";

            // Every pipe-separated list is positional: entry n of each list describes field n.
            _fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Company_Name|First_Name|Middle_Name|Last_Name|Street_Address|City|State|Zip_Code|Country|Phone_Number|Email_Address|Web_Site|Company_ID_No|Contact_Type|Additional_Notes|Contacts_ID";
            // A blank label follows a field whose label names several columns.
            _fldLabelsEx = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|Company Name|First / Middle / Last Name|||Street Address|City / State / Zip Code|||Country|Phone Number|E-mail Address|Web Site|Company ID No.|Contact Type|Additional Notes|Record ID";
            // mData.ColumnType maps these when the empty table is built: NUMERIC makes EditDate a
            // double column, while VARCHAR and TEXT fall to its default and give string columns.
            _fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|TEXT|VARCHAR";
            // These lengths go to gBase.ValidateInput with the other lists; EditDate and the TEXT
            // field Additional_Notes carry 0.
            _fldLengthsEx = "100|4|4|4|50|0|100|50|50|50|255|100|50|20|100|50|100|255|50|50|0|255";
            // The e-mail and web site formats make a double-click hand the address to the opener.
            _fldFormatsEx = "sys|sys|sys|sys|sys|sys|||||||||||email|url||||";
            // Counting from 0, entries 7 and 9 hold x, so First_Name and Last_Name are the
            // required fields; Company_Name may stay empty, which the navigator calculation allows
            // for.
            _fldRequiredEx = "|||||||x||x||||||||||||";
            // An x marks IsActive, IsDeleted and Company_Name through Additional_Notes as visible;
            // KeyID, IsEdited, Editor, EditDate and the calculated Contacts_ID have none.
            _fldVisibleEx = "|x|x||||x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|";
            // The navigator value is the person, after the company when there is one.
            _fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||||||||||||||||@IF([Company_Name] = '' ! [Last_Name], [First_Name] ! [Company_Name] - [Last_Name], [First_Name])";
            // The three cbo-add entries are State, Country and Contact_Type, the combo lists
            // FillLists fills; txt-mm is on Additional_Notes.
            _fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|txt|txt|txt|txt|txt|txt|cbo-add|txt|cbo-add|txt|txt|txt|txt|cbo-add|txt-mm|txt";
            _fldButtonsEx = "|||||||||||||||||||||";
            _fldWidthsEx = "1|1|1|1|1|0.5|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1";
            // "2+" starts a group of three fields on one row.
            _fldGroupsEx = "|||||||2+||||2+||||||||||";
            _fldSectionsEx = "|||||||||||||||||||||";
            // The navigator is the calculated Contacts_ID, the last field; the duplicate check and
            // label template below use the same field.
            _navigatorFldEx = _tableNameEx + "_ID";
            // A copy is a colleague at the same place: the first name is marked as the copy.
            _copyFieldEx = "First_Name";
            _dupCheckFldEx = _tableNameEx + "_ID";
            _colorFldEx = "Contact_Type";
            _colorFieldsEx = "IsActive|Contact_Type|City|State|Country";
            _autoNumFieldEx = "";
            _autoNumStartEx = 0;
            _column2FieldEx = "";
            _crossLinkFldEx = "";
            _defSortEx = "Company_Name ASC, Last_Name ASC, First_Name ASC";
            _defLabelTemplateEx = "[" + _tableNameEx + "_ID]";
            _formTitleEx = "People & Places";
            _defaultColumnWidthEx = 320;
            _defaultColumnWidth2Ex = 0;
            _filterFieldsEx = "IsActive|Contact_Type|City|State|Country";
            _typeAheadFieldsEx = "";
            _storageFolderSettingEx = "";
            _storageFieldEx = "";
            // Contacts has no parent table; its one child is Contact_Notes, whose design names
            // Contacts as its parent and uses the two field names below.
            _parentTableEx = "";
            // The names the child tables use for this table's key and navigator value.
            _parentKeyFldEx = "Contacts_KeyID";
            _parentNavFldEx = "Contacts_ID";
            _childTablesEx = "Contact_Notes";
            _optionBtnsEx = "";
            _optionSheetBtnsEx = _optionBtnsEx;
            _newItemOptionsEx = "";
            _contactTypeList = "Customer|Vendor|Venue|Staff|Other";
        }

        #endregion

        #region "InitializeDesign"

        /// <summary>
        /// Copies the design into the base-class fields; the empty table is built on the first call.
        /// </summary>
        internal override void InitializeDesign()
        {
            try
            {
                _tableName = _tableNameEx;
                _fldNames = _fldNamesEx;
                _fldLabels = _fldLabelsEx;
                _fldTypes = _fldTypesEx;
                _fldLengths = _fldLengthsEx;
                _fldFormats = _fldFormatsEx;
                _fldRequired = _fldRequiredEx;
                _fldVisible = _fldVisibleEx;
                _fldCalcs = _fldCalcsEx;
                _fldControls = _fldControlsEx;
                _fldButtons = _fldButtonsEx;
                _fldWidths = _fldWidthsEx;
                _fldGroups = _fldGroupsEx;
                _fldSections = _fldSectionsEx;
                _navigatorFld = _navigatorFldEx;
                _copyField = _copyFieldEx;
                _dupCheckFld = _dupCheckFldEx;
                _colorFld = _colorFldEx;
                _colorFields = _colorFieldsEx;
                _autoNumField = _autoNumFieldEx;
                _autoNumStart = _autoNumStartEx;
                _column2Field = _column2FieldEx;
                _crossLinkFld = _crossLinkFldEx;
                _defSort = _defSortEx;
                _defLabelTemplate = _defLabelTemplateEx;
                _formTitle = _formTitleEx;
                _defaultColumnWidth = _defaultColumnWidthEx;
                _defaultColumnWidth2 = _defaultColumnWidth2Ex;
                _filterFields = _filterFieldsEx;
                _typeAheadFields = _typeAheadFieldsEx;
                _storageFolderSetting = _storageFolderSettingEx;
                _storageField = _storageFieldEx;
                _parentTable = _parentTableEx;
                _parentKeyFld = _parentKeyFldEx;
                _parentNavFld = _parentNavFldEx;
                _childTables = _childTablesEx;
                _optionBtns = _optionBtnsEx;
                _optionSheetBtns = _optionSheetBtnsEx;
                _newItemOptions = _newItemOptionsEx;

                // _newTbl survives later calls, so calling InitializeDesign again refreshes the
                // design strings but keeps the table first built. Since KeyID is in the field
                // list, CreateEmptyTable makes it the primary key.
                if (_newTbl == null)
                {
                    _newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion

        #region "ActiveConnection"

        /// <summary>
        /// Contacts has no database of its own: it uses the connection string of whichever database
        /// mData holds as current.
        /// </summary>
        internal override string ActiveConnection()
        {
            return mData.CurrentConnectionString;
        }

        #endregion

        #region "CloseTableObject"

        internal override void CloseTableObject()
        {
        }

        #endregion

        #region "FillLists"

        /// <summary>
        /// The contact types already used come first; the built-in ones are added when missing.
        /// </summary>
        internal override void FillLists(ref ctrlFlds cFlds)
        {
            // arrFlds names the fields filled here and goes to FillListBoxes together with them.
            ArrayList arrFlds = new ArrayList();

            try
            {
                // Values come only from active rows not marked deleted. If those are Vendor and
                // Partner, the list becomes Vendor, Partner, Customer, Venue, Staff, Other.
                // ArrayList.Contains compares exactly, so a stored 'vendor' does not stop Vendor
                // from being added.
                ArrayList arrData = ReadFieldList("Contact_Type", mData.FILTER_ACTIVE, "");
                foreach (string it in _contactTypeList.Split('|'))
                {
                    if (!arrData.Contains(it))
                    {
                        arrData.Add(it);
                    }
                }
                cFlds.FillComboListBox(arrData, "Contact_Type", true, true);
                arrFlds.Add("Contact_Type");

                // State and Country list the values already used.
                FillListBoxes(ref cFlds, ref arrFlds);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion

        #region "RunToolsOption"

        internal override bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            // Contacts has no linked lists or options of its own.
            return false;
        }

        #endregion

        #region "ValidateDataRow"

        internal override bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            bool validate = false;

            try
            {
                // The checks read the base-class copies of the design, filled by InitializeDesign;
                // an exception is logged and counts as a failed check.
                validate = gBase.ValidateInput(ref dRow, _fldNames, _fldTypes, _fldLabels, _fldFormats, _fldLengths, _fldRequired, _fldCalcs, _fldControls, isNewRecord, promptUser);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                validate = false;
            }

            return validate;
        }

        #endregion

        #endregion

        #region "Custom Code"

        /// <summary>
        /// Fills the contact's details from its key, or else from the other key or navigator value
        /// given; false when there is no such contact.
        /// </summary>
        internal bool LookupContactInfo(ref string companyKeyID, ref string companyName, ref string companyAddress, ref string phones, ref string webSiteEmailAdd, ref string companyIDNo, string otherCompanyKey = "", string otherCompanyID = "")
        {
            try
            {
                // The key is chosen in order: companyKeyID when not empty, else otherCompanyKey;
                // only when both are empty is the otherCompanyID navigator value looked up in
                // Contacts_ID.
                string keyID = companyKeyID.Length > 0 ? companyKeyID : otherCompanyKey;
                if (keyID.Length == 0 && otherCompanyID.Length > 0)
                {
                    keyID = gBase.ReadKeyByNavigatorValue(_tableName, _navigatorFld, otherCompanyID, false);
                }
                // When no key is found or no row matches it, the method returns false and leaves
                // every ref argument as passed in.
                DataRow dRow = keyID.Length > 0 ? ReadDataRow(keyID) : null;
                if (dRow == null)
                {
                    return false;
                }

                string person = JoinFilled(" ", dRow["First_Name"], dRow["Middle_Name"], dRow["Last_Name"]);
                // The key found is written back, so a caller that gave only a navigator value
                // learns the contact's key.
                companyKeyID = keyID;
                // Without a company the person's joined name is used, e.g. 'F M L'; ToString of a
                // DBNull field is empty, so a null company falls back too.
                companyName = dRow["Company_Name"].ToString().Length > 0 ? dRow["Company_Name"].ToString() : person;
                // Empty parts drop out at each level: street S, city C, no state, zip Z and
                // country K give 'S', then 'C Z', then 'K' on three lines.
                companyAddress = JoinFilled("\r\n", dRow["Street_Address"], JoinFilled(" ", JoinFilled(", ", dRow["City"], dRow["State"]), dRow["Zip_Code"]), dRow["Country"]);
                phones = dRow["Phone_Number"].ToString();
                // Web site first, then e-mail address, each on its own line; either may be
                // missing.
                webSiteEmailAdd = JoinFilled("\r\n", dRow["Web_Site"], dRow["Email_Address"]);
                companyIDNo = dRow["Company_ID_No"].ToString();
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return false;
            }
        }

        /// <summary>
        /// Skips values whose text is empty, so DBNull fields vanish; each value must be non-null,
        /// as ToString is called on it. A space with A, empty and B gives 'A B'.
        /// </summary>
        private static string JoinFilled(string separator, params object[] values)
        {
            var filled = new ArrayList();
            foreach (object value in values)
            {
                if (value.ToString().Length > 0) filled.Add(value.ToString());
            }
            return string.Join(separator, (string[])filled.ToArray(typeof(string)));
        }

        /// <summary>
        /// Saves a new active contact through the same calculations and checks as the form.
        /// </summary>
        internal bool AddContact(string companyName, string firstName, string lastName, string midName, string streetAddress, string cityName, string stateName, string zipCode, string countryName, string phoneNo, string emailAddress, string contactType, string additionalNotes = "")
        {
            // The two empty arguments are in the places where objCtNotes passes the contact's key
            // and navigator value; Contacts has no parent table.
            DataRow dRow = NewDataRow("", "");
            dRow["Company_Name"] = companyName;
            dRow["First_Name"] = firstName;
            dRow["Last_Name"] = lastName;
            dRow["Middle_Name"] = midName;
            dRow["Street_Address"] = streetAddress;
            dRow["City"] = cityName;
            dRow["State"] = stateName;
            dRow["Zip_Code"] = zipCode;
            dRow["Country"] = countryName;
            dRow["Phone_Number"] = phoneNo;
            dRow["Email_Address"] = emailAddress;
            dRow["Contact_Type"] = contactType;
            dRow["Additional_Notes"] = additionalNotes;
            // The result is SaveDataRow's; there is no try here, so any exception thrown in this
            // method reaches the caller.
            return SaveDataRow(ref dRow, true, false);
        }

        #endregion
    }
}
