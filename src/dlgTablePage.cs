/*
 * Builds a window for one table with a navigator list on the left and the record form on the
 * right, with a tab per child sheet below the form. The constructor registers the form and
 * navigator controls on the table object and each sheet in gBase._childSheets. ClosePage removes
 * those registrations when the window closes. A choice in the navigator goes through OpenRecord to
 * ShowRow, which loads the row and points the sheets at its key. Save, Copy and Delete change the
 * row and then reload the navigator or show a new row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The table page: the navigator, the record form of the row chosen in it with New / Save /
    /// Copy / Delete / Close, and under the form the child sheet of each child table, holding the
    /// rows of the open record.
    /// </summary>
    internal class dlgTablePage : baseDlg
    {
        internal ToolStrip tlsPage = new ToolStrip { Name = "tlsPage", GripStyle = ToolStripGripStyle.Hidden };
        internal ToolStripButton btnNew = new ToolStripButton("New");
        internal ToolStripButton btnSave = new ToolStripButton("Save");
        internal ToolStripButton btnCopy = new ToolStripButton("Copy");
        internal ToolStripButton btnDelete = new ToolStripButton("Delete");
        internal ToolStripButton btnClose = new ToolStripButton("Close");
        internal ctrlNav cNav = new ctrlNav { Dock = DockStyle.Left, Width = 240 };
        internal ctrlFlds cFlds = new ctrlFlds { Dock = DockStyle.Top };
        internal TabControl tabChildren = new TabControl { Name = "tabChildren", Dock = DockStyle.Fill };
        internal Panel pnlRecord = new Panel { Name = "pnlRecord", Dock = DockStyle.Fill, AutoScroll = true };

        internal objTbl _tableObject;
        private DataRow _dataRow;
        /// <summary>
        /// The form starts on a new row, so Delete does nothing until a saved row is opened.
        /// </summary>
        private bool _isNewRecord = true;

        internal dlgTablePage(objTbl tableObject)
        {
            _myName = "dlgTablePage.";
            _tableObject = tableObject;
            Name = "dlgTablePage";
            Text = tableObject._formTitle;
            _allowEnterToCloseForm = false;

            tlsPage.Items.AddRange(new ToolStripItem[] { btnNew, btnSave, btnCopy, btnDelete, new ToolStripSeparator(), btnClose });
            pnlRecord.Controls.Add(tabChildren);
            pnlRecord.Controls.Add(cFlds);
            Controls.Add(pnlRecord);
            Controls.Add(cNav);
            Controls.Add(tlsPage);

            // The table object works on this page's form and navigator from now on, until
            // ClosePage clears them.
            tableObject._cFlds = cFlds;
            tableObject._cNav = cNav;
            tableObject._lastParentKey = "";
            dlgRecord.BuildForm(cFlds, tableObject);

            // Child table names are separated by '|' and empty entries are skipped. For example,
            // "A||B" gives two tabs.
            foreach (string childTable in tableObject._childTables.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                bool wasInitialized = false;
                // A child table that is not initialized gets no tab and no sheet.
                if (!gBase.IsObjectInitialized(ref wasInitialized, childTable)) continue;
                var sheet = new ctrlSheet { Dock = DockStyle.Fill };
                sheet.InitializeSheet(gBase.ReferenceToTableObject(childTable));
                // The tab caption shows underscores as spaces. For example, "Order_Lines" shows as
                // "Order Lines".
                var tab = new TabPage(childTable.Replace("_", " "));
                tab.Controls.Add(sheet);
                tabChildren.TabPages.Add(tab);
                // ClosePage removes this entry by the sheet's own table name, so that name must
                // match childTable.
                gBase._childSheets[childTable] = sheet;
            }

            // The form control sized the window for itself; the navigator and the sheets are added.
            Width = cNav.Width + cFlds._minimumWidth + 16;
            // The child tabs get 260 px when there are any. For example, a 25 px tool strip, a 300
            // px form and tabs give 25 + 300 + 260 + 48 = 633.
            Height = tlsPage.Height + cFlds.Height + (tabChildren.TabCount > 0 ? 260 : 0) + 48;
            // The minimum height of 0 limits only the width, so the window can't be made narrower
            // than the navigator plus the form.
            MinimumSize = new Size(Width, 0);
            tabChildren.Visible = tabChildren.TabCount > 0;

            bool allowDelete = false, allowEdit = false, allowView = false;
            gBase.UserAccessByTable(ref allowDelete, ref allowEdit, ref allowView, tableObject._tableName, "");
            // The edit right governs New, Save and Copy. Only the delete right governs Delete.
            btnNew.Enabled = allowEdit;
            btnSave.Enabled = allowEdit;
            btnCopy.Enabled = allowEdit;
            btnDelete.Enabled = allowDelete;

            btnNew.Click += (s, e) => ShowRow(tableObject.NewDataRow("", ""), true);
            btnSave.Click += (s, e) => SaveRecord();
            btnCopy.Click += (s, e) => CopyRecord();
            btnDelete.Click += (s, e) => DeleteRecord();
            btnClose.Click += (s, e) => Close();
            // The handler is attached before the navigator is filled and its first item selected
            // below, so that selection can reach OpenRecord.
            cNav._NavigatorSelected += OpenRecord;
            FormClosing += (s, e) => ClosePage();

            cNav.InitializeNav(tableObject);
            // An empty navigator leaves the page on a blank new row.
            if (cNav.lstNav.Items.Count > 0)
                cNav.lstNav.SelectedIndex = 0;
            else
                ShowRow(tableObject.NewDataRow("", ""), true);

            Form frm = this;
            gForms.LocateMe(ref frm, false, "Page " + tableObject._tableName);
        }

        private void OpenRecord(string navigatorValue)
        {
            string keyID = gBase.ReadKeyByNavigatorValue(_tableObject._tableName, _tableObject._navigatorFld, navigatorValue, false);
            DataRow dRow = keyID.Length > 0 ? _tableObject.ReadDataRow(keyID) : null;
            // A navigator value with no key or row leaves the form on the row it already shows.
            if (dRow == null) return;
            ShowRow(dRow, false);
            // The table's tool options are told of the selection only after the row is on the
            // form.
            _tableObject.RunToolsOption(_tableObject._navigatorFld, "", navigatorValue, (int)clsProgs.MyCtrlActions.navigationSelected, keyID);
        }

        /// <summary>
        /// Puts the row in the form, and the rows of its children in the sheets; a new row has
        /// none until it is saved.
        /// </summary>
        private void ShowRow(DataRow dRow, bool isNewRecord)
        {
            _dataRow = dRow;
            _isNewRecord = isNewRecord;
            cFlds.LoadDataRow(dRow);
            // A new row's key goes to the sheets too, but they stay disabled until the row is
            // saved.
            string keyID = dRow[mData.FLD_KEYID].ToString();
            foreach (TabPage tab in tabChildren.TabPages)
            {
                var sheet = (ctrlSheet)tab.Controls[0];
                sheet._parentKeyID = keyID;
                sheet._parentName = dRow[_tableObject._navigatorFld].ToString();
                sheet.Enabled = !isNewRecord;
            }
            _tableObject.LoadChildSheetData(keyID, false);
            cFlds.SelectControlByFieldName(cFlds._firstVisibleField);
        }

        internal bool SaveRecord()
        {
            DataRow dRow = _dataRow;
            // The form must read into the row and the table must save it. If either step fails,
            // the method returns false and the edits stay on the form.
            if (!cFlds.ReadDataRow(ref dRow, true) || !_tableObject.SaveDataRow(ref dRow, _isNewRecord, true)) return false;
            // The lists offer the values used, the one just saved among them.
            ctrlFlds form = cFlds;
            _tableObject.FillLists(ref form);
            string navigatorValue = dRow[_tableObject._navigatorFld].ToString();
            // The navigator is reloaded at the saved value, so a renamed or new record shows in
            // the list.
            cNav.LoadNav(navigatorValue);
            // When the reload selects nothing, the saved row is shown directly and is no longer
            // treated as new.
            if (cNav.lstNav.SelectedItem == null) ShowRow(dRow, false);
            return true;
        }

        private void CopyRecord()
        {
            DataRow dRow = _dataRow;
            // The current edits are read first, so the copy carries them. The copy is then shown
            // as a new, unsaved row.
            if (cFlds.ReadDataRow(ref dRow, true)) ShowRow(_tableObject.CopyDataRow(dRow), true);
        }

        private void DeleteRecord()
        {
            // A new row has not been saved, so there is nothing to delete.
            if (_isNewRecord) return;
            string navigatorValue = _dataRow[_tableObject._navigatorFld].ToString();
            if (MessageBox.Show("Delete \"" + navigatorValue + "\"?", "Delete Record", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            if (!_tableObject.DeleteRecord(_dataRow[mData.FLD_KEYID].ToString())) return;
            // After a delete the page moves to the first record, or to a blank new row when none
            // are left.
            cNav.LoadNav();
            if (cNav.lstNav.Items.Count > 0)
                cNav.lstNav.SelectedIndex = 0;
            else
                ShowRow(_tableObject.NewDataRow("", ""), true);
        }

        private void ClosePage()
        {
            Form me = this;
            gForms.LocateMeSave(ref me, "Page " + _tableObject._tableName);
            // The table object is told the page is closing before its form and navigator
            // references are cleared below.
            _tableObject.FormIsClosing();
            foreach (TabPage tab in tabChildren.TabPages)
            {
                gBase._childSheets.Remove(((ctrlSheet)tab.Controls[0])._tableObject._tableName);
            }
            _tableObject._cFlds = null;
            _tableObject._cNav = null;
        }
    }
}
