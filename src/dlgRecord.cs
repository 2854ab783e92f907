using System;
using System.Data;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The record form: a modal window with the table's fields for one row, built from its
    /// design. Save checks and writes the row; a read-only form only shows it.
    /// </summary>
    internal class dlgRecord : baseDlg
    {
        internal ToolStrip tlsRecord = new ToolStrip { Name = "tlsRecord", GripStyle = ToolStripGripStyle.Hidden };
        internal ToolStripButton btnSave = new ToolStripButton("Save") { Name = "btnSave" };
        internal ToolStripButton btnCancel = new ToolStripButton("Cancel") { Name = "btnCancel" };
        internal ctrlFlds cFlds = new ctrlFlds();

        private objTbl _tableObject;
        private DataRow _dataRow;
        private bool _isNewRecord;

        private dlgRecord(objTbl tableObject)
        {
            _myName = "dlgRecord.";
            _tableObject = tableObject;
            Name = "dlgRecord";
            Text = tableObject._formTitle;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            _allowEnterToCloseForm = false;
            tlsRecord.Items.AddRange(new ToolStripItem[] { btnSave, btnCancel });
            cFlds.Dock = DockStyle.Fill;
            Controls.Add(cFlds);
            Controls.Add(tlsRecord);
            btnSave.Click += (s, e) => SaveRecord();
            btnCancel.Click += (s, e) => { _isClosing = true; DialogResult = DialogResult.Cancel; };
        }

        /// <summary>
        /// Shows the row of the key (a new row, or a copy of that row) and returns the navigator
        /// value of the row saved, with its key in keyValue; "" when the form is cancelled.
        /// </summary>
        internal static string ShowRecord(objTbl tableObject, ref string keyValue, bool isNewRecord, bool isCopyRecord, bool readOnly, string parentKeyID, string parentName)
        {
            ctrlFlds openForm = tableObject._cFlds;
            try
            {
                using (var dlg = new dlgRecord(tableObject))
                {
                    DataRow dRow = isNewRecord && !isCopyRecord ? null : tableObject.ReadDataRow(keyValue);
                    if (dRow == null) dRow = tableObject.NewDataRow(parentKeyID, parentName);
                    else if (isCopyRecord) dRow = tableObject.CopyDataRow(dRow);

                    dlg._dataRow = dRow;
                    dlg._isNewRecord = isNewRecord || isCopyRecord;
                    tableObject._cFlds = dlg.cFlds;
                    if (!BuildForm(dlg.cFlds, tableObject)) return "";
                    dlg.Height += dlg.tlsRecord.Height;
                    dlg.cFlds.LoadDataRow(dRow);

                    if (readOnly)
                    {
                        dlg.Text += " (View Only)";
                        dlg.btnSave.Visible = false;
                        dlg.cFlds.Panel1.Enabled = false;
                    }

                    if (dlg.ShowDialog() != DialogResult.OK) return "";
                    keyValue = dlg._dataRow[mData.FLD_KEYID].ToString();
                    return dlg._dataRow[tableObject._navigatorFld].ToString();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
            finally
            {
                tableObject._cFlds = openForm;
            }
        }

        /// <summary>
        /// Builds the table's fields into the form control (labels through gApp.ChangeFieldLabels)
        /// and fills its lists.
        /// </summary>
        internal static bool BuildForm(ctrlFlds cFlds, objTbl tableObject)
        {
            string labels = tableObject._fldLabels;
            gApp.ChangeFieldLabels(ref labels, tableObject._tableName);
            cFlds._tableObject = tableObject;
            // The form control sizes itself from the design, so it is docked only when built.
            DockStyle dock = cFlds.Dock;
            cFlds.Dock = DockStyle.None;
            if (!cFlds.InitializeFieldControl(tableObject._fldNames, labels, tableObject._fldTypes, tableObject._fldLengths, tableObject._fldFormats,
                tableObject._fldRequired, tableObject._fldVisible, tableObject._fldControls, tableObject._fldButtons, tableObject._fldWidths,
                tableObject._fldGroups, tableObject._fldSections, tableObject._optionBtns, tableObject._defaultColumnWidth, tableObject._defaultColumnWidth2,
                tableObject._column2Field))
            {
                return false;
            }
            cFlds.Dock = dock;

            // The program's forms have no page mode of their own: the link list's buttons reach
            // the table object.
            cFlds._isPageModeNone = true;
            cFlds._RequestLinkListButtonClick += (fieldName, buttonText, selectedValue) =>
                tableObject.RunToolsOption(fieldName, buttonText, selectedValue, (int)clsProgs.MyCtrlActions.ctrlXtraCommand001, cFlds.GetFieldValue(mData.FLD_KEYID));
            tableObject.FillLists(ref cFlds);
            return true;
        }

        private void SaveRecord()
        {
            DataRow dRow = _dataRow;
            if (cFlds.ReadDataRow(ref dRow, true) && _tableObject.SaveDataRow(ref dRow, _isNewRecord, true))
            {
                _isClosing = true;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
