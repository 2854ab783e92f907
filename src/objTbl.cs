using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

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

                // A child reads its parent's list and tells the parent of its saves; a parent hands
                // its children's rows to their objects.
                bool relatedWasInitialized = false;
                foreach (string related in (_parentTable + "|" + _childTables).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    gBase.IsObjectInitialized(ref relatedWasInitialized, related);
                }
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

        /// <summary>
        /// One row of this table in the design's own column types; null when there is none.
        /// </summary>
        internal DataRow ReadDataRow(string keyID)
        {
            DataTable dtTbl = gData.ReadDataTable(_connString, "SELECT * FROM [" + _tableName + "] WHERE [" + _keyFld + "] = @p0", keyID);
            if (dtTbl.Rows.Count == 0) return null;

            DataRow dRow = _newTbl.NewRow();
            foreach (DataColumn col in _newTbl.Columns)
            {
                object value = dtTbl.Columns.Contains(col.ColumnName) ? dtTbl.Rows[0][col.ColumnName] : DBNull.Value;
                if (!(value is DBNull))
                {
                    dRow[col] = col.DataType == typeof(byte[]) ? value : Convert.ChangeType(value, col.DataType, CultureInfo.InvariantCulture);
                }
            }
            return dRow;
        }

        /// <summary>
        /// An empty row for a new record; a child's row points at its parent record.
        /// </summary>
        internal DataRow NewDataRow(string parentKeyID, string parentName)
        {
            DataRow dRow = _newTbl.NewRow();
            foreach (DataColumn col in _newTbl.Columns)
            {
                string value = DefaultValue(col.ColumnName);
                if (value.Length > 0) dRow[col] = Convert.ChangeType(value, col.DataType, CultureInfo.InvariantCulture);
            }
            if (_parentTable.Length > 0 && parentKeyID.Length > 0)
            {
                dRow[_parentKeyFld] = parentKeyID;
                dRow[_parentNavFld] = parentName;
            }
            return dRow;
        }

        /// <summary>
        /// The field's @DEFAULT value in the design; "" when it has none.
        /// </summary>
        internal string DefaultValue(string fieldName)
        {
            int idx = Array.IndexOf(_fldNames.Split('|'), fieldName);
            string calc = idx >= 0 ? _fldCalcs.Split('|')[idx] : "";
            return calc.StartsWith("@DEFAULT(") ? calc.Substring(9, calc.Length - 10) : "";
        }

        /// <summary>
        /// A new row holding the values of another: it gets its own key and number, and the copy
        /// field is marked as a copy.
        /// </summary>
        internal DataRow CopyDataRow(DataRow source)
        {
            DataRow dRow = _newTbl.NewRow();
            dRow.ItemArray = source.ItemArray;
            dRow[_keyFld] = DBNull.Value;
            if (_autoNumField.Length > 0) dRow[_autoNumField] = DBNull.Value;
            if (_copyField.Length > 0) dRow[_copyField] = dRow[_copyField] + " (Copy)";
            return dRow;
        }

        /// <summary>
        /// Saves a row from a form: the automatic number, the calculations and checks, the
        /// duplicate check, the write, then RecordSaved and the parent's recalculation.
        /// </summary>
        internal bool SaveDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            try
            {
                if (isNewRecord) SetAutoNumber(dRow);
                if (!ValidateDataRow(ref dRow, isNewRecord, promptUser)) return false;

                if (IsDuplicate(dRow))
                {
                    if (promptUser)
                    {
                        MessageBox.Show("A record \"" + dRow[_dupCheckFld] + "\" already exists.", "Duplicate Record", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return false;
                }

                if (!SaveDataRowNoChecks(ref dRow, isNewRecord)) return false;
                RecordSaved(ref dRow, isNewRecord);
                TellParentAndNames(dRow);
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return false;
            }
        }

        /// <summary>
        /// Marks the record deleted; lists and sheets leave it out from then on.
        /// </summary>
        internal bool DeleteRecord(string keyID)
        {
            DataRow dRow = ReadDataRow(keyID);
            if (dRow == null) return false;
            dRow["IsDeleted"] = "Yes";
            if (!SaveDataRowNoChecks(ref dRow, false)) return false;
            TellParentAndNames(dRow);
            return true;
        }

        private void TellParentAndNames(DataRow dRow)
        {
            if (_parentTable.Length > 0)
            {
                objTbl parent = gBase.ReferenceToTableObject(_parentTable);
                if (parent != null) parent.ParentChildRecordSaved(_tableName, dRow[_parentKeyFld].ToString());
            }
            if (Array.IndexOf(gApp.TABLES_PARENT.Split('|'), _tableName) >= 0)
            {
                gApp.UpdateParentNames(_tableName);
            }
        }

        /// <summary>
        /// A new row's empty number field gets the next number after the highest one used (within
        /// the parent record for a child table), starting after _autoNumStart.
        /// </summary>
        private void SetAutoNumber(DataRow dRow)
        {
            if (_autoNumField.Length == 0 || dRow[_autoNumField].ToString().Length > 0) return;

            bool inParent = _parentTable.Length > 0;
            object highest = gData.ExecuteScalar(_connString, "SELECT MAX(CAST([" + _autoNumField + "] AS INTEGER)) FROM [" + _tableName + "]"
                + (inParent ? " WHERE [" + _parentKeyFld + "] = @p0" : ""), inParent ? new object[] { dRow[_parentKeyFld] } : new object[0]);
            long next = (highest is DBNull || highest == null ? _autoNumStart : Math.Max(_autoNumStart, Convert.ToInt64(highest))) + 1;
            dRow[_autoNumField] = Convert.ChangeType(next, dRow.Table.Columns[_autoNumField].DataType, CultureInfo.InvariantCulture);
        }

        private bool IsDuplicate(DataRow dRow)
        {
            if (_dupCheckFld.Length == 0) return false;

            bool inParent = _parentTable.Length > 0;
            object count = gData.ExecuteScalar(_connString, "SELECT COUNT(*) FROM [" + _tableName + "] WHERE [" + _dupCheckFld + "] = @p0 AND IsDeleted = 'No' AND ["
                + _keyFld + "] <> @p1" + (inParent ? " AND [" + _parentKeyFld + "] = @p2" : ""),
                inParent ? new object[] { dRow[_dupCheckFld], dRow[_keyFld], dRow[_parentKeyFld] } : new object[] { dRow[_dupCheckFld], dRow[_keyFld] });
            return Convert.ToInt64(count) > 0;
        }

        /// <summary>
        /// Fills every list field of the design not handled already with the values the table
        /// holds; a Yes/No list gets Yes and No.
        /// </summary>
        internal void FillListBoxes(ref ctrlFlds cFlds, ref ArrayList handledFields)
        {
            string[] names = _fldNames.Split('|');
            string[] controls = _fldControls.Split('|');
            for (int i = 0; i < names.Length && i < controls.Length; i++)
            {
                bool isList = controls[i].StartsWith("cbo") || controls[i].StartsWith("lst") || controls[i].StartsWith("chklst");
                if (!isList || controls[i].StartsWith("cbo-refresh") || handledFields.Contains(names[i])) continue;

                ArrayList values = controls[i].StartsWith("cbo-yn") ? new ArrayList { "Yes", "No" } : ReadFieldList(names[i], mData.FILTER_ACTIVE, "");
                // A list field keeps its ticked or selected items as a pipe list; each item is a choice.
                if (!controls[i].StartsWith("cbo"))
                {
                    var items = new ArrayList();
                    foreach (object value in values) items.AddRange(value.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                    values = items;
                }
                cFlds.FillComboListBox(values, names[i], true, controls[i].StartsWith("cbo"));
            }
        }

        /// <summary>
        /// Computes the open record's calculated fields again (the ones over child rows too),
        /// saves it when asked, and shows the result in its form.
        /// </summary>
        internal void RecalculateRecord(bool saveRecord)
        {
            try
            {
                string keyID = _cFlds == null ? "" : _cFlds.GetFieldValue(_keyFld);
                DataRow dRow = keyID.Length > 0 ? ReadDataRow(keyID) : null;
                if (dRow == null) return;

                ValidateDataRow(ref dRow, false, false);
                if (saveRecord) SaveDataRowNoChecks(ref dRow, false);
                _cFlds.LoadDataRow(dRow);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// Loads the child sheets of the open page with the rows of this parent record; a record
        /// already loaded is not read again.
        /// </summary>
        internal void LoadChildSheetData(string parentKeyID, bool forceReload)
        {
            if (parentKeyID == _lastParentKey && !forceReload) return;
            _lastParentKey = parentKeyID;
            _parentRecordKeyID = parentKeyID;

            foreach (string childTable in _childTables.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                bool wasInitialized = false;
                if (!gBase.IsObjectInitialized(ref wasInitialized, childTable)) continue;
                string childKeyFld = gBase.ReferenceToTableObject(childTable)._parentKeyFld;
                gBase.LoadChildSheet(childTable, "[" + childKeyFld + "] = @p0", parentKeyID);
            }
        }

        /// <summary>
        /// Shows the record read-only.
        /// </summary>
        internal void ViewRecord(string keyID)
        {
            dlgRecord.ShowRecord(this, ref keyID, false, false, true, "", "");
        }
    }
}
