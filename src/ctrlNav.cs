using System;
using System.Collections;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The navigator of a table page: lstNav lists the navigator values of the rows that pass
    /// the filter, in the design's sort order; the filter chooses one value of one of the
    /// design's filter fields.
    /// </summary>
    internal class ctrlNav : UserControl
    {
        internal delegate void NavigatorSelectedEventHandler(string navigatorValue);
        internal event NavigatorSelectedEventHandler _NavigatorSelected;

        internal ComboBox cboFilterField = new ComboBox { Name = "cboFilterField", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        internal ComboBox cboFilterValue = new ComboBox { Name = "cboFilterValue", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        internal ListBox lstNav = new ListBox { Name = "lstNav", Dock = DockStyle.Fill, IntegralHeight = false };

        private const string NO_FILTER = "(No Filter)";
        private objTbl _tableObject = null;
        private string[] _filterFields = new string[0];

        public ctrlNav()
        {
            Controls.Add(lstNav);
            Controls.Add(cboFilterValue);
            Controls.Add(cboFilterField);
            cboFilterField.SelectedIndexChanged += (s, e) => FillFilterValues();
            cboFilterValue.SelectedIndexChanged += (s, e) => LoadNav();
            lstNav.SelectedIndexChanged += (s, e) =>
            {
                if (lstNav.SelectedItem != null) _NavigatorSelected?.Invoke(lstNav.SelectedItem.ToString());
            };
        }

        internal void InitializeNav(objTbl tableObject)
        {
            _tableObject = tableObject;
            _filterFields = tableObject._filterFields.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            cboFilterField.Items.Add(NO_FILTER);
            foreach (string fld in _filterFields) cboFilterField.Items.Add(fld.Replace("_", " "));
            cboFilterField.SelectedIndex = 0;
        }

        private void FillFilterValues()
        {
            cboFilterValue.Items.Clear();
            cboFilterValue.Enabled = cboFilterField.SelectedIndex > 0;
            if (cboFilterValue.Enabled)
            {
                string fld = _filterFields[cboFilterField.SelectedIndex - 1];
                cboFilterValue.Items.AddRange(gBase.ReadFieldList(_tableObject._tableName, fld, "IsDeleted = 'No'", "", false, false).ToArray());
            }
            LoadNav();
        }

        /// <summary>
        /// Lists the rows that pass the filter again, and selects the value given (else nothing).
        /// </summary>
        internal void LoadNav(string selectValue = "")
        {
            ArrayList values = gBase.ReadFieldList(_tableObject._tableName, _tableObject._navigatorFld, CurrentFilterText(), _tableObject._defSort, false, true);
            lstNav.BeginUpdate();
            lstNav.Items.Clear();
            lstNav.Items.AddRange(values.ToArray());
            lstNav.EndUpdate();
            if (selectValue.Length > 0) lstNav.SelectedItem = selectValue;
        }

        /// <summary>
        /// The filter as a WHERE clause. Its callers take it as text, so the chosen value is written
        /// into it with its quotes doubled.
        /// </summary>
        internal string CurrentFilterText()
        {
            string whereClause = "IsDeleted = 'No'";
            if (_tableObject != null && _tableObject._userFilter.Length > 0)
            {
                whereClause += " AND (" + _tableObject._userFilter + ")";
            }
            if (cboFilterField.SelectedIndex > 0 && cboFilterValue.SelectedItem != null)
            {
                whereClause += " AND [" + _filterFields[cboFilterField.SelectedIndex - 1] + "] = '" + cboFilterValue.SelectedItem.ToString().Replace("'", "''") + "'";
            }
            return whereClause;
        }
    }
}
