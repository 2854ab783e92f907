/*
 * Defines the Projects table for the table framework and adds a project schedule window. The
 * constructor fills pipe-delimited design strings, and InitializeDesign copies them onto the
 * inherited fields, then builds an empty table if none exists yet. Overrides fill combo lists, set
 * every open task to the completed status when a project is completed, validate rows, and run
 * option buttons and lookup actions by action code. An option button opens a form holding a
 * ctrlSched control. The control raises events that this class answers by loading task rows for
 * the listed projects, saving rows through the Project_Items table object and opening edit forms.
 * The window's state is held in _sDlg, _cSched and _scheduleIsOpen, which CloseSchedulePage resets
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    /// <summary>
    /// Table definition for projects; all behaviour not shown here comes from objTbl.
    /// </summary>
    class objProjects : objTbl
    {
        /// <summary>
        /// Design values set by the constructor and applied by InitializeDesign. Each
        /// pipe-delimited string has one entry per field, matched by position to _fldNamesEx (24
        /// entries), so adding a field means adding an entry to every one of them at the same
        /// position.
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
        private int _defaultColumnWidthEx2;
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

        //CUSTOM******
        private string _statusList;
        /// <summary>
        /// Sort order for the task rows loaded into the schedule.
        /// </summary>
        private string _sortText;

        /// <summary>
        /// Schedule window state: the host form, a flag set only after the control initialises, and
        /// the task filter built by the last LoadScheduleData run.
        /// </summary>
        private Form _sDlg;
        private bool _scheduleIsOpen;
        private string _scheduleFilter;
        private ctrlSched __cSched;

        /// <summary>
        /// Task colour settings loaded from user preferences; _clrsDisabld is true only when the
        /// stored flag is "1".
        /// </summary>
        private bool _clrsDisabld;
        private string _clrVals;
        private string _clrLbls;

        /// <summary>
        /// Assigning this property moves the six schedule event handlers from the old control to
        /// the new one. Setting it to null therefore unhooks the closed control, so its later
        /// events no longer reach this object.
        /// </summary>
        private ctrlSched _cSched
        {
            get
            {
                return this.__cSched;
            }
            set
            {
                if (this.__cSched != null)
                {
                    this.__cSched._ClosePage -= this._cSched__ClosePage;
                    this.__cSched._RequestAddEditRecord -= this._cSched__RequestAddEditRecord;
                    this.__cSched._RequestLoadData -= this._cSched__RequestLoadData;
                    this.__cSched._RequestSaveDataRow -= this._cSched__RequestSaveDataRow;
                    this.__cSched._RequestViewReadOnlyForm -= this._cSched__RequestViewReadOnlyForm;
                    this.__cSched._RequestShowColorDialog -= this._cSched__RequestShowColorDialog;
                }
                this.__cSched = value;
                if (this.__cSched != null)
                {
                    this.__cSched._ClosePage += this._cSched__ClosePage;
                    this.__cSched._RequestAddEditRecord += this._cSched__RequestAddEditRecord;
                    this.__cSched._RequestLoadData += this._cSched__RequestLoadData;
                    this.__cSched._RequestSaveDataRow += this._cSched__RequestSaveDataRow;
                    this.__cSched._RequestViewReadOnlyForm += this._cSched__RequestViewReadOnlyForm;
                    this.__cSched._RequestShowColorDialog += this._cSched__RequestShowColorDialog;
                }
            }
        }

        /// <summary>
        /// Only the Ex fields are set here; the inherited design fields stay unset until
        /// InitializeDesign copies them.
        /// </summary>
        public objProjects() : base()
        {
            this._tableNameEx = "Projects";
            this._fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Contacts_ID|Project_Name|Reference_No|Project_Description|Project_Category|Project_Manager|Project_Status|Start_Date|End_Date|Finished_Date|Estimated_Hours|Actual_Hours|Estimated_To_Actual|Comments|Contacts_KeyID|Project_Status_Text|Is_Released|Projects_ID";
            // A label that covers several grouped fields sits on the first field of the run, and
            // the entries after it are empty; for example, "Project Name / Ref. No" is on
            // Project_Name and Reference_No has an empty label.
            this._fldLabelsEx = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|Customer Name|Project Name / Ref. No||Description|Category / Manager||Current Status|Phase Start / Phase End / Finished Date|||Est. / Actual Hrs / Var.|||Addt'l. Comments|Contacts Key|Status Text|Is Released|Record ID";
            this._fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|VARCHAR|VARCHAR|TEXT|VARCHAR|VARCHAR|VARCHAR|DATETIME|DATETIME|DATETIME|NUMERIC|NUMERIC|NUMERIC|TEXT|VARCHAR|VARCHAR|VARCHAR|VARCHAR";
            this._fldLengthsEx = "100|4|4|4|50|0|255|50|30|0|50|100|30|0|0|0|0|0|0|0|50|100|4|255";
            this._fldFormatsEx = "sys|sys|sys|sys|sys|sys||||||||d|d|d|n2|n2|n2|||||";
            this._fldRequiredEx = "||||||x|x|||x||x|||||||||||";
            this._fldVisibleEx = "|x|x||||x|x|x|x|x|x|x|x|x|x|x|x|x|x||||";
            // Start_Date and End_Date are the earliest task start and latest task end among this
            // project's non-deleted Project_Items, and the two hour fields are their sums. [KeyID]
            // and the other bracketed names stand for this record's fields. Estimated_To_Actual is
            // estimated minus actual, so 40 and 35 give 5. Projects_ID is built from category,
            // name and manager, for example "Web - Portal (Lee)".
            this._fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||||||||SELECT MIN(Task_Start_Date) FROM Project_Items WHERE Projects_KeyID = '[KeyID]' AND IsDeleted = 'No'|SELECT MAX(Task_End_Date) FROM Project_Items WHERE Projects_KeyID = '[KeyID]' AND IsDeleted = 'No'||SELECT SUM(Task_Estimated_Hours) FROM Project_Items WHERE Projects_KeyID = '[KeyID]' AND IsDeleted = 'No'|SELECT SUM(Task_Actual_Hours) FROM Project_Items WHERE Projects_KeyID = '[KeyID]' AND IsDeleted = 'No'|@NUMBER([Estimated_Hours] - [Actual_Hours])|||@RIGHTDASH([Project_Status])|@IF([Project_Status_Text] = Released ! Yes ! No)|[Project_Category] - [Project_Name] ([Project_Manager])";
            this._fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|cbo-refresh|txt|txt|txt-m|cbo-add|cbo-add|cbo-add|txt-ro|txt-ro|txt|txt-ro|txt-ro|txt-ro|txt-m|txt|txt|txt|txt";
            this._fldButtonsEx = "|||||||||||||||||||||||";
            this._fldWidthsEx = "1|1|1|1|1|0.5|1|1.75|1.25|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1";
            this._fldGroupsEx = "|1+||||||1+|||1+|||2+|||2+|||||||";
            this._fldSectionsEx = "||||||||||||Add Supporting Documents in Attachments-@rnt|||||||||||";
            // Navigation, copying and duplicate checks all use Projects_ID, the composed value
            // from the last calc entry.
            this._navigatorFldEx = this._tableNameEx + "_ID";
            this._copyFieldEx = this._tableNameEx + "_ID";
            this._dupCheckFldEx = this._tableNameEx + "_ID";
            this._colorFldEx = "Project_Status";
            this._colorFieldsEx = "IsActive|Is_Released|Project_Status|Project_Category|Project_Manager|Finished_Date";
            this._autoNumFieldEx = "Reference_No";
            // Reference_No is the auto-numbered field, with 100000 as its start value.
            this._autoNumStartEx = 100000;
            this._column2FieldEx = "Project_Status";
            this._crossLinkFldEx = "";
            this._defSortEx = "Project_Category ASC, Project_Name ASC, Project_Manager ASC";
            this._defLabelTemplateEx = "[" + this._tableNameEx + "_ID]";
            this._formTitleEx = this._tableNameEx.Replace("_", " ");
            this._defaultColumnWidthEx = 320;
            this._defaultColumnWidthEx2 = 260;
            this._filterFieldsEx = "IsActive|Contacts_ID|Is_Released|Project_Status|Project_Category|Project_Manager";
            this._typeAheadFieldsEx = "";
            this._storageFolderSettingEx = "";
            this._storageFieldEx = "";
            this._parentTableEx = "";
            this._parentKeyFldEx = "Projects_KeyID";
            this._parentNavFldEx = "Projects_ID";
            this._childTablesEx = "Project_Items";
            // The button captions match the texts that RunToolsOption compares against, except for
            // the trailing '+'.
            this._optionBtnsEx = "View Project Schedule+|Set Task Colors+";
            this._optionSheetBtnsEx = this._optionBtnsEx;
            this._newItemOptionsEx = "";

            // The exact texts here are shared: FillLists adds them to the Project_Status list,
            // RecordSaved compares against "50-Complete", and the colour dialog offers them as
            // values. Renaming one therefore changes all three.
            this._statusList = "10-Not Started|20-In Progress|30-In Review|40-On Hold|50-Complete|99-Cancelled";
            // The schedule lists its tasks by project and then by item number.
            this._sortText = "Projects_ID ASC, Item_No ASC";

            this._sDlg = null;
            this._scheduleIsOpen = false;
            this._scheduleFilter = "";
            this._cSched = null;

            this._clrsDisabld = false;
            this._clrVals = "";
            this._clrLbls = "";
        }
        /// <summary>
        /// Applies the design strings to the inherited fields. Any exception is logged and does not
        /// propagate, so a failure can leave some fields unset.
        /// </summary>
        internal override void InitializeDesign()
        {
            try
            {
                this._tableName = this._tableNameEx;
                this._fldNames = this._fldNamesEx;
                this._fldLabels = this._fldLabelsEx;
                this._fldTypes = this._fldTypesEx;
                this._fldLengths = this._fldLengthsEx;
                this._fldFormats = this._fldFormatsEx;
                this._fldRequired = this._fldRequiredEx;
                this._fldVisible = this._fldVisibleEx;
                this._fldCalcs = this._fldCalcsEx;
                this._fldControls = this._fldControlsEx;
                this._fldButtons = this._fldButtonsEx;
                this._fldWidths = this._fldWidthsEx;
                this._fldGroups = this._fldGroupsEx;
                this._fldSections = this._fldSectionsEx;
                this._navigatorFld = this._navigatorFldEx;
                this._copyField = this._copyFieldEx;
                this._dupCheckFld = this._dupCheckFldEx;
                this._colorFld = this._colorFldEx;
                this._colorFields = this._colorFieldsEx;
                this._autoNumField = this._autoNumFieldEx;
                this._autoNumStart = this._autoNumStartEx;
                this._column2Field = this._column2FieldEx;
                this._defSort = this._defSortEx;
                this._defLabelTemplate = this._defLabelTemplateEx;
                this._formTitle = this._formTitleEx;
                this._defaultColumnWidth = this._defaultColumnWidthEx;
                this._defaultColumnWidth2 = this._defaultColumnWidthEx2;
                this._filterFields = this._filterFieldsEx;
                this._crossLinkFld = this._crossLinkFldEx;
                this._parentTable = this._parentTableEx;
                this._parentKeyFld = this._parentKeyFldEx;
                this._parentNavFld = this._parentNavFldEx;
                this._childTables = this._childTablesEx;
                this._optionBtns = this._optionBtnsEx;
                this._optionSheetBtns = this._optionSheetBtnsEx;
                this._newItemOptions = this._newItemOptionsEx;
                this._storageFolderSetting = this._storageFolderSettingEx;
                this._storageField = this._storageFieldEx;
                this._typeAheadFields = this._typeAheadFieldsEx;

                // The empty table is built only once, so repeated calls keep the existing _newTbl.
                if (this._newTbl == null)
                {
                    this._newTbl = mData.CreateEmptyTable(ref this._fldNames, ref this._fldTypes, this._tableName);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
        /// <summary>
        /// Every record of this table uses the application's current connection string.
        /// </summary>
        internal override string ActiveConnection()
        {
            //This is used in case you have a different connection string for each record, such as in the case of System
            return mData.CurrentConnectionString;
        }
        /// <summary>
        /// Closes any open schedule without reloading the worksheet (hasChanges is false). All
        /// errors are ignored.
        /// </summary>
        internal override void CloseTableObject()
        {
            try
            {
                //CUSTOM CODE - BE SURE TO CLOSE ANY RESOURCES OR DISPATCH ANY CLASS OBJECTS THAT MIGHT HAVE BEEN USED IN THIS CLASS
                DataTable schedTable = null;
                this.CloseSchedulePage(ref schedTable, false);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Walks the field controls by position. A cbo-refresh field is filled through
        /// RunToolsOption action 300. Project_Status gets the values already in the table merged
        /// with _statusList. Every other field is skipped. The fields that were handled are then
        /// passed to FillListBoxes.
        /// </summary>
        internal override void FillLists(ref ctrlFlds cFlds)
        {
            //CUSTOM CODE - FILLS ANY FIELDS WITH LISTS AND LOOKUPS HARCODED IN THE DEFINITION FILE 
            ArrayList arFldList = new ArrayList();
            ArrayList arBtnList = new ArrayList();
            string[] aFlds = this._fldNames.Split(new char[] { '|' });
            string[] aCntrls = this._fldControls.Split(new char[] { '|' });
            try
            {
                string whereClause = "IsDeleted = 'No' AND IsActive = 'Yes'";
                string fldName = "";
                bool dRev = true;
                bool fLim = true;
                for (int i = 0, loopTo = aCntrls.GetUpperBound(0); i <= loopTo; i++)
                {
                    fldName = aFlds[i];
                    dRev = true;
                    fLim = true;
                    // For a cbo-refresh field the list is filled inside RunToolsOption. arFldList
                    // is empty or null at that point, so the fill below is skipped, but the name
                    // is still added to arBtnList.
                    if (aCntrls[i] == "cbo-refresh" | aCntrls[i] == "cbo-refresh-")
                        this.RunToolsOption(fldName, "", "", 300, "");
                    else if (fldName == "Project_Status")
                    {
                        arFldList = this.ReadFieldList(fldName, whereClause, "");
                        // The standard statuses are merged in, and duplicates are skipped. For
                        // example, if the table yields only "20-In Progress", the other five are
                        // appended, giving six entries.
                        foreach (string itm in this._statusList.Split(new char[] { '|' }))
                        {
                            if (!arFldList.Contains(itm))
                                arFldList.Add(itm);
                        }
                    }
                    else
                        fldName = "";
                    // Fields whose name was cleared above are left out of arBtnList.
                    if (fldName.Length > 0)
                    {
                        arBtnList.Add(fldName);
                        if (arFldList != null && arFldList.Count > 0)
                        {
                            cFlds.FillComboListBox(arFldList, fldName, dRev, fLim);
                            arFldList.Clear();
                        }
                    }
                }
                this.FillListBoxes(ref cFlds, ref arBtnList);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            finally
            {
                if (arFldList != null)
                {
                    arFldList.Clear();
                    arFldList = null;
                }
                if (arBtnList != null)
                {
                    arBtnList.Clear();
                    arBtnList = null;
                }
                aFlds = null;
                aCntrls = null;
            }
        }
        /// <summary>
        /// Closes an open schedule when the form closes, with hasChanges false, so the worksheet is
        /// not reloaded. All errors are ignored.
        /// </summary>
        internal override void FormIsClosing()
        {
            try
            {
                //CUSTOM CODE - OPTIONAL: CLOSE ANY OPEN SUB FORM OPENED FROM THIS CLASS - SUCH AS THE SCHEDULER
                DataTable schedTable = null;
                this.CloseSchedulePage(ref schedTable, false);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Project_Items is the table that the date and hour calc entries query, so a saved task
        /// triggers a recalculation of the project record.
        /// </summary>
        internal override void ParentChildRecordSaved(string childTableName, string parentKeyID)
        {
            try
            {
                //THIS IS WHERE YOU CAN PUT CALCULATION STATEMENTS TO UPDATE PARENT FIELDS BASED ON CHANGED IN THE CHILD TABLE VALUES
                if (childTableName == "Project_Items")
                    this.RecalculateRecord(true);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
        /// <summary>
        /// When a saved project's status is exactly "50-Complete", every non-deleted task linked to
        /// it by Projects_KeyID is set to that status. The child sheet is reloaded only if at least
        /// one task row changed.
        /// </summary>
        internal override void RecordSaved(ref DataRow dRow, bool isNewRecord)
        {
            try
            {
                //CUSTOM CODE - OPTIONAL
                //UPDATES ALL CHILD TASKS TO COMPLETE WHEN THE PROJECT STATUS IS COMPLETE
                if (dRow == null)
                    return;
                string pStatus = dRow["Project_Status"].ToString();
                if (pStatus == "50-Complete")
                {
                    string kVal = dRow[mData.FLD_KEYID].ToString();
                    // Single quotes are doubled inside the literals; for example, a key ab'c
                    // becomes 'ab''c'.
                    string strSql = "UPDATE Project_Items SET Task_Status = '" + pStatus.Replace("'", "''") + "' WHERE " + this._parentKeyFld + " = '" + kVal.Replace("'", "''") + "' AND IsDeleted = 'No'";
                    if (gData.ExecuteUpdateQuery(this._connString, strSql, false, false) > 0)
                    {
                        this._lastParentKey = "";
                        this.LoadChildSheetData(kVal, false);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
        internal override bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            bool returnValue = false;
            try
            {
                // The two button captions are checked before ctrlAction, so these buttons open
                // their windows whatever action code comes with them.
                if (buttonText == "View Project Schedule")
                    this.ShowSchedule();
                else if (buttonText == "Set Task Colors")
                    this.ShowTaskColorDialog(true);
                else
                {
                    switch (ctrlAction)
                    {
                        case 100: // RUN NAVIGATION.SELECTED 
                            {

                                break;
                            }
                        // Resolves the typed navigator value to the linked record's key and writes
                        // it into the key field. An empty value writes an empty key. Fields other
                        // than the two listed leave everything unchanged.
                        case 200: // SELECT OVER REMOTE TABLE  
                            {
                                string sTbl = "";
                                string sFld = "";
                                string pKey = "";
                                if (fieldName == this._parentNavFld)
                                {
                                    sTbl = this._parentTable;
                                    sFld = this._parentKeyFld;
                                }
                                else if (fieldName == "Contacts_ID")
                                {
                                    sTbl = "Contacts";
                                    sFld = "Contacts_KeyID";
                                }
                                else
                                    break;
                                if (fieldValue.Length > 0)
                                    pKey = gBase.ReadKeyByNavigatorValue(sTbl, fieldName, fieldValue, false);
                                this._cFlds.SetFieldValue(pKey, sFld, "");
                                if (fieldName == this._parentNavFld)
                                    this._parentRecordKeyID = pKey;
                                break;
                            }
                        // Reloads a lookup combo from the active records of the linked table, for
                        // example the Contacts_ID list used by FillLists.
                        case 300: // REFRESH COMBO LIST  
                            {
                                string whereClause = mData.FILTER_ACTIVE;
                                ArrayList arLkpList = null;
                                if (fieldName == this._parentNavFld)
                                    arLkpList = gBase.ReadFieldList(this._parentTable, fieldName, whereClause, "", false, false);
                                else if (fieldName == "Contacts_ID")
                                    arLkpList = gBase.ReadFieldList(gApp._tblContacts, fieldName, whereClause, "", false, false);
                                else
                                    break;
                                this._cFlds.FillComboListBox(arLkpList, fieldName, true, true);
                                arLkpList.Clear();
                                break;
                            }
                        // An empty fieldValue means a new contact is added; otherwise the contact
                        // whose key is in Contacts_KeyID is edited.
                        case 400: // ADD ITEM TO REMOTE TABLE LIST  
                            {
                                string sTbl = "";
                                string sFld = "";
                                bool addNew = fieldValue.Length == 0;
                                string newKey = "";
                                if (fieldName == "Contacts_ID")
                                {
                                    sTbl = gApp._tblContacts;
                                    sFld = "Contacts_KeyID";
                                    if (!addNew)
                                        newKey = this._cFlds.GetFieldValue(sFld);
                                }
                                else
                                    break;
                                // The returned text is written into the navigator field. For a new
                                // record it is also used as the navigator value to look up the new
                                // key. An empty return leaves both fields unchanged.
                                string svKey = gBase.AddEditRecord(ref newKey, addNew, false, false, sTbl);
                                if (svKey.Length > 0)
                                {
                                    this._cFlds.SetFieldValue(svKey, fieldName, "");
                                    if (addNew)
                                    {
                                        newKey = gBase.ReadKeyByNavigatorValue(sTbl, fieldName, svKey, false);
                                        this._cFlds.SetFieldValue(newKey, sFld, "");
                                    }
                                }
                                break;
                            }
                        case 800: // CHOOSE A COLOR TO USE IN NAVIGATOR LIST  
                            {
                                gBase.ShowColorDialog(this._cFlds, fieldName, fieldValue);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                returnValue = false;
            }
            return returnValue;
        }
        /// <summary>
        /// Validation is handed to gBase.ValidateInput with this table's design strings. An
        /// exception counts as a failed validation.
        /// </summary>
        internal override bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            bool returnValue = false;
            try
            {
                returnValue = gBase.ValidateInput(ref dRow, this._fldNames, this._fldTypes, this._fldLabels, this._fldFormats, this._fldLengths, this._fldRequired, this._fldCalcs, this._fldControls, isNewRecord, promptUser);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                returnValue = false;
            }
            return returnValue;
        }

        //Scheduler
        private void ShowSchedule()
        {
            try
            {
                // A window reference of null means no schedule is open, whatever the flag says.
                if (this._sDlg == null)
                    this._scheduleIsOpen = false;
                // Without the page's navigator (from the worksheet) the projects are those that
                // are not deleted, as the worksheet lists them.
                int recCnt = this._cNav == null ? this.ReadFieldList(this._keyFld, "IsDeleted = 'No'", "").Count : this._cNav.lstNav.Items.Count;
                // Ten or more projects trigger a confirmation; for example, 12 gives "There are 12
                // projects…". The prompt comes before the already-open check, so bringing an
                // existing window to the front can also ask.
                if (recCnt >= 10)
                {
                    if (MessageBox.Show("There are " + Strings.FormatNumber(recCnt, 0) + " projects about to be loaded into the scheduler.  Are you sure you want to work with that many items at one time?", "Scheduler Performance Alert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return;
                }
                if (this._scheduleIsOpen)
                {
                    this._sDlg.BringToFront();
                    return;
                }
                // Builds a 900 by 600 window holding a 876 by 552 control (900 − 24, 600 − 48).
                // The control is anchored on all sides, so it resizes with the window.
                this._sDlg = new Form();
                this._cSched = new ctrlSched();
                this._sDlg.Height = 600;
                this._sDlg.Width = 900;
                this._sDlg.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                this._sDlg.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this._sDlg.Font = new Font("Arial", 9F, FontStyle.Regular);
                this._sDlg.BackColor = Color.White;
                this._sDlg.ForeColor = Color.Black;
                this._sDlg.Controls.Add(this._cSched);
                this._cSched.Top = 0;
                this._cSched.Left = 0;
                this._cSched.Width = this._sDlg.Width - 24;
                this._cSched.Height = this._sDlg.Height - 48;
                this._cSched.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this._cSched.Visible = true;
                // Saved colours are loaded before being passed on, so the schedule starts with the
                // user's current task colours.
                this.ReadTaskListColors();
                this._cSched.SetColorParameters("Task_Status", this._clrVals, this._clrLbls);
                // The filter is cleared here and set again when the control asks LoadScheduleData
                // for rows.
                this._scheduleFilter = "";
                // The window is positioned and marked open only when initialising succeeds. On
                // failure the unshown window and its control are disposed.
                if (this._cSched.InitializeControl(this._isEditor, this._tableName, this._userFilter, "Task_Subject", "Project_Items_ID", "Task_Start_Date", "Task_End_Date", "Task_Status", "Item_No", "Projects_KeyID", "Projects_ID"))
                {
                    gForms.LocateMe(ref this._sDlg, true);
                    this._scheduleIsOpen = true;
                }
                else
                {
                    this._cSched = null;
                    this._sDlg.Dispose();
                    this._sDlg = null;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void _cSched__ClosePage(ref DataTable schedTable, bool hasChanges)
        {
            this.CloseSchedulePage(ref schedTable, hasChanges);
        }
        /// <summary>
        /// Reloads the task worksheet if changes were made and the field control exists. It then
        /// saves the window position, detaches and closes the control, and closes the window. When
        /// no window is open it only resets the flag, which is why the closing overrides can call
        /// it every time.
        /// </summary>
        private void CloseSchedulePage(ref DataTable schedTable, bool hasChanges)
        {
            try
            {
                if (hasChanges && this._cFlds != null)
                {
                    // The child worksheet is reloaded only for the project currently on screen,
                    // even if the schedule changed tasks from other listed projects. Opened from the
                    // worksheet, no project is on screen.
                    string currKeyID = this._cFlds.GetFieldValue(this._keyFld);
                    gBase.ChildLoadWorksheet(gApp._projectItmsTable, this._parentKeyFld + " = '" + currKeyID.Replace("'", "''") + "'", currKeyID, false);
                }
                if (this._sDlg != null)
                {
                    gForms.LocateMeSave(ref this._sDlg);
                    if (this._cSched != null)
                    {
                        // Setting _cSched to null goes through the property, so the control's six
                        // events are unhooked after CloseControl.
                        this._sDlg.Controls.Remove(this._cSched);
                        this._cSched.CloseControl();
                        this._cSched = null;
                    }
                    this._sDlg.Close();
                    this._sDlg = null;
                }
                this._scheduleIsOpen = false;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
        /// <summary>
        /// Opens the task add/edit form under the given parent project. Success means a non-empty
        /// key came back. The child sheet is reloaded only when that parent is the project held in
        /// _parentRecordKeyID.
        /// </summary>
        private void _cSched__RequestAddEditRecord(ref bool saveSuccess, string keyValue, bool isNewRecord, bool isDeletedRecord, bool isCopyRecord, string parentKeyID, string parentName)
        {
            //CALLED BY SCHEDULE CONTROL - USED TO SHOW THE ADD / EDIT FORM
            string newKey = gBase.AddEditRecord(ref keyValue, isNewRecord, isCopyRecord, isDeletedRecord, gApp._projectItmsTable, parentKeyID, parentName);
            saveSuccess = newKey.Length > 0;
            if (saveSuccess && this._parentRecordKeyID == parentKeyID)
                this.LoadChildSheetData(parentKeyID, true);
        }
        /// <summary>
        /// Replaces the control's table with freshly loaded rows, which are null if loading failed.
        /// </summary>
        private void _cSched__RequestLoadData(ref DataTable dtTbl)
        {
            //CALLED BY SCHEDULE CONTROL WHEN IT IS NEEDS DATA TO POPULATE SCHEDULE
            dtTbl = this.LoadScheduleData();
        }
        /// <summary>
        /// Collects the keys of the projects matching the navigator filter and loads their
        /// non-deleted tasks. It also records the filter it used in _scheduleFilter.
        /// </summary>
        private DataTable LoadScheduleData()
        {
            //BUILDS THE SQL FOR ALL PENDING TASKS IN THE SCHEDULER CONTROL
            //  THE SCHEDULE CONTROL IS NOT DIRECTLY ATTACHED TO A TABLE, SO WE PROVIDE A DATA SET FOR IT TO USE
            DataTable dtRetunTbl = null;
            // The schedule covers every project matching the navigator's current filter, not only
            // the selected one; without a navigator, every project that is not deleted.
            string whereClause = this._cNav == null ? "IsDeleted = 'No'" : this._cNav.CurrentFilterText();
            var arKeys = this.ReadFieldList(this._keyFld, whereClause, "");
            try
            {
                // When no project keys are found, this filter matches no task, so the schedule is
                // empty just as the navigator is.
                whereClause = "1 = 0";
                // When no project keys are found, whereClause matches no task, so the schedule is
                // empty as the navigator is.
                if (arKeys != null && arKeys.Count > 0)
                {
                    string iList = "";
                    // SQL connections get an IN list; other connections get a chain of OR
                    // comparisons.
                    if (mData.IsConnStrSQL(this._connString))
                    {
                        for (int i = 0, loopTo = arKeys.Count - 1; i <= loopTo; i++)
                            iList = iList + "'" + arKeys[i].ToString().Replace("'", "''") + "', ";
                        // For keys A and B, "'A', 'B', " is trimmed to "'A', 'B'," and then to
                        // "'A', 'B'", which gives "Projects_KeyID IN ('A', 'B') AND IsDeleted =
                        // 'No'".
                        iList = iList.Trim();
                        iList = iList.TrimEnd(',');
                        whereClause = this._parentKeyFld + " IN (" + iList + ") AND IsDeleted = 'No'";
                    }
                    else
                    {
                        for (int i = 0, loopTo1 = arKeys.Count - 1; i <= loopTo1; i++)
                            iList = iList + this._parentKeyFld + " = '" + arKeys[i].ToString().Replace("'", "''") + "' OR ";
                        // For keys A and B, "… = 'A' OR … = 'B' OR " loses its trailing space and
                        // then the final "OR", and the result is wrapped in parentheses before
                        // "AND IsDeleted = 'No'".
                        iList = iList.Trim();
                        if (iList.EndsWith("OR"))
                            iList = iList.Substring(0, iList.Length - 2);
                        whereClause = "(" + iList + ") AND IsDeleted = 'No'";
                    }
                    arKeys.Clear();
                }
                dtRetunTbl = gBase.ReadTableData(gApp._projectItmsTable, false, 0, whereClause, this._sortText, false);
                // The stored filter is the task filter with the parent link field replaced by this
                // table's key field, so it applies to project rows. It is stored only when rows
                // were returned.
                if (dtRetunTbl != null)
                    this._scheduleFilter = whereClause.Replace(this._parentKeyFld, this._keyFld);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            return dtRetunTbl;
        }
        /// <summary>
        /// Saves through the Project_Items table object without its checks. If that object is not
        /// found, saveSuccess keeps the value the control passed in.
        /// </summary>
        private void _cSched__RequestSaveDataRow(ref bool saveSuccess, ref DataRow dRow, bool isNewRecord, bool updateUI)
        {
            //CALLED BY SCHEDULE CONTROL WHEN IT NEEDS A ROW TO BE SAVED - UPDATE TASKS 
            var objTaskTbl = gApp.ReferenceToTableObject(gApp._projectItmsTable);
            if (objTaskTbl != null)
                saveSuccess = objTaskTbl.SaveDataRowNoChecks(ref dRow, isNewRecord);
        }
        /// <summary>
        /// The null-conditional call does nothing when no Project_Items table object is found.
        /// </summary>
        private void _cSched__RequestViewReadOnlyForm(string keyVal, string navigatorValue)
        {
            gApp.ReferenceToTableObject(gApp._projectItmsTable)?.ViewRecord(keyVal);
        }
        private void _cSched__RequestShowColorDialog(bool allowEdit)
        {
            this.ShowTaskColorDialog(allowEdit);
        }

        /// <summary>
        /// Resets the colour settings to their defaults before reading the three preferences, which
        /// happens only when a colour field is set. Errors are ignored, so values read before a
        /// failure are kept.
        /// </summary>
        private void ReadTaskListColors()
        {
            try
            {
                this._clrsDisabld = false;
                this._clrVals = "";
                this._clrLbls = "";
                if (this._colorFld.Length > 0)
                {
                    string tmp = gPrefs.UserPrefRead(this._tableName, "TaskColorFieldDisabled");
                    this._clrsDisabld = tmp == "1";
                    this._clrVals = gPrefs.UserPrefRead(this._tableName, "TaskColorFieldValues");
                    this._clrLbls = gPrefs.UserPrefRead(this._tableName, "TaskColorDisplayValues");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Does nothing without a colour field. Otherwise it re-reads the saved colours, so the
        /// dialog starts from the stored preferences, and offers the _statusList entries as values.
        /// </summary>
        private void ShowTaskColorDialog(bool showEditDialog)
        {
            dlgNavColors dlgColors = null;
            var statuses = new ArrayList();
            try
            {
                if (this._colorFld.Length <= 0)
                    return;
                this.ReadTaskListColors();
                foreach (string fld in this._statusList.Split('|'))
                    statuses.Add(fld);
                dlgColors = new dlgNavColors();
                // In edit mode the dialog may change the values, the labels, the disabled flag and
                // _colorFld itself, all passed by reference. Otherwise the current colours are
                // only shown under "Task Status".
                if (showEditDialog)
                {
                    if (dlgColors.PromptForNavColors(ref statuses, ref this._clrVals, ref this._clrLbls, ref this._clrsDisabld, ref this._colorFld, this._colorFields, this._tableName, true))
                    {
                        // The flag is stored as "1" or "0", the form ReadTaskListColors tests for.
                        string clrsDisrd = "0";
                        if (this._clrsDisabld)
                            clrsDisrd = "1";
                        gPrefs.UserPrefSave(this._tableName, "TaskColorFieldDisabled", clrsDisrd);
                        gPrefs.UserPrefSave(this._tableName, "TaskColorFieldValues", this._clrVals);
                        gPrefs.UserPrefSave(this._tableName, "TaskColorDisplayValues", this._clrLbls);
                        // An open schedule picks up the new colours at once; a closed one reads
                        // them from preferences when it next opens.
                        if (this._scheduleIsOpen)
                            this._cSched.SetColorParameters("Task_Status", this._clrVals, this._clrLbls);
                    }
                }
                else
                    dlgColors.DisplayNavColors(this._clrVals, this._clrLbls, "Task Status");

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            finally
            {
                dlgColors = null;
            }
        }
    }
}
