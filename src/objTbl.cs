using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BaseCode6
{
    /// <summary>
    /// The base of every table object. A subclass copies its positional, pipe-separated design
    /// strings into these fields in InitializeDesign; the framework builds the table, its forms and
    /// its checks from them.
    /// </summary>
    internal abstract class objTbl
    {
        internal string _tableName = "";
        internal string _fldNames = "";
        internal string _fldLabels = "";
        internal string _fldTypes = "";
        internal string _fldLengths = "";
        internal string _fldFormats = "";
        internal string _fldRequired = "";
        internal string _fldVisible = "";
        internal string _fldCalcs = "";
        internal string _fldControls = "";
        internal string _fldButtons = "";
        internal string _fldWidths = "";
        internal string _fldGroups = "";
        internal string _fldSections = "";
        internal string _navigatorFld = "";
        internal string _copyField = "";
        internal string _dupCheckFld = "";
        internal string _colorFld = "";
        internal string _colorFields = "";
        internal string _autoNumField = "";
        internal int _autoNumStart = 0;
        internal string _column2Field = "";
        internal string _crossLinkFld = "";
        internal string _defSort = "";
        internal string _defLabelTemplate = "";
        internal string _formTitle = "";
        internal int _defaultColumnWidth = 0;
        internal int _defaultColumnWidth2 = 0;
        internal string _filterFields = "";
        internal string _typeAheadFields = "";
        internal string _storageFolderSetting = "";
        internal string _storageField = "";
        internal string _parentTable = "";
        internal string _parentKeyFld = "";
        internal string _parentNavFld = "";
        internal string _childTables = "";
        internal string _optionBtns = "";
        internal string _optionSheetBtns = "";
        internal string _newItemOptions = "";

        internal string _keyFld = mData.FLD_KEYID;
        internal string _connString = "";
        internal DataTable _newTbl = null;
        internal ctrlFlds _cFlds = null;
        internal ctrlNav _cNav = null;
        internal bool _isEditor = true;
        internal string _userFilter = "";
        internal string _parentRecordKeyID = "";
        internal string _lastParentKey = "";

        private bool _isInitialized = false;

        internal virtual void InitializeDesign()
        {
        }

        internal virtual string ActiveConnection()
        {
            return mData.CurrentConnectionString;
        }

        internal virtual void CloseTableObject()
        {
        }

        internal virtual void FillLists(ref ctrlFlds cFlds)
        {
            var handled = new ArrayList();
            FillListBoxes(ref cFlds, ref handled);
        }

        internal virtual void FormIsClosing()
        {
        }

        internal virtual void ParentChildRecordSaved(string childTableName, string parentKeyID)
        {
        }

        internal virtual void RecordSaved(ref DataRow dRow, bool isNewRecord)
        {
        }

        internal virtual bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            return false;
        }

        internal virtual bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            return gBase.ValidateInput(ref dRow, _fldNames, _fldTypes, _fldLabels, _fldFormats, _fldLengths, _fldRequired, _fldCalcs, _fldControls, isNewRecord, promptUser);
        }

        /// <summary>
        /// Loads the design once, and creates the table in the open database from it when the
        /// database does not hold it yet.
        /// </summary>
        internal bool IsInitialized()
        {
            try
            {
                if (_isInitialized) return true;

                InitializeDesign();
                _keyFld = mData.FLD_KEYID;
                _connString = ActiveConnection();
                if (_newTbl == null || _connString.Length == 0) return false;

                gData.CreateTableIfMissing(_connString, _tableName, _fldNames, _fldTypes, _fldLengths);
                _isInitialized = true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            return _isInitialized;
        }

        internal void CloseObject()
        {
            try
            {
                CloseTableObject();
                _cFlds = null;
                _cNav = null;
                _isInitialized = false;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        internal ArrayList ReadFieldList(string fieldName, string whereClause, string sortOrder)
        {
            return gBase.ReadFieldList(_tableName, fieldName, whereClause, sortOrder, false, false);
        }

        /// <summary>
        /// Writes the row as it is: an INSERT for a new row, else an UPDATE by its key. No
        /// calculation, check or hook runs.
        /// </summary>
        internal bool SaveDataRowNoChecks(ref DataRow dRow, bool isNewRecord)
        {
            try
            {
                var names = new List<string>();
                var values = new List<object>();
                foreach (DataColumn col in dRow.Table.Columns)
                {
                    if (col.ColumnName == _keyFld && !isNewRecord) continue;
                    names.Add(col.ColumnName);
                    values.Add(dRow[col]);
                }

                string sqlText;
                if (isNewRecord)
                {
                    var marks = new List<string>();
                    for (int i = 0; i < names.Count; i++) marks.Add("@p" + i);
                    sqlText = "INSERT INTO [" + _tableName + "] ([" + string.Join("], [", names) + "]) VALUES (" + string.Join(", ", marks) + ")";
                }
                else
                {
                    var sets = new List<string>();
                    for (int i = 0; i < names.Count; i++) sets.Add("[" + names[i] + "] = @p" + i);
                    sqlText = "UPDATE [" + _tableName + "] SET " + string.Join(", ", sets) + " WHERE [" + _keyFld + "] = @p" + names.Count;
                    values.Add(dRow[_keyFld]);
                }

                return gData.ExecuteUpdateQuery(_connString, sqlText, true, false, values.ToArray()) == 1;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return false;
            }
        }

        internal void FillListBoxes(ref ctrlFlds cFlds, ref ArrayList handledFields)
        {
            gLogs.WriteErrorLog("FillListBoxes is not there yet.", _tableName);
        }

        internal void RecalculateRecord(bool saveRecord)
        {
            gLogs.WriteErrorLog("RecalculateRecord is not there yet.", _tableName);
        }

        internal void LoadChildSheetData(string parentKeyID, bool forceReload)
        {
            gLogs.WriteErrorLog("LoadChildSheetData is not there yet.", _tableName);
        }

        internal void ViewRecord(string keyID)
        {
            gLogs.WriteErrorLog("ViewRecord is not there yet.", _tableName);
        }
    }
}
