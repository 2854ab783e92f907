/*
 * Runs the main launcher window. OpenPage hides the form, asks gBase.ApplicationOpen for a login,
 * falls back to OpenDBFromList when there is none, then fills the version and database labels,
 * applies SetSecurity, positions the window and shows it. The menu labels open popup menus
 * directly below themselves, and the CRM and Planner labels open table pages. pnlMove and lblLogin
 * forward their mouse events to the form's drag handlers. The shared _isLoggedIn and _userIsAdmin
 * fields decide which buttons SetSecurity enables.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BaseCode6
{
    partial class fMain : baseMain
    {
        internal override void OpenPage()
        {
            try
            {
                // The form stays hidden while login, labels and position are set up, and Show at
                // the end reveals it only once it is ready.
                Hide();

                _isLoggedIn = gBase.ApplicationOpen();

                _curDatabase = mData.CurrentDatabase;
                // _curDatabase keeps the value read before OpenDBFromList runs, but
                // ShowCurrentPath below reads mData.CurrentDatabase again, so the label reflects
                // any database chosen from the list.
                if (!_isLoggedIn)
                {
                    OpenDBFromList();
                }

                pnlMove.Cursor = Cursors.SizeAll;
                lblVersion.Text = gText.VersionBuild(true);

                // With no border there is no title bar, so moving the window depends on the drag
                // handlers wired to pnlMove and lblLogin.
                FormBorderStyle = FormBorderStyle.None;
                ShowCurrentPath(mData.CurrentDatabase);

                // SetSecurity reads _isLoggedIn, so it must run after the ApplicationOpen call
                // above.
                SetSecurity();

                // Position on screen
                Form me = this;
                // LocateMe takes the form by ref, which is why a local copy of this is passed.
                gForms.LocateMe(ref me, false, "", false, false);

                BringToFront();

                Show();
                // _isloaded becomes true only if every step above succeeds; any exception skips it
                // and is logged instead.
                _isloaded = true;
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("OpenPage Failed:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        internal override void ShowLoginName(string loginName)
        {
            // A name of "admin" shows "Logged In As admin", and an empty string shows "No Login".
            lblLogin.Text = loginName.Length > 0 ? "Logged In As " + loginName : "No Login";
        }

        internal override void RegisterLicense()
        {
        }

        internal override void RegisterLicenseShowMenu()
        {
        }

        /// <summary>
        /// The two float icons sit at the same spot (429, 22), so only the one that matches the
        /// state is visible. Clicking it calls this method with the opposite value, and the choice
        /// is saved as "1" or "0" under FloatList.
        /// </summary>
        internal override void FloatForm(bool floatMe)
        {
            try
            {
                string float0 = "0";
                if (floatMe)
                {
                    float0 = "1";
                }

                _floatDlg = floatMe;
                gPrefs.UserPrefSave(_sectionKey, "FloatList", float0, false);

                TopMost = floatMe;

                imgFloatOn.Visible = floatMe;
                imgFloatOff.Visible = !floatMe;
            }
            catch (Exception ex)
            { }
        }

        internal void ShowCurrentPath(string currentPath)
        {
            try
            {
                lblDB.Cursor = Cursors.Default;

                // A trailing backslash is trimmed, so "C:\Data\" displays as "C:\Data". The hand
                // cursor is set only for non-SQL connection strings, and lblDB_Click uses that
                // cursor as its on/off switch.
                if (currentPath.Length > 0)
                {
                    if (currentPath.EndsWith("\\"))
                    {
                        currentPath = currentPath.TrimEnd('\\');
                    }

                    if (!mData.IsConnStrSQL(mData.CurrentConnectionString))
                    {
                        lblDB.Cursor = Cursors.Hand;
                    }

                    lblDB.Text = currentPath;
                }
                else
                {
                    lblDB.Text = "No Database Connection";
                }
            }
            catch (Exception ex)
            { }
        }

        private void lblDB_Click(object sender, EventArgs e)
        {
            // open the database directory
            if (lblDB.Cursor != Cursors.Hand)
            {
                return;
            }

            // The folder comes from CurrentDatabase, not the label text. A separator is appended,
            // so "C:\Data" becomes "C:\Data\" before LaunchFile opens it.
            string path = Path.GetDirectoryName(mData.CurrentDatabase);

            // no folder, just return
            if (path.Length <= 0) return;

            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            if (Directory.Exists(path))
            {
                gFiles.LaunchFile(path, 0, false);
            }
        }

        private void lblWebsite_Click(object sender, EventArgs e)
        {
            gUtils.OpenWebSite(gApp.AppWebAddress);
        }

        private void imgFloatOn_Click(object sender, EventArgs e)
        {
            try
            {
                FloatForm(false);
            }
            catch (Exception ex)
            { }
        }

        private void imgFloatOff_Click(object sender, EventArgs e)
        {
            try
            {
                FloatForm(true);
            }
            catch (Exception ex)
            { }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            { }
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                // TopMost is cleared so the minimized window stops floating, but the saved
                // FloatList preference and the icons are left unchanged.
                TopMost = false;
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            { }
        }

        private void btnDBUtils_Click(object sender, EventArgs e)
        {
            // Each menu opens at the label's bottom-left corner, offset (0, Height).
            mnuDBUtils.Show(btnDBUtils, 0, btnDBUtils.Height);
        }

        private void btnSupport_Click(object sender, EventArgs e)
        {
            mnuSupport.Show(btnSupport, 0, btnSupport.Height);
        }

        private void btnSystem_Click(object sender, EventArgs e)
        {
            mnuSystem.Show(btnSystem, 0, btnSystem.Height);
        }

        private void btnTools_Click(object sender, EventArgs e)
        {
            mnuTools.Show(btnTools, 0, btnTools.Height);
        }

        private void btnFeatures_Click(object sender, EventArgs e)
        {
            mnuFeatures.Show(btnFeatures, 0, btnFeatures.Height);
        }

        /// <summary>
        /// These three handlers pass mouse events from the draggable labels to the base form's move
        /// logic.
        /// </summary>
        private void Me_MouseDown(object sender, MouseEventArgs e)
        {
            FormMouseDown(sender, e);
        }

        private void Me_MouseUp(object sender, MouseEventArgs e)
        {
            FormMouseUp(sender, e);
        }

        private void Me_MouseMove(object sender, MouseEventArgs e)
        {
            FormMouseMove(sender, e);
        }

        internal override void SetSecurity()
        {
            // The control names are pipe-separated and handed to SetBaseSecurity.
            const string tempControls = "btnTools|btnDBUtils|btnSupport|btnClose";
            bool activeUser = false;

            try
            {
                SetBaseSecurity(tempControls);

                // Admins get both buttons whenever they are logged in, and the per-table checks
                // are skipped.
                if (_userIsAdmin)
                {
                    btnCRM.Enabled = _isLoggedIn;
                    btnProjects.Enabled = _isLoggedIn;
                    return;
                }

                bool allowDelete = false, allowEdit = false;
                bool allowView = true;

                activeUser = gBase.UserAccessByTable(ref allowDelete, ref allowEdit, ref allowView, gApp._tblContacts, "");
                btnCRM.Enabled = activeUser;

                // The flags are passed by ref and may have been changed by the first call, so they
                // are reset before checking the projects table. Only the returned value sets
                // Enabled.
                allowDelete = false;
                allowEdit = false;
                allowView = true;

                activeUser = gBase.UserAccessByTable(ref allowDelete, ref allowEdit, ref allowView, gApp._projectsTable, "");
                btnProjects.Enabled = activeUser;
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("SetSecurity Failed:\r\n" + ex.Message, ex.ToString(), false);
            }
        }

        private void btnCRM_Click(object sender, EventArgs e)
        {
            OpenTablePage(gApp._tblContacts);
        }

        private void btnProjects_Click(object sender, EventArgs e)
        {
            OpenTablePage(gApp._projectsTable);
        }
    }
}
