/*
 * Shows a task table in a grid whose columns come from the field names passed to
 * InitializeControl, and whose data arrives only through the _RequestLoadData event. Editing a
 * start, end or status cell ends in SaveCell, which turns dates into text and asks the host to
 * save that one row. Adding or editing a whole task goes through _RequestAddEditRecord, and a
 * success reloads the whole table. Row colours and status tooltips come from the maps that
 * SetColorParameters fills, and they are applied again after each bind and each saved cell.
 * InitializeControl must run before the buttons are used, because they read the field names it
 * stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The project schedule: one row a task (project, item number, subject, start, end, status),
    /// coloured by its status. An editor changes start, end and status in place, and adds and
    /// edits tasks through the host; the host loads and saves the rows through the events.
    /// </summary>
    internal class ctrlSched : UserControl
    {
        /// <summary>
        /// The table goes by ref so the host gets the control's current table, together with
        /// whether any save has succeeded since it was loaded.
        /// </summary>
        internal delegate void ClosePageEventHandler(ref DataTable schedTable, bool hasChanges);
        /// <summary>
        /// The handler sets saveSuccess; AddEditTask reloads only when it comes back true.
        /// </summary>
        internal delegate void RequestAddEditRecordEventHandler(ref bool saveSuccess, string keyValue, bool isNewRecord, bool isDeletedRecord, bool isCopyRecord, string parentKeyID, string parentName);
        /// <summary>
        /// The handler puts the table in dtTbl; if it stays null, LoadData returns false and keeps
        /// the old table.
        /// </summary>
        internal delegate void RequestLoadDataEventHandler(ref DataTable dtTbl);
        /// <summary>
        /// SaveCell passes the edited row with isNewRecord false and updateUI true, then accepts or
        /// rejects the row's changes by saveSuccess.
        /// </summary>
        internal delegate void RequestSaveDataRowEventHandler(ref bool saveSuccess, ref DataRow dRow, bool isNewRecord, bool updateUI);
        internal delegate void RequestViewReadOnlyFormEventHandler(string keyVal, string navigatorValue);
        internal delegate void RequestShowColorDialogEventHandler(bool allowEdit);

        /// <summary>
        /// Each event is raised only when a handler is attached; with none, the ref flags stay
        /// false and the saves count as failed.
        /// </summary>
        internal event ClosePageEventHandler _ClosePage;
        internal event RequestAddEditRecordEventHandler _RequestAddEditRecord;
        internal event RequestLoadDataEventHandler _RequestLoadData;
        internal event RequestSaveDataRowEventHandler _RequestSaveDataRow;
        internal event RequestViewReadOnlyFormEventHandler _RequestViewReadOnlyForm;
        internal event RequestShowColorDialogEventHandler _RequestShowColorDialog;

        internal ToolStrip tlsSched = new ToolStrip { Name = "tlsSched", GripStyle = ToolStripGripStyle.Hidden };
        internal ToolStripButton btnNew = new ToolStripButton("New Task");
        internal ToolStripButton btnEdit = new ToolStripButton("Edit");
        internal ToolStripButton btnView = new ToolStripButton("View");
        internal ToolStripButton btnColors = new ToolStripButton("Colours");
        internal ToolStripButton btnPrint = new ToolStripButton("Print");
        internal ToolStripButton btnClose = new ToolStripButton("Close");
        internal DataGridView grdSched = new DataGridView
        {
            Name = "grdSched", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        /// <summary>
        /// This is the table bound to the grid; it is handed to the host on close and set to null
        /// by CloseControl.
        /// </summary>
        private DataTable _schedTable = null;
        private bool _isEditor = false;
        /// <summary>
        /// It turns true after a successful save and is never set back to false in this class.
        /// </summary>
        private bool _hasChanges = false;
        /// <summary>
        /// The other field names are set by InitializeControl and stay null until then.
        /// </summary>
        private string _keyFld = mData.FLD_KEYID;
        private string _navigatorFld, _startFld, _endFld, _statusFld, _parentKeyFld, _parentNavFld;
        /// <summary>
        /// Keyed by the status value as text, because ColorRows looks it up through
        /// Convert.ToString.
        /// </summary>
        private Dictionary<string, Color> _statusColors = new Dictionary<string, Color>();
        private Dictionary<string, string> _statusLabels = new Dictionary<string, string>();

        public ctrlSched()
        {
            // The grid is added before the tool strip because WinForms docks the last-added
            // control first; the strip then takes the top and the fill grid takes the rest.
            tlsSched.Items.AddRange(new ToolStripItem[] { btnNew, btnEdit, btnView, new ToolStripSeparator(), btnColors, btnPrint, new ToolStripSeparator(), btnClose });
            Controls.Add(grdSched);
            Controls.Add(tlsSched);
            btnNew.Click += (s, e) => AddEditTask(true);
            btnEdit.Click += (s, e) => AddEditTask(false);
            // View acts on the current row; with no current row, nothing is raised.
            btnView.Click += (s, e) => { DataRow row = SelectedRow(); if (row != null) _RequestViewReadOnlyForm?.Invoke(row[_keyFld].ToString(), row[_navigatorFld].ToString()); };
            btnColors.Click += (s, e) => _RequestShowColorDialog?.Invoke(_isEditor);
            // The print call takes its arguments by ref, so locals are passed instead of the field
            // and a literal.
            btnPrint.Click += (s, e) => { DataGridView grid = grdSched; string title = "Project Schedule"; gPrintSched.PrintDataGridViewAsDisplayed(ref grid, ref title, true); };
            btnClose.Click += (s, e) => _ClosePage?.Invoke(ref _schedTable, _hasChanges);
            // CellEndEdit fires for every cell that leaves edit mode, changed or not; SaveCell
            // returns early when the row is unchanged.
            grdSched.CellEndEdit += (s, e) => SaveCell(e.RowIndex, e.ColumnIndex);
            // Every bind rebuilds the grid rows and loses their styles, so the colours are set
            // again once binding completes.
            grdSched.DataBindingComplete += (s, e) => ColorRows();
        }

        /// <summary>
        /// Stores the field names, builds the six columns in display order and loads the data; it
        /// returns false when the host gives no table or when anything throws, and logs the
        /// exception in that case.
        /// </summary>
        internal bool InitializeControl(bool isEditor, string tableName, string userFilter, string subjectFld, string navigatorFld, string startFld, string endFld, string statusFld, string itemNoFld, string parentKeyFld, string parentNavFld)
        {
            try
            {
                _isEditor = isEditor;
                _navigatorFld = navigatorFld;
                _startFld = startFld;
                _endFld = endFld;
                _statusFld = statusFld;
                _parentKeyFld = parentKeyFld;
                _parentNavFld = parentNavFld;

                // Project, item and subject are always read-only; start, end and status follow the
                // grid's ReadOnly, which the editor flag sets below.
                AddColumn(parentNavFld, "Project", true);
                AddColumn(itemNoFld, "Item", true);
                AddColumn(subjectFld, "Subject", true);
                AddColumn(startFld, "Start", false);
                AddColumn(endFld, "End", false);
                AddColumn(statusFld, "Status", false);

                // One who is no editor only looks.
                btnNew.Visible = isEditor;
                btnEdit.Visible = isEditor;
                grdSched.ReadOnly = !isEditor;

                // The window's own close closes the schedule as the Close button does; the host
                // takes the control out of the window before it closes it itself.
                Form frm = FindForm();
                // FindForm gives null while the control is not yet on a form, and then no close
                // hook is attached.
                if (frm != null) frm.FormClosing += (s, e) => { if (Parent != null) _ClosePage?.Invoke(ref _schedTable, _hasChanges); };
                // The columns exist before the data is bound and AutoGenerateColumns is off, so
                // only these six fields appear.
                return LoadData();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return false;
            }
        }

        private void AddColumn(string fieldName, string header, bool readOnly)
        {
            // Name and DataPropertyName are both the field name, so ColorRows can find the status
            // cell by its field name.
            grdSched.Columns.Add(new DataGridViewTextBoxColumn { Name = fieldName, DataPropertyName = fieldName, HeaderText = header, ReadOnly = readOnly });
        }

        private bool LoadData()
        {
            DataTable dtTbl = null;
            // The local starts as null so that a handler that does nothing leaves it null.
            _RequestLoadData?.Invoke(ref dtTbl);
            if (dtTbl == null) return false;
            _schedTable = dtTbl;
            // Binding raises DataBindingComplete, which colours the rows again.
            grdSched.DataSource = dtTbl;
            return true;
        }

        /// <summary>
        /// The colours are "value=ARGB" and the labels "value=label", each a pipe list.
        /// </summary>
        internal void SetColorParameters(string colorField, string colorValues, string colorLabels)
        {
            _statusColors.Clear();
            _statusLabels.Clear();
            // The value is split from the colour at the last '=', so a value may contain '='. For
            // example, "Done=-16744448" maps Done to opaque green through Color.FromArgb. An entry
            // whose colour is not an integer is skipped, and a later duplicate overwrites an
            // earlier one.
            foreach (string pair in colorValues.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.LastIndexOf('=');
                if (at > 0 && int.TryParse(pair.Substring(at + 1), out int argb)) _statusColors[pair.Substring(0, at)] = Color.FromArgb(argb);
            }
            foreach (string pair in colorLabels.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Labels split at the first '=', so the label text may contain '=' but the value
                // may not.
                int at = pair.IndexOf('=');
                if (at > 0) _statusLabels[pair.Substring(0, at)] = pair.Substring(at + 1);
            }
            // Applies the new colours to the rows already shown.
            ColorRows();
        }

        private void ColorRows()
        {
            foreach (DataGridViewRow row in grdSched.Rows)
            {
                // A null or DBNull status becomes "". The at > 0 checks never store an empty key,
                // so such a row always gets no colour and no tooltip.
                string status = Convert.ToString(row.Cells[_statusFld].Value);
                // Color.Empty removes an earlier status colour, so the row falls back to the
                // grid's default.
                row.DefaultCellStyle.BackColor = _statusColors.TryGetValue(status, out Color back) ? back : Color.Empty;
                row.Cells[_statusFld].ToolTipText = _statusLabels.TryGetValue(status, out string label) ? label : "";
            }
            grdSched.Invalidate();
        }

        private DataRow SelectedRow()
        {
            // The grid is bound to a DataTable, so each bound item is a DataRowView whose Row is
            // the table row.
            return grdSched.CurrentRow == null ? null : ((DataRowView)grdSched.CurrentRow.DataBoundItem).Row;
        }

        /// <summary>
        /// A changed start, end or status is saved through the host at once; a date that is not
        /// one is put back.
        /// </summary>
        private void SaveCell(int rowIndex, int columnIndex)
        {
            // EndEdit writes the cell's value into the DataRow so that RowState reflects the edit.
            var rowView = (DataRowView)grdSched.Rows[rowIndex].DataBoundItem;
            rowView.EndEdit();
            DataRow dRow = rowView.Row;
            string fieldName = grdSched.Columns[columnIndex].DataPropertyName;
            // An unchanged row after EndEdit means the value was not altered, so nothing is saved.
            if (dRow.RowState == DataRowState.Unchanged) return;

            // Start and end are the only editable columns other than status, so every other field
            // reaching here holds a date.
            if (fieldName != _statusFld)
            {
                // Text that the current culture reads as a date is stored as yyyy-MM-dd text,
                // which drops any time part. Text that does not parse discards the row's pending
                // edits.
                if (!DateTime.TryParse(dRow[fieldName].ToString(), out DateTime day))
                {
                    MessageBox.Show("Please enter a date.", "Project Schedule");
                    dRow.RejectChanges();
                    return;
                }
                dRow[fieldName] = day.ToString("yyyy-MM-dd");
            }

            bool saved = false;
            // The row goes by ref, and the accept or reject below acts on whatever row the host
            // leaves in dRow.
            _RequestSaveDataRow?.Invoke(ref saved, ref dRow, false, true);
            if (saved)
            {
                // AcceptChanges makes the saved values the row's originals, so the next edit is
                // compared with them.
                dRow.AcceptChanges();
                _hasChanges = true;
                ColorRows();
            }
            else
            {
                // A failed save, or one with no handler, puts back the values the row had when it
                // was loaded or last accepted.
                dRow.RejectChanges();
            }
        }

        /// <summary>
        /// The parent key and name come from the selected row when there is one, so a new task goes
        /// under the project the user is on. With nothing selected, they are empty.
        /// </summary>
        private void AddEditTask(bool isNewRecord)
        {
            DataRow dRow = SelectedRow();
            // Edit needs a selected row; New does not.
            if (!isNewRecord && dRow == null) return;
            bool saved = false;
            _RequestAddEditRecord?.Invoke(ref saved, isNewRecord ? "" : dRow[_keyFld].ToString(), isNewRecord, false, false,
                dRow == null ? "" : dRow[_parentKeyFld].ToString(), dRow == null ? "" : dRow[_parentNavFld].ToString());
            if (saved)
            {
                _hasChanges = true;
                // After a successful add or edit, the whole table is read again instead of
                // patching the one row.
                LoadData();
            }
        }

        /// <summary>
        /// Unbinds the grid and drops the table reference; the columns and handlers stay in place.
        /// </summary>
        internal void CloseControl()
        {
            grdSched.DataSource = null;
            _schedTable = null;
        }
    }
}
