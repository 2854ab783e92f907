using System;
using System.Linq;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The attachment list of an att-N field: the paths of the files attached to the record. Add asks
    /// the host (through _RequestAddAttachments) to attach files to the open record; the host puts
    /// them in the field.
    /// </summary>
    internal class ctrlAttach : UserControl
    {
        internal event ctrlFlds.RequestAddAttachmentsEventHandler _RequestAddAttachments;

        internal ListBox lstFiles = new ListBox { Name = "lstFiles", Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
        internal Button btnAdd = new Button { Name = "btnAdd", Text = "Add", Dock = DockStyle.Bottom, TabStop = false };

        public ctrlAttach()
        {
            Controls.Add(lstFiles);
            Controls.Add(btnAdd);
            btnAdd.Click += (s, e) => RequestAdd();
        }

        /// <summary>
        /// The field's value: the file paths as a pipe list. The form reads and writes it as the
        /// control's text.
        /// </summary>
        public override string Text
        {
            get { return string.Join("|", lstFiles.Items.Cast<object>()); }
            set
            {
                lstFiles.Items.Clear();
                foreach (string file in value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) lstFiles.Items.Add(file);
            }
        }

        /// <summary>
        /// The open record is the parent of the attachments: its key and table come from the form
        /// that holds this list.
        /// </summary>
        private void RequestAdd()
        {
            try
            {
                Control ctrl = Parent;
                while (ctrl != null && !(ctrl is ctrlFlds)) ctrl = ctrl.Parent;
                var cFlds = (ctrlFlds)ctrl;
                if (cFlds == null) return;

                bool documentsAdded = false;
                _RequestAddAttachments?.Invoke(ref documentsAdded, cFlds.GetFieldValue(mData.FLD_KEYID), cFlds._tableObject == null ? "" : cFlds._tableObject._tableName);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
