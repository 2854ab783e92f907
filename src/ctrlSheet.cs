/*
 * Lists one table's rows in a read-only grid, read through gBase.ReadTableData. The where clause
 * and its values are stored so that ReloadSheet can repeat the same query after each change. New,
 * Edit, Delete and a double-click all go to EditRecord, which hands the selected key and the
 * parent key and name to gBase.AddEditRecord and reloads on a non-empty result. Column captions,
 * formats and visibility are taken from the table object's parallel pipe lists each time the grid
 * binds. InitializeSheet must run before LoadSheet, because both use _tableObject.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// A sheet of one table's rows: the grid with New / Edit / Delete through the record form and
    /// the design's option sheet buttons. A child sheet adds its rows to the parent record given.
    /// </summary>
    internal class ctrlSheet : UserControl
    {
        /// <summary>
        /// Single full-row selection keeps CurrentRow as the one row that SelectedKey and the
        /// buttons act on.
        /// </summary>
        internal DataGridView grdSheet = new DataGridView
        {
            Name = "grdSheet", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false
        };
        internal ToolStrip tlsSheet = new ToolStrip { Name = "tlsSheet", GripStyle = ToolStripGripStyle.Hidden };
        internal ToolStripButton btnNew = new ToolStripButton("New");
        internal ToolStripButton btnEdit = new ToolStripButton("Edit");
        internal ToolStripButton btnDelete = new ToolStripButton("Delete");
        internal ToolStripDropDownButton btnPrint = new ToolStripDropDownButton("Print") { Name = "btnPrint" };

        /// <summary>
        /// The parent key and name are set from outside and passed unchanged to every add, edit or
        /// delete; they are empty unless set.
        /// </summary>
        internal objTbl _tableObject = null;
        internal string _parentKeyID = "";
        internal string _parentName = "";
        /// <summary>
        /// The last query and its values, kept so that ReloadSheet can run it again.
        /// </summary>
        private string _whereClause = "";
        private object[] _whereValues = new object[0];

        public ctrlSheet()
        {
            tlsSheet.Items.AddRange(new ToolStripItem[] { btnNew, btnEdit, btnDelete, btnPrint });
            btnPrint.DropDownItems.Add("Grid", null, (s, e) => PrintGrid());
            btnPrint.DropDownItems.Add("Labels", null, (s, e) => PrintLabels());
            btnPrint.DropDownItems.Add("Text Report", null, (s, e) => PrintTextReport());
            Controls.Add(grdSheet);
            Controls.Add(tlsSheet);
            btnNew.Click += (s, e) => EditRecord(true, false);
            btnEdit.Click += (s, e) => EditRecord(false, false);
            btnDelete.Click += (s, e) => EditRecord(false, true);
            // AutoGenerateColumns is left at its default, so binding makes one column per data
            // column and FormatColumns then adjusts them.
            grdSheet.DataBindingComplete += (s, e) => FormatColumns();
            // Header double-clicks give row index -1 and are ignored.
            grdSheet.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditRecord(false, false); };
        }

        /// <summary>
        /// Sets the sheet up for the table: the user's rights and the design's option buttons.
        /// </summary>
        internal void InitializeSheet(objTbl tableObject)
        {
            _tableObject = tableObject;
            bool allowDelete = false, allowEdit = false, allowView = false;
            // The flags start false and are filled by ref. New and Edit follow the edit right, and
            // Delete follows the delete right.
            gBase.UserAccessByTable(ref allowDelete, ref allowEdit, ref allowView, tableObject._tableName, "");
            btnNew.Enabled = allowEdit;
            btnEdit.Enabled = allowEdit;
            btnDelete.Enabled = allowDelete;

            // Each pipe entry becomes a button with any trailing '+' removed, and empty entries
            // are skipped; for example, "Export+|Mail" gives the buttons Export and Mail.
            foreach (string option in tableObject._optionSheetBtns.Split('|'))
            {
                string buttonText = option.TrimEnd('+');
                if (buttonText.Length == 0) continue;
                tlsSheet.Items.Add(new ToolStripSeparator());
                // Each handler captures its own buttonText and reads the selected key when
                // clicked, so it runs its option on the row that is current at that moment.
                tlsSheet.Items.Add(buttonText, null, (s, e) =>
                    _tableObject.RunToolsOption("", buttonText, "", (int)clsProgs.MyCtrlActions.itemMenuClickedOnForm, SelectedKey()));
            }
        }

        /// <summary>
        /// Shows the rows that are not deleted and pass the where clause (@p0, @p1 … take the
        /// values given), with the design's visible fields as columns.
        /// </summary>
        internal void LoadSheet(string whereClause, params object[] values)
        {
            _whereClause = whereClause;
            _whereValues = values;
            DataTable dtTbl = gBase.ReadTableData(_tableObject._tableName, true, 0, whereClause, _tableObject._defSort, false, values);
            // Binding a new table replaces the old rows and raises DataBindingComplete.
            grdSheet.DataSource = dtTbl;
        }

        /// <summary>
        /// The grid makes its columns when it is bound; each then gets the design's label, format
        /// and visibility.
        /// </summary>
        private void FormatColumns()
        {
            // The four lists are parallel: entry i of each describes the field named at index i.
            string[] names = _tableObject._fldNames.Split('|');
            string[] labels = _tableObject._fldLabels.Split('|');
            string[] visible = _tableObject._fldVisible.Split('|');
            string[] formats = _tableObject._fldFormats.Split('|');
            foreach (DataGridViewColumn col in grdSheet.Columns)
            {
                int idx = Array.IndexOf(names, col.DataPropertyName);
                // A column shows only if its field is in the design, marked "x", not formatted
                // "nogrid" or "sys", and not IsDeleted; columns the design does not name stay
                // hidden.
                col.Visible = idx >= 0 && visible[idx] == "x" && formats[idx] != "nogrid" && formats[idx] != "sys" && col.DataPropertyName != "IsDeleted";
                if (idx < 0) continue;
                // Without a label, the field name is used with underscores as spaces, so Due_Date
                // is headed "Due Date".
                col.HeaderText = labels[idx].Length > 0 ? labels[idx] : names[idx].Replace("_", " ");
                // Formats beginning with n or c become upper-case .NET numeric format strings, so
                // "n2" becomes "N2", and the column is right-aligned.
                if (formats[idx].StartsWith("n") || formats[idx].StartsWith("c"))
                {
                    col.DefaultCellStyle.Format = formats[idx].ToUpper();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        internal void ReloadSheet()
        {
            LoadSheet(_whereClause, _whereValues);
        }

        internal string SelectedKey()
        {
            // Returns "" when no row is current, and EditRecord treats that as nothing to edit.
            DataGridViewRow row = grdSheet.CurrentRow;
            return row == null ? "" : row.Cells[mData.FLD_KEYID].Value.ToString();
        }

        private void PrintGrid()
        {
            DataGridView grid = grdSheet;
            string title = _tableObject._formTitle;
            gPrintSched.PrintDataGridViewAsDisplayed(ref grid, ref title, true);
        }

        /// <summary>
        /// One label a row, from the design's label template, as many to a line as the labels
        /// go across the page.
        /// </summary>
        private void PrintLabels()
        {
            // The grid is never shown; it only holds the label text and is disposed after the
            // preview.
            using (var labelGrid = new DataGridView { AllowUserToAddRows = false })
            {
                var labels = new cPrintLabels(labelGrid);
                // There is one grid column for each label across the page.
                for (int col = 0; col < labels.LabelColumns; col++) labelGrid.Columns.Add("Label" + col, "");

                // The bound table is read, so every loaded row gets a label, not only the selected
                // one.
                var rows = (DataTable)grdSheet.DataSource;
                for (int i = 0; i < rows.Rows.Count; i++)
                {
                    if (i % labels.LabelColumns == 0) labelGrid.Rows.Add(new string[labels.LabelColumns].Select(cell => "").ToArray());
                    labelGrid.Rows[i / labels.LabelColumns].Cells[i % labels.LabelColumns].Value = gBase.FillFields(rows.Rows[i], _tableObject._defLabelTemplate, false);
                }
                labels.PrintPreview();
            }
        }

        private void PrintTextReport()
        {
            var rows = (DataTable)grdSheet.DataSource;
            gPrintText.PrintSimpleTextReport(ref rows, _tableObject._tableName, _tableObject._defLabelTemplate, _tableObject._fldNames, _tableObject._fldTypes,
                _tableObject._fldFormats, _tableObject._formTitle);
        }

        private void EditRecord(bool isNewRecord, bool isDeletedRecord)
        {
            // New passes an empty key; the key goes by ref and may come back changed.
            string keyValue = isNewRecord ? "" : SelectedKey();
            if (!isNewRecord && keyValue.Length == 0) return;
            // A non-empty result counts as a change, and the same query is run again so the grid
            // shows it.
            if (gBase.AddEditRecord(ref keyValue, isNewRecord, false, isDeletedRecord, _tableObject._tableName, _parentKeyID, _parentName).Length > 0)
            {
                ReloadSheet();
            }
        }
    }
}
