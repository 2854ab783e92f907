/*
 * Drives the table engine through its own windows against a new database made by Fresh.Database
 * for each test, then checks the rows that result by querying the database directly. Most actions
 * open a modal dialog that blocks the clicking thread, so each test first registers a Ui.WhenOpen
 * or message-box handler and only then presses the button; the handler runs from a timer inside
 * the modal loop. The final test skips the UI and calls row validation directly to check the
 * calculated fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class TableEngineTests
    {
        /// <summary>
        /// The click must show the worksheet without blocking, since the newest open dlgWorksheet
        /// is returned right after it; First throws if no menu item has exactly this text.
        /// </summary>
        private static dlgWorksheet OpenWorksheet(string menuText)
        {
            var main = new baseMain();
            main.mnuDBUtils.Items.Cast<ToolStripItem>().First(i => i.Text == menuText).PerformClick();
            return Application.OpenForms.OfType<dlgWorksheet>().Last();
        }

        /// <summary>
        /// The values come in name, value pairs, and SetFieldValue takes the value before the name;
        /// an odd count throws at i + 1.
        /// </summary>
        private static void FillAndSave(dlgRecord dlg, params string[] fieldValues)
        {
            for (int i = 0; i < fieldValues.Length; i += 2)
            {
                dlg.cFlds.SetFieldValue(fieldValues[i + 1], fieldValues[i], "");
            }
            dlg.btnSave.PerformClick();
        }

        /// <summary>
        /// The handler is registered before the click because btnNew shows the record dialog
        /// modally and does not return until FillAndSave's save closes it.
        /// </summary>
        private static void AddRate(ctrlSheet sheet, string region, string rate)
        {
            Ui.WhenOpen<dlgRecord>(dlg => FillAndSave(dlg, "Region", region, "Tax_Rate", rate));
            sheet.btnNew.PerformClick();
        }

        [Fact]
        public void SalesTaxRatesAreAddedEditedAndDeletedInTheWorksheet()
        {
            Fresh.Database();
            dlgWorksheet ws = OpenWorksheet("Sales Tax Rates");
            try
            {
                ctrlSheet sheet = ws.sheet;
                // A new database holds no tax rates, so the grid starts empty.
                Assert.Equal(0, sheet.grdSheet.Rows.Count);

                AddRate(sheet, "Ontario", "13");
                AddRate(sheet, "Quebec", "14.975");
                Assert.Equal(2, sheet.grdSheet.Rows.Count);

                // Ordering by Region puts Ontario at index 0.
                DataTable rows = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Sales_Tax_Rates ORDER BY Region");
                Assert.Equal(2, rows.Rows.Count);
                DataRow ontario = rows.Rows[0];
                Assert.True(Guid.TryParse(ontario["KeyID"].ToString(), out _));
                Assert.Equal("Yes", ontario["IsActive"]);
                Assert.Equal("No", ontario["IsDeleted"]);
                Assert.Equal(Environment.UserName, ontario["Editor"]);
                // EditDate is a number of fourteen digits beginning with 20.
                Assert.Matches("^20[0-9]{12}$", Convert.ToInt64(ontario["EditDate"]).ToString());
                // The ID column takes the Region value.
                Assert.Equal("Ontario", ontario["Sales_Tax_Rates_ID"]);

                // Edit: the second row gets a new rate.
                sheet.grdSheet.CurrentCell = sheet.grdSheet.Rows[1].Cells["Region"];
                // Only Tax_Rate is changed; the check below assumes that grid row 1 is Quebec.
                Ui.WhenOpen<dlgRecord>(dlg => FillAndSave(dlg, "Tax_Rate", "15"));
                sheet.btnEdit.PerformClick();
                Assert.Equal(15.0, Convert.ToDouble(gData.ExecuteScalar(mData.CurrentConnectionString, "SELECT Tax_Rate FROM Sales_Tax_Rates WHERE Region = 'Quebec'")));

                // Delete marks the row deleted and takes it out of the grid.
                sheet.grdSheet.CurrentCell = sheet.grdSheet.Rows[0].Cells["Region"];
                // Delete asks for confirmation, so the Yes answer is queued before the click.
                Ui.AnswerMessageBox("Yes", text => { });
                sheet.btnDelete.PerformClick();
                Assert.Equal(1, sheet.grdSheet.Rows.Count);
                // The row is only flagged as deleted; it stays in the table.
                Assert.Equal("Yes", gData.ExecuteScalar(mData.CurrentConnectionString, "SELECT IsDeleted FROM Sales_Tax_Rates WHERE Region = 'Ontario'"));
            }
            finally
            {
                ws.Close();
            }
        }

        [Fact]
        public void ARequiredFieldLeftEmptyOrADuplicateIsRefused()
        {
            Fresh.Database();
            dlgWorksheet ws = OpenWorksheet("Sales Tax Rates");
            try
            {
                AddRate(ws.sheet, "Ontario", "13");

                string emptyMessage = "", duplicateMessage = "";
                bool stillOpen = false;
                // Both refused saves happen in one dialog, and each message-box reader is queued
                // just before the save that raises it. Visible is read only after both refusals to
                // show the dialog stayed open, and Cancel then lets btnNew return.
                Ui.WhenOpen<dlgRecord>(dlg =>
                {
                    Ui.WhenMessageBox(text => emptyMessage = text);
                    FillAndSave(dlg, "Tax_Rate", "5");
                    Ui.WhenMessageBox(text => duplicateMessage = text);
                    FillAndSave(dlg, "Region", "Ontario");
                    stillOpen = dlg.Visible;
                    dlg.btnCancel.PerformClick();
                });
                ws.sheet.btnNew.PerformClick();

                Assert.True(stillOpen);
                Assert.Contains("Please enter a value for Region.", emptyMessage);
                Assert.Contains("\"Ontario\" already exists", duplicateMessage);
                // COUNT(*) comes back as a long, so 1L is compared.
                Assert.Equal(1L, gData.ExecuteScalar(mData.CurrentConnectionString, "SELECT COUNT(*) FROM Sales_Tax_Rates"));
            }
            finally
            {
                ws.Close();
            }
        }

        [Fact]
        public void AUserWithViewRightsOnContactsOnlyGetsNoPlanner()
        {
            Fresh.Database();
            dlgWorksheet ws = OpenWorksheet("Users");
            Ui.WhenOpen<dlgRecord>(dlg => FillAndSave(dlg, "User_Name", "someone", "Tables_View", "Contacts"));
            ws.sheet.btnNew.PerformClick();
            // The admin made for the current user plus the new account gives two rows.
            Assert.Equal(2, ws.sheet.grdSheet.Rows.Count);
            ws.Close();

            // That user logs in: the account names are swapped.
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET User_Name = 'the admin' WHERE User_Name = @p0", true, false, Environment.UserName);
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Users SET User_Name = @p0 WHERE User_Name = 'someone'", true, false, Environment.UserName);
            var main = new fMain();
            main.Show();
            try
            {
                Assert.Equal("Logged In As " + Environment.UserName, main.lblLogin.Text);
                // Viewing Contacts enables CRM but not Projects.
                Assert.True(main.btnCRM.Enabled);
                Assert.False(main.btnProjects.Enabled);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ANumberFieldFormatsOnLeavingAndADateFieldOpensACalendar()
        {
            Fresh.Database();
            string chosen = "", rate = "";
            // The calendar handler is queued inside the record handler, before the double-click
            // that opens it.
            Ui.WhenOpen<dlgRecord>(dlg =>
            {
                Ui.WhenOpen<dlgFieldEditor>(cal =>
                {
                    cal.Controls.OfType<MonthCalendar>().First().SetDate(new DateTime(2027, 3, 15));
                    ((Button)cal.AcceptButton).PerformClick();
                });
                Control start = dlg.cFlds.FindMyControl("Task_Start_Date");
                Ui.Raise(start, "OnDoubleClick");
                chosen = start.Text;

                Control hours = dlg.cFlds.FindMyControl("Task_Estimated_Hours");
                hours.Text = "7.5";
                Ui.Raise(hours, "OnLeave");
                rate = hours.Text;
                dlg.btnCancel.PerformClick();
            });
            string key = "";
            // An empty key opens the record dialog for a new task, and the call blocks until
            // Cancel.
            gBase.AddEditRecord(ref key, true, false, false, gApp._projectItmsTable);

            // The field shows the date in the current culture's short format.
            Assert.Equal(new DateTime(2027, 3, 15).ToString("d"), chosen);
            // Leaving the field reformats 7.5 to two decimals.
            Assert.Equal("7.50", rate);
        }

        /// <summary>
        /// Estimated 12 and actual 9.5 hours give the 2.5 variance checked later.
        /// </summary>
        private static DataRow NewTask(objTbl tasks, string projectKey, string start, string end, string status)
        {
            DataRow task = tasks.NewDataRow(projectKey, "Project");
            task["Task_Status"] = status;
            task["Item_No"] = "3";
            task["Task_Type"] = "Setup";
            task["Task_Subject"] = "Stage";
            task["Task_Start_Date"] = start;
            task["Task_End_Date"] = end;
            task["Task_Estimated_Hours"] = 12.0;
            task["Task_Actual_Hours"] = 9.5;
            return task;
        }

        [Fact]
        public void TheCalculationsOfTheDesignsRunOnSaving()
        {
            Fresh.Database();
            objTbl tasks = gBase.OpenTableObject(gApp._projectItmsTable);
            objTbl projects = gBase.OpenTableObject(gApp._projectsTable);

            // @DEFAULT, @EDITOR, @EDITDATENUM, @IF with an empty end, @DATEDIFFWORKDAYS, @NUMBER,
            // @RIGHTDASH and the [Field] templates.
            DataRow task = NewTask(tasks, "P1", "2026-12-14", "", "50-Complete");
            // The value is cleared so that @DEFAULT has to supply it.
            task["IsActive"] = DBNull.Value;
            Assert.True(tasks.ValidateDataRow(ref task, true, false));
            Assert.Equal("Yes", task["IsActive"]);
            Assert.Equal("No", task["IsDeleted"]);
            Assert.Equal(Environment.UserName, task["Editor"]);
            Assert.InRange((double)task["EditDate"], 20260000000000, 29991231235959);
            Assert.Equal("2026-12-14", task["Task_End_Date"]);
            // An empty end date is set to the start date, which counts as one day inclusive.
            Assert.Equal(1, task["Task_Total_Days"]);
            Assert.Equal(2.5, task["Task_Est_Actual_Hrs_Var"]);
            Assert.Equal("Complete", task["Task_Status_Text"]);
            // The ID joins Item_No and Task_Subject; DupCheck below adds the project key.
            Assert.Equal("3 - Stage", task["Project_Items_ID"]);
            Assert.Equal("3 - Stage P1", task["DupCheck"]);

            // Workdays leave out the weekend: Monday to the next Monday is six.
            DataRow later = NewTask(tasks, "P1", "2026-12-14", "2026-12-21", "10-Not Started");
            Assert.True(tasks.ValidateDataRow(ref later, true, false));
            // 14 to 21 December 2026 inclusive is eight days; leaving out the Saturday and Sunday
            // gives six.
            Assert.Equal(6, later["Task_Total_Days"]);

            // The SELECT calculations of a project read its tasks that are not deleted.
            tasks.SaveDataRowNoChecks(ref task, true);
            tasks.SaveDataRowNoChecks(ref later, true);
            DataRow project = projects.NewDataRow("", "");
            project["KeyID"] = "P1";
            project["Project_Status"] = "20-Released";
            // Validation fails, but the calculated fields are still filled in.
            Assert.False(projects.ValidateDataRow(ref project, true, false)); // required fields are missing
            Assert.Equal("2026-12-14", project["Start_Date"]);
            Assert.Equal("2026-12-21", project["End_Date"]);
            // Each task estimates 12 hours, so 12 + 12 = 24; their variances give 2.5 + 2.5 = 5.
            Assert.Equal(24.0, project["Estimated_Hours"]);
            Assert.Equal(5.0, project["Estimated_To_Actual"]);
            Assert.Equal("Yes", project["Is_Released"]);
        }
    }
}
