using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The link list of a lst-link field: a list of values with Add / Edit / Remove buttons. The
    /// buttons only ask (through _RequestLinkListButtonClick); the host answers by adding, editing
    /// or removing the value through the members below.
    /// </summary>
    internal class ctrlLinks : UserControl
    {
        internal event ctrlFlds.RequestLinkListButtonClickEventHandler _RequestLinkListButtonClick;

        internal ListBox lstLinks = new ListBox { Name = "lstLinks", Dock = DockStyle.Fill, IntegralHeight = false };
        internal Panel pnlButtons = new Panel { Name = "pnlButtons", Dock = DockStyle.Right, Width = 70 };

        public ctrlLinks()
        {
            int top = 0;
            foreach (string buttonText in new[] { "Add", "Edit", "Remove" })
            {
                var btn = new Button { Name = "btn" + buttonText, Text = buttonText, Top = top, Left = 4, Width = 64, TabStop = false };
                btn.Click += (s, e) => _RequestLinkListButtonClick?.Invoke(Name, buttonText, lstLinks.SelectedItem == null ? "" : lstLinks.SelectedItem.ToString());
                pnlButtons.Controls.Add(btn);
                top += btn.Height + 2;
            }
            Controls.Add(lstLinks);
            Controls.Add(pnlButtons);
        }

        /// <summary>
        /// The field's value: the list's values as a pipe list. The form reads and writes it as the
        /// control's text.
        /// </summary>
        public override string Text
        {
            get { return string.Join("|", lstLinks.Items.Cast<object>()); }
            set { FillList(new ArrayList(value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))); }
        }

        internal void AddValueToList(string listValue)
        {
            lstLinks.SelectedIndex = lstLinks.Items.Add(listValue);
        }

        /// <summary>
        /// Replaces the selected value.
        /// </summary>
        internal void EditValueInList(string listValue)
        {
            int idx = lstLinks.SelectedIndex;
            if (idx < 0) return;
            lstLinks.Items[idx] = listValue;
            lstLinks.SelectedIndex = idx;
        }

        internal void RemoveValueFromList(string listValue)
        {
            lstLinks.Items.Remove(listValue);
        }

        internal void FillList(ref DataTable dtTbl, string columnName)
        {
            lstLinks.Items.Clear();
            foreach (DataRow dRow in dtTbl.Rows) lstLinks.Items.Add(dRow[columnName].ToString());
        }

        internal void FillList(ArrayList listItems)
        {
            lstLinks.Items.Clear();
            foreach (object item in listItems) lstLinks.Items.Add(item.ToString());
        }
    }
}
