using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The base of the main window: login state, the database list, security, the menus that the
    /// toolbar buttons open, the float setting and dragging the borderless window.
    /// </summary>
    internal class baseMain : Form
    {
        internal bool _isLoggedIn = false;
        internal bool _userIsAdmin = false;
        internal string _curDatabase = "";
        internal bool _isloaded = false;
        internal bool _floatDlg = false;
        internal string _sectionKey = "baseMain";

        internal ContextMenuStrip mnuDBUtils = new ContextMenuStrip();
        internal ContextMenuStrip mnuSupport = new ContextMenuStrip();
        internal ContextMenuStrip mnuSystem = new ContextMenuStrip();
        internal ContextMenuStrip mnuTools = new ContextMenuStrip();
        internal ContextMenuStrip mnuFeatures = new ContextMenuStrip();

        private bool _dragging = false;
        private Point _dragCursorStart;
        private Point _dragFormStart;

        public baseMain()
        {
            // The window registers itself as the main form while it is built, before Load or any
            // menu item runs.
            gBase._mainForm = this;
            Load += baseMain_Load;
            FormClosing += baseMain_FormClosing;

            mnuTools.Items.Add("Measurement Converter...", null, (s, e) => new dlgConverter().ShowConverter());
            // One worksheet item per name in the pipe list, with underscores shown as spaces. A
            // foreach variable is new on each pass, so each item opens its own table.
            foreach (string tableName in gApp.TABLES_WKSHEET.Split('|'))
            {
                mnuDBUtils.Items.Add(tableName.Replace("_", " "), null, (s, e) => OpenWorksheet(tableName));
            }
            // OpenPage runs after the list whether a database was chosen or the list was
            // cancelled.
            mnuSystem.Items.Add("Open Database...", null, (s, e) => { OpenDBFromList(); OpenPage(); });
            mnuSystem.Items.Add("Replication Settings...", null, (s, e) => gReplication.OpenReplicationDialog());
            mnuSupport.Items.Add("Visit Website", null, (s, e) => gUtils.OpenWebSite(gApp.AppWebAddress));
            mnuSupport.Items.Add("E-mail Support", null, (s, e) => gUtils.OpenWebSite("mailto:" + gApp.AppEmailAddress));
        }

        /// <summary>
        /// These hooks do nothing here; a window built on this one overrides those it needs.
        /// </summary>
        internal virtual void OpenPage()
        {
        }

        internal virtual void SetSecurity()
        {
        }

        internal virtual void ShowLoginName(string loginName)
        {
        }

        internal virtual void RegisterLicense()
        {
        }

        internal virtual void RegisterLicenseShowMenu()
        {
        }

        internal virtual void FloatForm(bool floatMe)
        {
        }

        private void baseMain_Load(object sender, EventArgs e)
        {
            try
            {
                gApp.VerifyLicenseRequirements();
                // Replication is on only when the stored preference is exactly "1"; any other
                // value leaves it off.
                gReplication.EnableRemoteReplication = gPrefs.UserPrefRead(dlgReplication.SECTION_KEY, dlgReplication.ENABLE_KEY) == "1";
                OpenPage();
                FloatForm(gPrefs.UserPrefRead(_sectionKey, "FloatList") == "1");
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void baseMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // LocateMeSave takes a Form by ref, and this cannot be passed by ref, so it goes
                // through a local.
                Form me = this;
                gForms.LocateMeSave(ref me);
                gApp.ApplicationClose();
                gPrefs.FlushPrefs();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// Offers the database list; the database chosen, opened or created there is opened and
        /// the user logged in to it.
        /// </summary>
        internal void OpenDBFromList()
        {
            try
            {
                using (var dlg = new dlgDatabaseList())
                {
                    // A cancelled list leaves the login state and the current database as they
                    // were.
                    if (dlg.ShowDialog() != DialogResult.OK) return;

                    _isLoggedIn = gBase.OpenDatabase(dlg.SelectedDatabase, dlg.CreateNew);
                    // The current database is read back from mData after the open, not taken from
                    // the dialog.
                    _curDatabase = mData.CurrentDatabase;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("OpenDBFromList Failed:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        /// <summary>
        /// Enables each named control for a logged-in user only; the window's close control stays
        /// usable.
        /// </summary>
        internal void SetBaseSecurity(string controlNames)
        {
            // A pipe list of names. Find searches nested containers too, and a name found nowhere
            // is skipped.
            foreach (string ctrlName in controlNames.Split('|'))
            {
                foreach (Control ctrl in Controls.Find(ctrlName, true))
                {
                    // btnClose stays enabled while logged out, so the window can still be closed.
                    ctrl.Enabled = _isLoggedIn || ctrlName == "btnClose";
                }
            }
        }

        /// <summary>
        /// Opens the table page, or brings it to the front when it is open.
        /// </summary>
        internal void OpenTablePage(string tableName)
        {
            try
            {
                // One page per table: an open page for the same table is brought forward and no
                // second one is made.
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm is dlgTablePage && ((dlgTablePage)frm)._tableObject._tableName == tableName)
                    {
                        frm.BringToFront();
                        return;
                    }
                }
                objTbl tableObject = gBase.OpenTableObject(tableName);
                if (tableObject != null) new dlgTablePage(tableObject).Show();
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("OpenTablePage Failed:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        /// <summary>
        /// Unlike OpenTablePage, this makes a new worksheet on every call.
        /// </summary>
        private void OpenWorksheet(string tableName)
        {
            objTbl tableObject = gBase.OpenTableObject(tableName);
            if (tableObject != null) new dlgWorksheet(tableObject).Show();
        }

        internal void FormMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            _dragging = true;
            // Screen positions are kept, not the event's point, which is relative to the window
            // and moves with it. Pressing at (500, 300) with the window at (100, 80) and moving to
            // (520, 310) puts the window at (120, 90).
            _dragCursorStart = Cursor.Position;
            _dragFormStart = Location;
        }

        internal void FormMouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging) return;
            Point now = Cursor.Position;
            Location = new Point(_dragFormStart.X + now.X - _dragCursorStart.X, _dragFormStart.Y + now.Y - _dragCursorStart.Y);
        }

        internal void FormMouseUp(object sender, MouseEventArgs e)
        {
            if (!_dragging) return;
            // The place is saved once, when the drag ends, not on every move.
            _dragging = false;
            Form me = this;
            gForms.LocateMeSave(ref me);
        }
    }
}
