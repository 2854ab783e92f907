/*
 * Fills a three-column grid with one row per field value, looks up each value's colour and label
 * in the pipe lists, and shows the dialog modally. PromptForNavColors reads the grid back into new
 * lists only when the user accepts and editing is allowed. DisplayNavColors lists every value
 * named in either list, read-only. The Colour cell holds the ARGB number as text and shows that
 * colour as its background, and SetRowColor keeps the two in step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Gives each value of a field a colour and a display label. The colours travel as a pipe
    /// list of "value=ARGB", the labels as "value=label".
    /// </summary>
    internal class dlgNavColors : baseDlg
    {
        /// <summary>
        /// Users cannot add or delete rows, so the rows are exactly the values that were listed.
        /// </summary>
        internal DataGridView grdColors = new DataGridView
        {
            Name = "grdColors", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        internal CheckBox chkDisabled = new CheckBox { Name = "chkDisabled", Text = "Colours off", Dock = DockStyle.Bottom };
        internal Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        internal Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public dlgNavColors()
        {
            _myName = "dlgNavColors.";
            Name = "dlgNavColors";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(460, 380);
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            // Controls added later dock first, so the button panel takes the very bottom, the
            // check box sits above it and the grid fills the rest.
            Controls.Add(grdColors);
            Controls.Add(chkDisabled);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            grdColors.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", HeaderText = "Value", ReadOnly = true });
            // Colour cannot be typed into; it changes only through the colour dialog opened by a
            // click.
            grdColors.Columns.Add(new DataGridViewTextBoxColumn { Name = "Colour", HeaderText = "Colour (click)", ReadOnly = true });
            grdColors.Columns.Add(new DataGridViewTextBoxColumn { Name = "Label", HeaderText = "Display Label" });
            // Only clicks on the Colour column of a data row open the picker, and only while the
            // grid is editable.
            grdColors.CellClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex == 1 && !grdColors.ReadOnly) ChooseColor(e.RowIndex); };
        }

        private void AddRow(string value, string colorValues, string displayValues)
        {
            // The label comes from the display list; the colour cell starts empty and is filled
            // only when the colour list has an entry for the value.
            int idx = grdColors.Rows.Add(value, "", FindPair(displayValues, value));
            string argb = FindPair(colorValues, value);
            // The text is an int ARGB as ToArgb produces it; for example, -65536 is opaque red.
            if (argb.Length > 0) SetRowColor(idx, Color.FromArgb(int.Parse(argb)));
        }

        /// <summary>
        /// Returns the text after "value=" from the first entry that starts with it, or "" when no
        /// entry does.
        /// </summary>
        private static string FindPair(string pipeList, string value)
        {
            foreach (string pair in pipeList.Split('|'))
            {
                if (pair.StartsWith(value + "=")) return pair.Substring(value.Length + 1);
            }
            return "";
        }

        internal void SetRowColor(int rowIndex, Color color)
        {
            DataGridViewCell cell = grdColors.Rows[rowIndex].Cells["Colour"];
            cell.Style.BackColor = color;
            // The cell keeps the colour as ARGB text, which is what PromptForNavColors writes
            // back.
            cell.Value = color.ToArgb().ToString();
        }

        private void ChooseColor(int rowIndex)
        {
            using (var dlg = new ColorDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) SetRowColor(rowIndex, dlg.Color);
            }
        }

        /// <summary>
        /// Lists the values with their colours and labels for editing; OK returns true with the
        /// new lists. Colours switched off leave no colours.
        /// </summary>
        internal bool PromptForNavColors(ref ArrayList fieldValues, ref string colorValues, ref string displayValues, ref bool colorsDisabled, ref string colorField, string colorFields, string tableName, bool allowEdit)
        {
            try
            {
                Text = tableName.Replace("_", " ") + " Colours: " + colorField.Replace("_", " ");
                foreach (object value in fieldValues) AddRow(value.ToString(), colorValues, displayValues);
                chkDisabled.Checked = colorsDisabled;
                grdColors.ReadOnly = !allowEdit;
                chkDisabled.Enabled = allowEdit;

                // Read-only use always returns false, so the caller keeps its lists.
                if (ShowDialog() != DialogResult.OK || !allowEdit) return false;

                var colors = new ArrayList();
                var labels = new ArrayList();
                foreach (DataGridViewRow row in grdColors.Rows)
                {
                    // A row with no colour or no label adds no entry to that list.
                    string value = row.Cells["Value"].Value.ToString();
                    string argb = Convert.ToString(row.Cells["Colour"].Value);
                    string label = Convert.ToString(row.Cells["Label"].Value);
                    if (argb.Length > 0) colors.Add(value + "=" + argb);
                    if (label.Length > 0) labels.Add(value + "=" + label);
                }
                colorsDisabled = chkDisabled.Checked;
                // Turning colours off empties the colour list but keeps the labels.
                colorValues = colorsDisabled ? "" : string.Join("|", (string[])colors.ToArray(typeof(string)));
                displayValues = string.Join("|", (string[])labels.ToArray(typeof(string)));
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return false;
            }
        }

        /// <summary>
        /// Shows the colours and labels read-only.
        /// </summary>
        internal void DisplayNavColors(string colorValues, string displayValues, string title)
        {
            Text = title;
            // Both lists are walked together, and each pair gives a value split at its last '='. A
            // value already in the grid is not added again, so one row shows both its colour and
            // its label.
            foreach (string pair in (colorValues + "|" + displayValues).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string value = pair.Substring(0, pair.LastIndexOf('='));
                bool listed = false;
                foreach (DataGridViewRow row in grdColors.Rows) listed |= row.Cells["Value"].Value.ToString() == value;
                if (!listed) AddRow(value, colorValues, displayValues);
            }
            // Read-only display hides the switch and Cancel, leaving only OK to close.
            grdColors.ReadOnly = true;
            chkDisabled.Visible = false;
            btnCancel.Visible = false;
            ShowDialog();
        }
    }
}
