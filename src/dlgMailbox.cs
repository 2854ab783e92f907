using System;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Lists the files put in the mailbox, each with the record and table it came with.
    /// </summary>
    internal class dlgMailbox : baseDlg
    {
        internal ListView lvwFiles = new ListView();

        public dlgMailbox()
        {
            _myName = "dlgMailbox.";
            // Enter in the list must not close a window that keeps collecting files.
            _allowEnterToCloseForm = false;
            Name = "dlgMailbox";
            Text = "Mailbox";
            ClientSize = new System.Drawing.Size(560, 220);

            lvwFiles.Dock = DockStyle.Fill;
            lvwFiles.View = View.Details;
            lvwFiles.FullRowSelect = true;
            lvwFiles.Columns.Add("File", 320);
            lvwFiles.Columns.Add("Record", 130);
            lvwFiles.Columns.Add("Table", 100);
            Controls.Add(lvwFiles);

            FormClosing += (s, e) => { Form me = this; gForms.LocateMeSave(ref me); };
        }

        /// <summary>
        /// Lists the file and shows the window, modeless, when it is not shown yet.
        /// </summary>
        internal void AddDocumentFileToList(string filePath, string parentRecordKeyID, string parentTable)
        {
            try
            {
                lvwFiles.Items.Add(new ListViewItem(new[] { filePath, parentRecordKeyID, parentTable }));
                if (!Visible)
                {
                    Form me = this;
                    gForms.LocateMe(ref me, true);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        internal void CloseThisDialog()
        {
            try
            {
                // The user may have closed the window already, which disposes it.
                if (IsDisposed) return;
                _isClosing = true;
                Close();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
