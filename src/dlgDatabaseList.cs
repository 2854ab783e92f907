/*
 * Builds a fixed-size dialog whose list is filled from gBase.KnownDatabases. Double-click, Open,
 * Enter and both file dialogs all end in ChooseDatabase, which stores the path and whether to
 * create it and closes with OK. Cancel and Escape close with Cancel. The caller reads
 * SelectedDatabase and CreateNew after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The database list: choose a database opened before, open another file, or create a new one.
    /// </summary>
    internal class dlgDatabaseList : baseDlg
    {
        internal ListBox lstDatabases = new ListBox();
        internal Button btnOpen = new Button();
        internal Button btnBrowse = new Button();
        internal Button btnNew = new Button();
        internal Button btnCancel = new Button();

        /// <summary>
        /// Both keep their defaults unless a choice closes the dialog with OK.
        /// </summary>
        internal string SelectedDatabase = "";
        internal bool CreateNew = false;

        private const string DB_FILTER = "Planner Database (*.db)|*.db|All Files (*.*)|*.*";

        public dlgDatabaseList()
        {
            _myName = "dlgDatabaseList.";
            Name = "dlgDatabaseList";
            Text = "Open Database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(520, 260);

            lstDatabases.SetBounds(12, 12, 496, 200);
            lstDatabases.HorizontalScrollbar = true;
            lstDatabases.Items.AddRange(gBase.KnownDatabases());
            // Selecting the first entry lets Enter open it straight away.
            if (lstDatabases.Items.Count > 0) lstDatabases.SelectedIndex = 0;
            lstDatabases.DoubleClick += (s, e) => OpenSelected();

            AddButton(btnOpen, "Open", 12, (s, e) => OpenSelected());
            // Open Other uses an OpenFileDialog and New uses a SaveFileDialog, so New can name a
            // file that does not exist yet.
            AddButton(btnBrowse, "Open Other...", 112, (s, e) => BrowseForDatabase(new OpenFileDialog(), false));
            AddButton(btnNew, "New...", 212, (s, e) => BrowseForDatabase(new SaveFileDialog(), true));
            AddButton(btnCancel, "Cancel", 408, (s, e) => { _isClosing = true; DialogResult = DialogResult.Cancel; });

            Controls.Add(lstDatabases);
            AcceptButton = btnOpen;
            CancelButton = btnCancel;
        }

        private void AddButton(Button btn, string caption, int left, EventHandler onClick)
        {
            btn.Text = caption;
            // All buttons sit on one row at y 222, each 96 wide, placed by its left edge.
            btn.SetBounds(left, 222, 96, 28);
            btn.Click += onClick;
            Controls.Add(btn);
        }

        private void OpenSelected()
        {
            // With nothing selected, Open and a double-click do nothing and the dialog stays open.
            if (lstDatabases.SelectedItem != null)
            {
                ChooseDatabase(lstDatabases.SelectedItem.ToString(), false);
            }
        }

        private void BrowseForDatabase(FileDialog fileDlg, bool createNew)
        {
            // The using disposes the file dialog passed in, and each button creates a new one.
            using (fileDlg)
            {
                fileDlg.Filter = DB_FILTER;
                // DefaultExt adds .db when the typed name has no extension.
                fileDlg.DefaultExt = "db";
                if (fileDlg.ShowDialog(this) == DialogResult.OK)
                {
                    ChooseDatabase(fileDlg.FileName, createNew);
                }
            }
        }

        /// <summary>
        /// Closes the list with the database to open, or to create when createNew is true.
        /// </summary>
        internal void ChooseDatabase(string databaseFile, bool createNew)
        {
            SelectedDatabase = databaseFile;
            CreateNew = createNew;
            _isClosing = true;
            // Setting DialogResult on a modal form closes it, and ShowDialog then returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
