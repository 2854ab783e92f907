/*
 * Tests the main window's start-up, login, database switching, floating, dragging and support
 * actions. Each check reads labels, button states, the database files, user preferences or the
 * opener log. Tests prepare settings or a database through Fresh and register any dialog handler
 * with Ui.WhenOpen before the step that opens that dialog. They then start the window with
 * StartMain and close it in a finally block. Handlers must be registered first because the dialog
 * opens during Show or during a menu click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Shows a new main window and pumps its pending messages with Ui.Pump, so labels and
        /// button states are settled before the test reads them.
        /// </summary>
        private static fMain StartMain()
        {
            var main = new fMain();
            main.Show();
            Ui.Pump();
            return main;
        }

        [Fact]
        public void FirstStartCreatesADatabaseFromTheListAndLogsInAsAdmin()
        {
            // Fresh.Settings returns a folder; new.db does not exist yet, and the test later
            // checks that choosing it in the list created the file.
            string dbFile = Path.Combine(Fresh.Settings(), "new.db");
            // ChooseDatabase gets true here, as for the not-yet-existing second.db in another
            // test, and false when an existing file is reopened.
            Ui.WhenOpen<dlgDatabaseList>(dlg => dlg.ChooseDatabase(dbFile, true));

            fMain main = StartMain();
            try
            {
                Assert.Equal("Logged In As " + Environment.UserName, main.lblLogin.Text);
                Assert.Equal(dbFile, main.lblDB.Text);
                Assert.StartsWith("Version 6.", main.lblVersion.Text);
                Assert.True(main.btnCRM.Enabled);
                Assert.True(main.btnProjects.Enabled);
                Assert.True(File.Exists(dbFile));
                // The table list is one pipe-separated string in a fixed order, so adding or
                // reordering a table changes this expected text.
                Assert.Equal("Users|Sales_Tax_Rates|Contacts|Contact_Notes|Projects|Project_Items", gApp.AppAllTables);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void SecondStartOpensTheLastDatabaseWithoutTheList()
        {
            string dbFile = Fresh.Database();
            bool listShown = false;
            // Fresh.Database leaves a database that the next start opens directly, so this handler
            // should not run; if it did, it would set listShown and close the list.
            Ui.WhenOpen<dlgDatabaseList>(dlg => { listShown = true; dlg.Close(); });

            fMain main = StartMain();
            try
            {
                Assert.False(listShown);
                Assert.Equal("Logged In As " + Environment.UserName, main.lblLogin.Text);
                Assert.Equal(dbFile, main.lblDB.Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void UserWhoIsNoAdminGetsOnlyThePagesOfTheViewList()
        {
            Fresh.Database();
            // Turns every user row into a non-admin whose view list names Sales_Tax_Rates and
            // Contacts; Projects is not named, so its button is expected to be off while CRM and
            // Tools stay on.
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET Is_Admin = 'No', Tables_View = 'Sales_Tax_Rates|Contacts'", true, false);

            fMain main = StartMain();
            try
            {
                Assert.True(main.btnCRM.Enabled);
                Assert.False(main.btnProjects.Enabled);
                Assert.True(main.btnTools.Enabled);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void UserWithNoRowIsNotLoggedInAndIsOfferedTheList()
        {
            Fresh.Database();
            // Renaming every user row leaves no row for the current user, so start-up logs nobody
            // in; the handler notes that the list was offered and closes it without a choice.
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET User_Name = 'someone else'", true, false);
            bool listShown = false;
            Ui.WhenOpen<dlgDatabaseList>(dlg => { listShown = true; dlg.Close(); });

            fMain main = StartMain();
            try
            {
                Assert.True(listShown);
                Assert.Equal("No Login", main.lblLogin.Text);
                Assert.False(main.btnCRM.Enabled);
                Assert.False(main.btnTools.Enabled);
                // Close stays enabled even with no login.
                Assert.True(main.btnClose.Enabled);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnotherDatabaseClosesTheOldOnesWindowsAndTheLoginFollowsIt()
        {
            string first = Fresh.Database();
            // The second file sits beside the first and is created when it is chosen in the list.
            string second = Path.Combine(Path.GetDirectoryName(first), "second.db");
            fMain main = StartMain();
            // Registers the list handler before clicking the System menu's Open Database... item,
            // so the handler is ready when the item opens the list.
            void OpenDatabase(Action<dlgDatabaseList> choose)
            {
                Ui.WhenOpen(choose);
                main.mnuSystem.Items.Cast<ToolStripItem>().First(i => i.Text == "Open Database...").PerformClick();
            }
            try
            {
                // A Contacts page open on the first database must be disposed once another
                // database is opened.
                dlgTablePage page = ContactsTests.OpenPage(main, main.btnCRM);
                OpenDatabase(dlg => dlg.ChooseDatabase(second, true));
                Assert.True(page.IsDisposed);

                page = ContactsTests.OpenPage(main, main.btnCRM);
                ContactsTests.Fill(page, "First_Name", "Ann", "Last_Name", "Lee");
                Assert.True(page.SaveRecord());
                // COUNT(*) comes back as a long, hence 1L and 0L; the contact saved after the
                // switch lands in second.db only.
                Assert.Equal(1L, gData.ExecuteScalar(mData.FileConnectionString(second), "SELECT COUNT(*) FROM Contacts"));
                Assert.Equal(0L, gData.ExecuteScalar(mData.FileConnectionString(first), "SELECT COUNT(*) FROM Contacts"));

                // With no row in the database opened, nobody is logged in; the list is offered again.
                gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET User_Name = 'someone else'", true, false);
                // Reopening second.db with false finds no user row, so the list is offered again;
                // the nested handler closes that second list without choosing.
                OpenDatabase(dlg => { Ui.WhenOpen<dlgDatabaseList>(again => again.Close()); dlg.ChooseDatabase(second, false); });
                Assert.Equal("No Login", main.lblLogin.Text);
                Assert.False(main.btnCRM.Enabled);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void FloatChoiceAndWindowPlaceComeBackAfterARestart()
        {
            Fresh.Database();
            fMain main = StartMain();
            Assert.False(main.TopMost);

            // The float picture that shows turns floating on.
            Ui.Click(main.imgFloatOff);
            Assert.True(main.TopMost);
            Assert.True(main.imgFloatOn.Visible);
            Assert.False(main.imgFloatOff.Visible);

            // Dragging by the title area moves the window by as much as the mouse moved.
            Point start = main.Location;
            // Cursor and event both move from 50,60 to 80,80 inside the window, a change of 30 and
            // 20 that the window's location must follow.
            Cursor.Position = new Point(start.X + 50, start.Y + 60);
            main.FormMouseDown(main.pnlMove, new MouseEventArgs(MouseButtons.Left, 1, 50, 60, 0));
            Cursor.Position = new Point(start.X + 80, start.Y + 80);
            main.FormMouseMove(main.pnlMove, new MouseEventArgs(MouseButtons.Left, 0, 80, 80, 0));
            main.FormMouseUp(main.pnlMove, new MouseEventArgs(MouseButtons.Left, 1, 80, 80, 0));
            Point moved = main.Location;
            Assert.Equal(new Point(start.X + 30, start.Y + 20), moved);

            // Minimising clears TopMost for now but keeps the saved choice.
            Ui.Click(main.btnMinimize);
            Assert.False(main.TopMost);
            // The float choice is stored as "1" under the window's section key, which the
            // restarted window reads to come up TopMost again.
            Assert.Equal("1", gPrefs.UserPrefRead(main._sectionKey, "FloatList"));
            // Set back to Normal before closing; the restart is then expected at the moved
            // location.
            main.WindowState = FormWindowState.Normal;
            Ui.Click(main.btnClose);
            // Close may hide or dispose the window, so either state is accepted.
            Assert.True(main.IsDisposed || !main.Visible);

            fMain again = StartMain();
            try
            {
                Assert.True(again.TopMost);
                Assert.Equal(moved, again.Location);
            }
            finally
            {
                again.Close();
            }
        }

        [Fact]
        public void PathLabelAndSupportItemsGoToTheOpener()
        {
            string dbFile = Fresh.Database();
            // StartLog returns the log that WaitForLines reads; one line is expected after the
            // path label and three after the support items.
            string log = Opener.StartLog();
            fMain main = StartMain();
            try
            {
                Ui.Click(main.lblDB);
                // Clicking the path label opens the database's folder, written with a trailing
                // slash.
                Assert.Equal(Path.GetDirectoryName(dbFile) + "/", Opener.WaitForLines(log, 1)[0]);

                // Every Support menu item is clicked; among the three lines logged must be the web
                // address and a mailto link to the e-mail address.
                foreach (ToolStripItem item in main.mnuSupport.Items) item.PerformClick();
                string[] opened = Opener.WaitForLines(log, 3);
                Assert.Contains(gApp.AppWebAddress, opened);
                Assert.Contains("mailto:" + gApp.AppEmailAddress, opened);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
