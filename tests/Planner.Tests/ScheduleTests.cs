/*
 * Tests the project schedule, opened from a project's option button or from the Projects
 * worksheet. It covers listing tasks, editing end dates, adding, viewing and printing tasks, task
 * colours and the read-only view of a user who is no admin. Tests start from
 * ProjectsTests.PageWithProject and add tasks with ProjectsTests.AddTask; OpenSchedule clicks the
 * option button and takes the last ctrlSched among open forms. ChangeEndDate commits an edit
 * through the grid's editing control. Results are read back from the database, the page's fields
 * and the Tasks sheet's table after the schedule closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class ScheduleTests
    {
        private static ctrlSheet Tasks(dlgTablePage page)
        {
            // The Tasks sheet is the first control on the first child tab.
            return (ctrlSheet)page.tabChildren.TabPages[0].Controls[0];
        }

        /// <summary>
        /// The page's option buttons are named btnOption followed by their text, spaces included.
        /// </summary>
        private static void Option(dlgTablePage page, string buttonText)
        {
            ((Button)page.cFlds.Panel1.Controls["btnOption" + buttonText]).PerformClick();
        }

        private static ctrlSched OpenSchedule(dlgTablePage page)
        {
            Option(page, "View Project Schedule");
            // Only each open form's top-level controls are searched; null comes back when no
            // schedule opened, as when its question is answered No.
            return Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ctrlSched>()).LastOrDefault();
        }

        private static object Value(string sqlText)
        {
            return gData.ExecuteScalar(mData.CurrentConnectionString, sqlText);
        }

        [Fact]
        public void TheScheduleListsTheTasksAndSavesAChangedEndDate()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            try
            {
                ProjectsTests.AddTask(Tasks(page), "2026-12-14", "2026-12-18", "10", "8");
                ProjectsTests.AddTask(Tasks(page), "2026-12-21", "", "6", "7.5");
                ctrlSched sched = OpenSchedule(page);
                // The schedule's window opens at 900 by 600, listing tasks in start order.
                Assert.Equal(new Size(900, 600), sched.ParentForm.Size);
                Assert.Equal(new[] { "Task 2026-12-14", "Task 2026-12-21" }, sched.grdSched.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Task_Subject"].Value.ToString()));

                ChangeEndDate(sched, 1, "2026-12-30");
                // The end date is saved as soon as the edit ends, before the schedule closes.
                Assert.Equal("2026-12-30", Value("SELECT Task_End_Date FROM Project_Items WHERE Task_Subject = 'Task 2026-12-21'"));

                sched.btnClose.PerformClick();
                Assert.True(sched.IsDisposed || sched.ParentForm == null);
                // Closing the schedule passes the new latest end to the project, in the database,
                // on the form and in the Tasks sheet's table.
                Assert.Equal("2026-12-30", Value("SELECT End_Date FROM Projects"));
                Assert.Equal(new DateTime(2026, 12, 30).ToString("d"), page.cFlds.GetFieldValue("End_Date"));
                Assert.Equal("2026-12-30", ((DataTable)Tasks(page).grdSheet.DataSource).Rows[1]["Task_End_Date"]);
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        private static void ChangeEndDate(ctrlSched sched, int row, string endDate)
        {
            // Sets the current cell, starts an edit with its text selected, replaces the text and
            // ends the edit, which commits the value.
            sched.grdSched.CurrentCell = sched.grdSched.Rows[row].Cells["Task_End_Date"];
            sched.grdSched.BeginEdit(true);
            sched.grdSched.EditingControl.Text = endDate;
            sched.grdSched.EndEdit();
        }

        [Fact]
        public void TheScheduleClosedByItsWindowOpensAgainAndItsChangesReachThePage()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            try
            {
                ProjectsTests.AddTask(Tasks(page), "2026-12-14", "2026-12-18", "10", "8");
                ctrlSched sched = OpenSchedule(page);
                ChangeEndDate(sched, 0, "2026-12-30");

                // Closing the window itself must still pass the change to the Tasks sheet; opening
                // again gives a new schedule that shows it.
                sched.ParentForm.Close();
                Assert.Equal("2026-12-30", ((DataTable)Tasks(page).grdSheet.DataSource).Rows[0]["Task_End_Date"]);
                ctrlSched again = OpenSchedule(page);
                Assert.NotSame(sched, again);
                Assert.Equal("2026-12-30", again.grdSched.Rows[0].Cells["Task_End_Date"].Value);
                again.btnClose.PerformClick();
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void FromTheWorksheetTheScheduleAndTaskColoursWorkWithThePageClosed()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            ProjectsTests.AddTask(Tasks(page), "2026-12-14", "2026-12-18", "10", "8");
            page.Close();
            // As after a new start, no page has opened the tasks' object.
            Assert.True(gBase.OpenDatabase(mData.CurrentDatabase, false));
            main.mnuDBUtils.Items.Cast<ToolStripItem>().First(i => i.Text == "Projects").PerformClick();
            dlgWorksheet ws = Application.OpenForms.OfType<dlgWorksheet>().Last();
            // The worksheet's option buttons are toolbar items found by their text.
            void Option(string buttonText) => ws.sheet.tlsSheet.Items.Cast<ToolStripItem>().First(i => i.Text == buttonText).PerformClick();
            try
            {
                Option("View Project Schedule");
                ctrlSched sched = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ctrlSched>()).Last();
                Assert.Equal("Task 2026-12-14", sched.grdSched.Rows[0].Cells["Task_Subject"].Value);
                ChangeEndDate(sched, 0, "2026-12-30");
                sched.btnClose.PerformClick();
                // Closed from the worksheet, the schedule no longer sits on a form, and its edit
                // is in the database.
                Assert.Null(sched.ParentForm);
                Assert.Equal("2026-12-30", Value("SELECT Task_End_Date FROM Project_Items"));

                // Row 1 of the colours dialog is 20-In Progress; the preference stores status=ARGB
                // pairs.
                Ui.WhenOpen<dlgNavColors>(dlg => { dlg.SetRowColor(1, Color.Orange); dlg.btnOK.PerformClick(); });
                Option("Set Task Colors");
                Assert.Equal("20-In Progress=" + Color.Orange.ToArgb(), gPrefs.UserPrefRead("Projects", "TaskColorFieldValues"));
                // No log file may be written while the page is closed.
                Assert.False(System.IO.File.Exists(gLogs.LogFile));
            }
            finally
            {
                ws.Close();
                main.Close();
            }
        }

        [Fact]
        public void WithTenProjectsTheQuestionComesFirst()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            try
            {
                // Nine more projects make ten; with ten the schedule asks first, and answering No
                // opens none.
                for (int i = 2; i <= 10; i++)
                {
                    page.btnNew.PerformClick();
                    ContactsTests.Fill(page, "Contacts_ID", "Lee, Ann", "Project_Name", "Fair " + i, "Project_Category", "Fairs", "Project_Status", "10-Not Started");
                    Assert.True(page.SaveRecord());
                }
                string question = "";
                Ui.AnswerMessageBox("No", text => question = text);
                Assert.Null(OpenSchedule(page));
                Assert.Contains("There are 10 projects", question);
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void ATaskAddedInTheScheduleIsListedAndOneCanBeViewedAndPrinted()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            try
            {
                ProjectsTests.AddTask(Tasks(page), "2026-12-14", "2026-12-18", "10", "8");
                ctrlSched sched = OpenSchedule(page);
                // Only registers the task form's handler; the schedule's New button opens the
                // form, and the task appears in the schedule and on the Tasks sheet.
                ProjectsTests.AddTask(null, "2026-12-21", "", "6", "7.5");
                sched.btnNew.PerformClick();
                Assert.Equal(2, sched.grdSched.Rows.Count);
                Assert.Equal(2, Tasks(page).grdSheet.Rows.Count);

                string viewed = "";
                bool canSave = true;
                // The task is viewed with its Save button hidden, so it cannot be changed there.
                Ui.WhenOpen<dlgRecord>(dlg => { viewed = dlg.cFlds.GetFieldValue("Task_Subject"); canSave = dlg.btnSave.Visible; dlg.btnCancel.PerformClick(); });
                sched.grdSched.CurrentCell = sched.grdSched.Rows[0].Cells["Task_Subject"];
                sched.btnView.PerformClick();
                Assert.Equal("Task 2026-12-14", viewed);
                Assert.False(canSave);

                DataGridView printed = null;
                Ui.WhenOpen<dlgPrintSched>(dlg => dlg.btnOK.PerformClick());
                // The preview handler captures the grid that the shared grid printer prints; it
                // must be the schedule's own grid.
                Ui.WhenOpen<dlgPrintPreview>(pv => { printed = gPrintSched.dbViewGrid.DataGridView; pv.btnClose.PerformClick(); });
                sched.btnPrint.PerformClick();
                Assert.Same(sched.grdSched, printed);
                sched.btnClose.PerformClick();
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void TaskColoursAreSavedShownAtOnceAndShownReadOnlyToOneWhoIsNoEditor()
        {
            dlgTablePage page = ProjectsTests.PageWithProject(out fMain main);
            ProjectsTests.AddTask(Tasks(page), "2026-12-14", "2026-12-18", "10", "8");
            ctrlSched sched = OpenSchedule(page);

            // 20-In Progress is the second status, 50-Complete the fifth.
            Ui.WhenOpen<dlgNavColors>(dlg => { dlg.SetRowColor(1, Color.Orange); dlg.SetRowColor(4, Color.LightGreen); dlg.btnOK.PerformClick(); });
            Option(page, "Set Task Colors");
            // The open schedule's row, a 20-In Progress task, turns orange at once; the preference
            // lists both colours joined by a pipe.
            Assert.Equal(Color.Orange.ToArgb(), sched.grdSched.Rows[0].DefaultCellStyle.BackColor.ToArgb());
            Assert.Equal("20-In Progress=" + Color.Orange.ToArgb() + "|50-Complete=" + Color.LightGreen.ToArgb(), gPrefs.UserPrefRead("Projects", "TaskColorFieldValues"));
            sched.btnClose.PerformClick();
            page.Close();
            main.Close();

            // One who may only view the projects sees the colours, read-only, in a new schedule.
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET Is_Admin = 'No', Tables_View = 'Contacts|Projects|Project_Items'", true, false);
            main = new fMain();
            main.Show();
            page = ContactsTests.OpenPage(main, main.btnProjects);
            try
            {
                sched = OpenSchedule(page);
                Assert.Equal(Color.Orange.ToArgb(), sched.grdSched.Rows[0].DefaultCellStyle.BackColor.ToArgb());
                // The viewer has no New button, and the colours dialog opens read-only with two
                // rows.
                Assert.False(sched.btnNew.Visible);

                bool readOnly = false;
                int listed = 0;
                Ui.WhenOpen<dlgNavColors>(dlg => { readOnly = dlg.grdColors.ReadOnly; listed = dlg.grdColors.Rows.Count; dlg.btnOK.PerformClick(); });
                sched.btnColors.PerformClick();
                Assert.True(readOnly);
                Assert.Equal(2, listed);
                sched.btnClose.PerformClick();
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }
    }
}
