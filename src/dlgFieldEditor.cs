using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The small windows that a field's double-click opens: a calculator for numbers, a calendar
    /// for dates and an editor for longer text or formatted text.
    /// </summary>
    internal class dlgFieldEditor : baseDlg
    {
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        private dlgFieldEditor(string title, Control editor, int width, int height)
        {
            _myName = "dlgFieldEditor.";
            Name = "dlgFieldEditor";
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(width, height + 44);

            editor.SetBounds(8, 8, width - 16, height - 8);
            btnOK.SetBounds(width - 176, height + 8, 80, 28);
            btnCancel.SetBounds(width - 88, height + 8, 80, 28);
            Controls.AddRange(new Control[] { editor, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The user types an expression such as "12 * 3.5"; OK gives its value, Cancel null.
        /// </summary>
        internal static string Calculate(string expression)
        {
            var txtExpression = new TextBox { Name = "txtExpression", Text = expression };
            using (var dlg = new dlgFieldEditor("Calculator", txtExpression, 260, 36))
            {
                while (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string invariant = txtExpression.Text.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "")
                            .Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                        object value = new DataTable().Compute(invariant, "");
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Please enter a number or a calculation such as 12 * 3.5.", "Calculator", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A calendar opened on the field's date (today when it holds none); OK gives the chosen day.
        /// </summary>
        internal static DateTime? PickDate(string currentText)
        {
            var calDate = new MonthCalendar { Name = "calDate", MaxSelectionCount = 1 };
            if (DateTime.TryParse(currentText, out DateTime current)) calDate.SetDate(current);
            using (var dlg = new dlgFieldEditor("Choose a Date", calDate, calDate.PreferredSize.Width + 16, calDate.PreferredSize.Height + 16))
            {
                calDate.DateSelected += (s, e) => dlg.DialogResult = DialogResult.OK;
                if (dlg.ShowDialog() == DialogResult.OK) return calDate.SelectionStart.Date;
            }
            return null;
        }

        /// <summary>
        /// The text in a larger box; OK gives the edited text, Cancel (or a read-only field) null.
        /// </summary>
        internal static string EditText(string text, string title, bool readOnly)
        {
            var txtEditor = new TextBox { Name = "txtEditor", Text = text, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, WordWrap = true, ReadOnly = readOnly };
            using (var dlg = new dlgFieldEditor(title, txtEditor, 480, 320))
            {
                dlg.AcceptButton = null;
                dlg._allowEnterToCloseForm = false;
                if (dlg.ShowDialog() == DialogResult.OK && !readOnly) return txtEditor.Text;
            }
            return null;
        }

        /// <summary>
        /// The formatted text in a larger box; OK gives its RTF, Cancel (or a read-only field) null.
        /// </summary>
        internal static string EditRichText(string rtfText, string title, bool readOnly)
        {
            var rtbEditor = new RichTextBox { Name = "rtbEditor", AcceptsTab = true, ScrollBars = RichTextBoxScrollBars.Vertical, WordWrap = true, ReadOnly = readOnly };
            using (var dlg = new dlgFieldEditor(title, rtbEditor, 640, 420))
            {
                ctrlFlds.SetRichText(rtbEditor, rtfText);
                dlg.AcceptButton = null;
                dlg._allowEnterToCloseForm = false;
                if (dlg.ShowDialog() == DialogResult.OK && !readOnly) return rtbEditor.Rtf;
            }
            return null;
        }
    }
}
