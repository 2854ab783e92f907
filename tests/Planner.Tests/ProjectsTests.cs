/*
 * Tests the Projects page: choosing or adding its customer, its lists and required fields, values
 * computed on save, and tasks under a project with their totals. It also covers completion passing
 * to tasks and the Projects worksheet. PageWithProject builds a fresh database with one contact,
 * opens the main window and Projects page and saves one project; AddTask fills and saves a task
 * form through a dialog handler. ScheduleTests uses both helpers too. Windows are closed in
 * finally blocks.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class ProjectsTests
    {
        private static string[] Items(ctrlFlds cFlds, string fieldName)
        {
            // The field's control is cast to ComboBox; its items come back as strings.
            return ((ComboBox)cFlds.FindMyControl(fieldName)).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        private static object Value(string sqlText)
        {
            return gData.ExecuteScalar(mData.CurrentConnectionString, sqlText);
        }

        /// <summary>
        /// The Projects page with one saved project of the contact "Lee, Ann".
        /// </summary>
        internal static dlgTablePage PageWithProject(out fMain main)
        {
            Fresh.Database();
            // Only first name, last name and the Customer type are given; the customer list shows
            // this contact as "Lee, Ann".
            Assert.True(gApp.AddContact("", "Ann", "Lee", "", "", "", "", "", "", "", "", "Customer"));
            main = new fMain();
            main.Show();
            dlgTablePage page = ContactsTests.OpenPage(main, main.btnProjects);
            // Fill takes field and value pairs in turn.
            ContactsTests.Fill(page, "Contacts_ID", "Lee, Ann", "Project_Name", "Spring Fair", "Project_Category", "Fairs",
                "Project_Manager", "Kim", "Project_Status", "20-Released");
            Assert.True(page.SaveRecord());
            return page;
        }

        internal static void AddTask(ctrlSheet tasks, string start, string end, string estimated, string actual)
        {
            // SetFieldValue takes the value first, then the field name; the subject is built from
            // the start date so tasks can be told apart.
            Ui.WhenOpen<dlgRecord>(dlg =>
            {
                foreach (var fv in new[] { ("Task_Status", "20-In Progress"), ("Task_Type", "Setup"), ("Task_Subject", "Task " + start), ("Task_Start_Date", start),
                    ("Task_End_Date", end), ("Task_Estimated_Hours", estimated), ("Task_Actual_Hours", actual) })
                {
                    dlg.cFlds.SetFieldValue(fv.Item2, fv.Item1, "");
                }
                dlg.btnSave.PerformClick();
            });
            // With tasks null the handler is only registered, for a caller that opens the task
            // form itself, such as the schedule's New button.
            tasks?.btnNew.PerformClick();
        }

        [Fact]
        public void ANewProjectsCustomerIsChosenOrAddedThroughTheButtonBesideIt()
        {
            Fresh.Database();
            Assert.True(gApp.AddContact("", "Ann", "Lee", "", "", "", "", "", "", "", "", "Customer"));
            var main = new fMain();
            main.Show();
            dlgTablePage page = ContactsTests.OpenPage(main, main.btnProjects);
            try
            {
                // The customer list starts with an empty entry before "Lee, Ann".
                Assert.Equal(new[] { "", "Lee, Ann" }, Items(page.cFlds, "Contacts_ID"));
                page.cFlds.SetFieldValue("Lee, Ann", "Contacts_ID", "");
                // Choosing a name sets the hidden Contacts_KeyID to that contact's key, found
                // through its navigator value.
                Assert.Equal(gBase.ReadKeyByNavigatorValue("Contacts", "Contacts_ID", "Lee, Ann", false), page.cFlds.GetFieldValue("Contacts_KeyID"));

                // The button beside the empty list opens a new contact's form.
                page.cFlds.SetFieldValue("", "Contacts_ID", "");
                bool wasEmpty = false;
                Ui.WhenOpen<dlgRecord>(dlg =>
                {
                    // wasEmpty confirms that the button opens a blank contact form.
                    wasEmpty = dlg.cFlds.GetFieldValue("Last_Name") == "";
                    dlg.cFlds.SetFieldValue("Bo", "First_Name", "");
                    dlg.cFlds.SetFieldValue("Ek", "Last_Name", "");
                    dlg.btnSave.PerformClick();
                });
                ((Button)page.cFlds.Panel1.Controls["btnAddContacts_ID"]).PerformClick();

                Assert.True(wasEmpty);
                // Once saved, the new contact becomes the project's customer, shown as "Ek, Bo"
                // with its key.
                Assert.Equal("Ek, Bo", page.cFlds.GetFieldValue("Contacts_ID"));
                Assert.Equal(gBase.ReadKeyByNavigatorValue("Contacts", "Contacts_ID", "Ek, Bo", false), page.cFlds.GetFieldValue("Contacts_KeyID"));
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void ListsHoldTheValuesUsedAndTheRequiredFieldsAreAskedFor()
        {
            dlgTablePage page = PageWithProject(out fMain main);
            try
            {
                page.btnNew.PerformClick();
                Assert.Contains("Fairs", Items(page.cFlds, "Project_Category"));
                Assert.Contains("Kim", Items(page.cFlds, "Project_Manager"));
                // The status list is expected exactly, with 20-Released ahead of the numbered
                // sequence.
                Assert.Equal(new[] { "", "20-Released", "10-Not Started", "20-In Progress", "30-In Review", "40-On Hold", "50-Complete", "99-Cancelled" }, Items(page.cFlds, "Project_Status"));

                string message = "";
                // The handler records the message text; the save without Category and Manager must
                // fail and name both in one message.
                Ui.WhenMessageBox(text => message = text);
                ContactsTests.Fill(page, "Contacts_ID", "Lee, Ann", "Project_Name", "Gala", "Project_Status", "10-Not Started");
                Assert.False(page.SaveRecord());
                Assert.Contains("Please enter a value for Category / Manager.", message);
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void SavingComputesTheNumberStatusTextReleaseAndNavigatorValue()
        {
            dlgTablePage page = PageWithProject(out fMain main);
            try
            {
                // The navigator shows a project as category - name (manager).
                Assert.Equal(new[] { "Fairs - Spring Fair (Kim)" }, page.cNav.lstNav.Items.Cast<object>().Select(i => i.ToString()));
                DataRow saved = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Projects").Rows[0];
                // The first project gets reference number 100001, and status 20-Released saves as
                // the text Released with Is_Released set to Yes.
                Assert.Equal("100001", saved["Reference_No"]);
                Assert.Equal("Released", saved["Project_Status_Text"]);
                Assert.Equal("Yes", saved["Is_Released"]);
                Assert.Equal(gBase.ReadKeyByNavigatorValue("Contacts", "Contacts_ID", "Lee, Ann", false), saved["Contacts_KeyID"]);
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void TasksAreNumberedAndTheProjectsTotalsFollowThem()
        {
            dlgTablePage page = PageWithProject(out fMain main);
            try
            {
                // The Tasks sheet is the first control on the first child tab.
                var tasks = (ctrlSheet)page.tabChildren.TabPages[0].Controls[0];
                string projectKey = page.cFlds.GetFieldValue("KeyID");
                string[] statuses = null;
                // A new task form is opened and cancelled just to read its status list.
                Ui.WhenOpen<dlgRecord>(dlg => { statuses = Items(dlg.cFlds, "Task_Status"); dlg.btnCancel.PerformClick(); });
                tasks.btnNew.PerformClick();
                Assert.Contains("99-Cancelled", statuses);

                AddTask(tasks, "2026-12-14", "2026-12-18", "10", "8");
                // The second task has no end date and 7.5 actual hours.
                AddTask(tasks, "2026-12-21", "", "6", "7.5");
                Assert.Equal(2, tasks.grdSheet.Rows.Count);

                DataTable saved = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Project_Items ORDER BY Item_No");
                // Item numbers run 1, 2 in the order added, and each row keeps the project's key
                // and navigator text.
                Assert.Equal(new[] { "1", "2" }, saved.Rows.Cast<DataRow>().Select(r => r["Item_No"].ToString()));
                Assert.All(saved.Rows.Cast<DataRow>(), r => Assert.Equal(projectKey, r["Projects_KeyID"]));
                Assert.Equal("Fairs - Spring Fair (Kim)", saved.Rows[0]["Projects_ID"]);
                // 14 to 18 December counts 5 days, both ends included; the variance is 10
                // estimated minus 8 actual, 2.
                Assert.Equal(5L, Convert.ToInt64(saved.Rows[0]["Task_Total_Days"]));
                Assert.Equal(2.0, Convert.ToDouble(saved.Rows[0]["Task_Est_Actual_Hrs_Var"]));
                // A task saved without an end date gets its start date as end date.
                Assert.Equal("2026-12-21", saved.Rows[1]["Task_End_Date"]);

                // The project's phase and hours come from its tasks, in the form and the database.
                Assert.Equal(new DateTime(2026, 12, 14).ToString("d"), page.cFlds.GetFieldValue("Start_Date"));
                // Start is the earliest start, the 14th, and end the latest end, the 21st;
                // estimated hours are 10 + 6 = 16.00 on the form, actual 8 + 7.5 = 15.5 in the
                // database.
                Assert.Equal(new DateTime(2026, 12, 21).ToString("d"), page.cFlds.GetFieldValue("End_Date"));
                Assert.Equal("16.00", page.cFlds.GetFieldValue("Estimated_Hours"));
                Assert.Equal(15.5, Convert.ToDouble(Value("SELECT Actual_Hours FROM Projects")));

                tasks.grdSheet.CurrentCell = tasks.grdSheet.Rows[1].Cells["Task_Subject"];
                // The delete asks for confirmation, answered Yes; the project then falls back to
                // the remaining task's end, the 18th, and its 10 hours.
                Ui.AnswerMessageBox("Yes", text => { });
                tasks.btnDelete.PerformClick();
                Assert.Equal(1, tasks.grdSheet.Rows.Count);
                Assert.Equal("2026-12-18", Value("SELECT End_Date FROM Projects"));
                Assert.Equal(10.0, Convert.ToDouble(Value("SELECT Estimated_Hours FROM Projects")));
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void ACompleteProjectCompletesItsTasks()
        {
            dlgTablePage page = PageWithProject(out fMain main);
            try
            {
                var tasks = (ctrlSheet)page.tabChildren.TabPages[0].Controls[0];
                AddTask(tasks, "2026-12-14", "2026-12-18", "10", "8");
                AddTask(tasks, "2026-12-21", "", "6", "7.5");

                ContactsTests.Fill(page, "Project_Status", "40-On Hold");
                Assert.True(page.SaveRecord());
                // On Hold leaves the tasks at 20-In Progress; Complete then sets both tasks to
                // 50-Complete, in the database and in the sheet's table.
                Assert.Equal(2L, Value("SELECT COUNT(*) FROM Project_Items WHERE Task_Status = '20-In Progress'"));

                ContactsTests.Fill(page, "Project_Status", "50-Complete");
                Assert.True(page.SaveRecord());
                Assert.Equal(2L, Value("SELECT COUNT(*) FROM Project_Items WHERE Task_Status = '50-Complete'"));
                Assert.All(((DataTable)tasks.grdSheet.DataSource).Rows.Cast<DataRow>(), r => Assert.Equal("50-Complete", r["Task_Status"]));
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void TheProjectsWorksheetShowsTheProjectsWithTheOptionButtons()
        {
            dlgTablePage page = PageWithProject(out fMain main);
            page.Close();
            // With the page closed, the Projects worksheet opens from Data Utilities; its grid
            // shows the saved project and its toolbar carries the project's option buttons.
            main.mnuDBUtils.Items.Cast<ToolStripItem>().First(i => i.Text == "Projects").PerformClick();
            dlgWorksheet ws = Application.OpenForms.OfType<dlgWorksheet>().Last();
            try
            {
                Assert.Equal("Spring Fair", ws.sheet.grdSheet.Rows[0].Cells["Project_Name"].Value);
                string[] buttons = ws.sheet.tlsSheet.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                Assert.Contains("View Project Schedule", buttons);
                Assert.Contains("Set Task Colors", buttons);
            }
            finally
            {
                ws.Close();
                main.Close();
            }
        }
    }
}
