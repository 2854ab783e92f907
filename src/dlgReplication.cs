/*
 * Edits whether remote replication is on and the package password in a small modal window, using
 * the user preferences as the store. ShowReplicationSettings reads both values, shows the window,
 * and on OK sets gReplication.EnableRemoteReplication for the current run and saves both values.
 * It disposes the form when it finishes, so each showing needs a new instance.
 */
using System;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The replication settings: remote replication on or off, and the package password.
    /// </summary>
    internal class dlgReplication : baseDlg
    {
        internal CheckBox chkEnable = new CheckBox();
        internal TextBox txtPassword = new TextBox();
        internal Button btnOK = new Button();
        internal Button btnCancel = new Button();

        // gReplication.EnableRemoteReplication starts false on every run, so the settings keep its
        // value under these names too and baseMain restores it from them at start.
        internal const string SECTION_KEY = "gReplication";
        internal const string ENABLE_KEY = "EnableRemoteReplication";

        public dlgReplication()
        {
            _myName = "dlgReplication.";
            Name = "dlgReplication";
            Text = "Replication Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 120);

            chkEnable.Text = "Enable remote replication";
            chkEnable.SetBounds(12, 12, 336, 24);

            var lblPassword = new Label { Text = "Package password:", AutoSize = true };
            lblPassword.Location = new System.Drawing.Point(12, 50);
            txtPassword.SetBounds(130, 46, 218, 24);
            txtPassword.PasswordChar = '*';

            btnOK.Text = "OK";
            btnOK.SetBounds(156, 82, 92, 28);
            btnOK.Click += (s, e) => { _isClosing = true; DialogResult = DialogResult.OK; };
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(256, 82, 92, 28);
            btnCancel.Click += (s, e) => { _isClosing = true; DialogResult = DialogResult.Cancel; };

            Controls.AddRange(new Control[] { chkEnable, lblPassword, txtPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the saved settings modally; OK keeps the changes, Cancel drops them.
        /// </summary>
        internal void ShowReplicationSettings()
        {
            try
            {
                // Only a stored "1" checks the box. A missing value or any other value leaves it
                // unchecked.
                chkEnable.Checked = gPrefs.UserPrefRead(SECTION_KEY, ENABLE_KEY) == "1";
                // The preference key for the password is the value held in
                // gReplication._RepPkgPassword.
                txtPassword.Text = gPrefs.UserPrefRead(SECTION_KEY, gReplication._RepPkgPassword);

                // LocateMe and LocateMeSave take the form by ref, which `this` cannot be passed
                // as, so a local variable carries it.
                Form me = this;
                gForms.LocateMe(ref me);
                if (ShowDialog() == DialogResult.OK)
                {
                    // The setting takes effect at once for this run as well as being saved for the
                    // next one.
                    gReplication.EnableRemoteReplication = chkEnable.Checked;
                    gPrefs.UserPrefSave(SECTION_KEY, ENABLE_KEY, chkEnable.Checked ? "1" : "0");
                    gPrefs.UserPrefSave(SECTION_KEY, gReplication._RepPkgPassword, txtPassword.Text);
                }
                // The window position is saved whether the user chose OK or Cancel.
                gForms.LocateMeSave(ref me);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            finally
            {
                // The dispose in finally runs on success and on error alike. The instance cannot
                // be shown again afterwards.
                Dispose();
            }
        }
    }
}
