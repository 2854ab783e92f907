/*
 * Defines the Contact_Notes table, a child of Contacts, for the objTbl base class, and records
 * e-mails sent to customers as notes. As in objContacts, the constructor holds the design as
 * positional pipe lists and InitializeDesign copies them into the inherited fields and builds the
 * empty table once. The contact picker ties the two tables: FillLists asks RunToolsOption to fill
 * Contacts_ID from active contacts, and when a contact is chosen RunToolsOption looks up its key,
 * writes it into the hidden Contacts_KeyID and records it as the parent key.
 * UpdateEmailedCustomers reads each contact through the Contacts table object and saves one note
 * per contact.
 */
using System;
using System.Collections;
using System.Data;

namespace BaseCode6
{
    class objCtNotes : objTbl
    {
        #region "Base Code"

        #region "Private and Public Declarations"

        /// <summary>
        /// InitializeDesign copies each Ex field into the inherited field of the same name without
        /// Ex.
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

        #endregion

        #region "Constructor"

        public objCtNotes()
        {
            _tableNameEx = "Contact_Notes";

            // Every pipe-separated list is positional: entry n of each list describes field n.
            _fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Contacts_ID|Note_Date|Note_Type|Note_Subject|Note_Text|Contacts_KeyID|Contact_Notes_ID";
            // Note_Date (entry 7) carries the 1+ group below, so its label names Note_Type as well
            // and Note_Type's own label is blank.
            _fldLabelsEx = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|Contact|Note Date / Type||Subject|Note|Contacts Key|Record ID";
            // DATETIME is not among mData.ColumnType's cases, so Note_Date is a string column
            // holding yyyy-MM-dd text, which is why UpdateEmailedCustomers writes that format.
            _fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|DATETIME|VARCHAR|VARCHAR|TEXT|VARCHAR|VARCHAR";
            _fldLengthsEx = "100|4|4|4|50|0|255|0|50|100|0|50|255";
            // The d on Note_Date lets gText.ConvertDataToText parse the stored text and print it
            // as a short date.
            _fldFormatsEx = "sys|sys|sys|sys|sys|sys||d|||||";
            // Required, counting from 0: Contacts_ID (6), Note_Date (7) and Note_Subject (9), so
            // every note names its contact.
            _fldRequiredEx = "||||||x|x||x|||";
            // Contacts_KeyID and Contact_Notes_ID are not marked visible; the key is set from the
            // chosen contact instead of typed.
            _fldVisibleEx = "|x|x||||x|x|x|x|x||";
            // The navigator joins date and subject: date D with subject S gives 'D - S'; the
            // system fields default as in Contacts.
            _fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM|||||||[Note_Date] - [Note_Subject]";
            // Contacts_ID is the cbo-refresh- combo that RunToolsOption fills and reacts to;
            // Note_Type is a cbo-add list and Note_Text a txt-mm field.
            _fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|cbo-refresh-|txt|cbo-add|txt|txt-mm|txt|txt";
            _fldButtonsEx = "||||||||||||";
            _fldWidthsEx = "1|1|1|1|1|0.5|1|1|1|1|1|1|1";
            _fldGroupsEx = "|||||||1+|||||";
            _fldSectionsEx = "||||||||||||";
            _navigatorFldEx = _tableNameEx + "_ID";
            _copyFieldEx = "Note_Subject";
            // Notes may repeat: the same subject on the same day is a second note, not a mistake.
            _dupCheckFldEx = "";
            _colorFldEx = "Note_Type";
            _colorFieldsEx = "IsActive|Note_Type";
            _autoNumFieldEx = "";
            _autoNumStartEx = 0;
            _column2FieldEx = "";
            _crossLinkFldEx = "";
            // Groups notes by contact; since dates are yyyy-MM-dd text, DESC on Note_Date puts the
            // newest first.
            _defSortEx = "Contacts_ID ASC, Note_Date DESC";
            _defLabelTemplateEx = "[" + _tableNameEx + "_ID]";
            _formTitleEx = "Contact Notes";
            _defaultColumnWidthEx = 360;
            _defaultColumnWidth2Ex = 0;
            _filterFieldsEx = "IsActive|Contacts_ID|Note_Type";
            _typeAheadFieldsEx = "";
            _storageFolderSettingEx = "";
            _storageFieldEx = "";
            // Contacts is the parent: gBase reads its keys and list values by this table name in
            // RunToolsOption and UpdateEmailedCustomers.
            _parentTableEx = "Contacts";
            // Contacts_KeyID holds the contact's key; Contacts_ID is the name picked from the list.
            _parentKeyFldEx = "Contacts_KeyID";
            _parentNavFldEx = "Contacts_ID";
            _childTablesEx = "";
            _optionBtnsEx = "";
            _optionSheetBtnsEx = _optionBtnsEx;
            _newItemOptionsEx = "";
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

                // Built only while _newTbl is null, so later calls leave the first table in place;
                // KeyID becomes its primary key.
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
        /// Uses mData's current connection string, the same one objContacts returns, so notes and
        /// contacts come from one database.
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
        /// The contact list is filled through RunToolsOption; the other lists list the values used.
        /// </summary>
        internal override void FillLists(ref ctrlFlds cFlds)
        {
            // arrFlds lists Contacts_ID, already filled through RunToolsOption, when it is passed
            // to FillListBoxes.
            ArrayList arrFlds = new ArrayList();

            try
            {
                // The fill goes through the inherited _cFlds, not the cFlds argument, so it
                // reaches whichever controls _cFlds refers to.
                RunToolsOption(_parentNavFld, "", "", (int)clsProgs.MyCtrlActions.cmboBoxFillWRefresh, "");
                arrFlds.Add(_parentNavFld);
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
            try
            {
                // Only two actions are handled, each only for Contacts_ID; any other action or
                // field falls through and nothing happens.
                switch (ctrlAction)
                {
                    case (int)clsProgs.MyCtrlActions.cmboBoxSuperChange:
                        if (fieldName == _parentNavFld)
                        {
                            // Contacts_KeyID follows the contact chosen; an empty choice clears it.
                            string keyID = fieldValue.Length > 0 ? gBase.ReadKeyByNavigatorValue(_parentTable, fieldName, fieldValue, false) : "";
                            // Writing the key into the hidden Contacts_KeyID keeps the stored key
                            // in step with the name shown.
                            _cFlds.SetFieldValue(keyID, _parentKeyFld, "");
                            // The base-class _parentRecordKeyID takes the same key, or empty text
                            // when the choice is cleared.
                            _parentRecordKeyID = keyID;
                        }
                        break;

                    case (int)clsProgs.MyCtrlActions.cmboBoxFillWRefresh:
                        if (fieldName == _parentNavFld)
                        {
                            // The list holds the Contacts_ID navigator values of active, undeleted
                            // contacts only, read from the Contacts table by name rather than from
                            // this table.
                            _cFlds.FillComboListBox(gBase.ReadFieldList(_parentTable, fieldName, mData.FILTER_ACTIVE, "", false, false), fieldName, true, true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }

            // false whatever the action, even after handling it.
            return false;
        }

        #endregion

        #region "ValidateDataRow"

        internal override bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            bool validate = false;

            try
            {
                // The checks use the inherited design copies set by InitializeDesign; an exception
                // is logged and the row counts as invalid.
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
        /// Records, on today's date, that each customer was e-mailed with this subject.
        /// </summary>
        internal void UpdateEmailedCustomers(ref string[] customerKeyIDs, string emailSubject)
        {
            try
            {
                bool wasInitialized = false;
                // Ends at once, writing no notes, when gBase reports the Contacts table object as
                // not initialized.
                if (!gBase.IsObjectInitialized(ref wasInitialized, _parentTable)) return;
                objTbl contacts = gBase.ReferenceToTableObject(_parentTable);

                foreach (string keyID in customerKeyIDs)
                {
                    // Keys with no Contacts row are skipped, so a key without a contact writes no
                    // note.
                    DataRow contact = contacts.ReadDataRow(keyID);
                    if (contact == null) continue;

                    // The contact's key and its Contacts_ID navigator value are passed in as the
                    // note's parent values.
                    DataRow dRow = NewDataRow(keyID, contact[_parentNavFld].ToString());
                    // Stored as yyyy-MM-dd text to match the string column and the DESC sort.
                    dRow["Note_Date"] = DateTime.Today.ToString("yyyy-MM-dd");
                    dRow["Note_Type"] = "E-mail";
                    dRow["Note_Subject"] = emailSubject;
                    dRow["Note_Text"] = "E-mailed: " + emailSubject;
                    // The save result is not checked, so a rejected note for one customer does not
                    // stop the rest; an exception, though, ends the loop, since the try encloses
                    // it.
                    SaveDataRow(ref dRow, true, false);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion
    }
}
