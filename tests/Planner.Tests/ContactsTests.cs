/*
 * UI tests that drive the contacts page, its notes sheet and the application's contact helpers
 * against a fresh database. Each fact resets the database with Fresh.Database. The first two open
 * the main window, reach the page through OpenPage, then set values with Fill and read the
 * navigator with Listed. They close both forms in finally, so a failed assert leaves no window
 * open. The third fact works without forms, through gApp and gBase.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class ContactsTests
    {
        /// <summary>
        /// People & Places, opened from the main window's button.
        /// </summary>
        internal static dlgTablePage OpenPage(fMain main, Label pageButton)
        {
            Ui.Click(pageButton);
            // The click must open a new page, since the last open dlgTablePage is taken as the one
            // it opened.
            return Application.OpenForms.OfType<dlgTablePage>().Last();
        }

        internal static void Fill(dlgTablePage page, params string[] fieldValues)
        {
            // The arguments come in name, value pairs, and SetFieldValue takes the value first. An
            // odd count throws at i + 1.
            for (int i = 0; i < fieldValues.Length; i += 2) page.cFlds.SetFieldValue(fieldValues[i + 1], fieldValues[i], "");
        }

        private static string[] Listed(dlgTablePage page)
        {
            return page.cNav.lstNav.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        [Fact]
        public void ContactsAreAddedEditedCopiedDeletedAndFiltered()
        {
            Fresh.Database();
            var main = new fMain();
            main.Show();
            dlgTablePage page = OpenPage(main, main.btnCRM);
            try
            {
                // The first contact goes into the page as it opened, with no New click; the second
                // one needs btnNew.
                Fill(page, "First_Name", "Ann", "Last_Name", "Lee", "City", "Oslo");
                page.btnSave.PerformClick();
                page.btnNew.PerformClick();
                Fill(page, "Company_Name", "Hall Co", "First_Name", "Bo", "Last_Name", "Ek", "City", "Bergen");
                page.btnSave.PerformClick();
                Assert.Equal(new[] { "Lee, Ann", "Hall Co - Ek, Bo" }, Listed(page));

                // Edit the one shown, then copy it: the copy is a new contact.
                Fill(page, "Last_Name", "Eklund");
                page.btnSave.PerformClick();
                // Copy builds the row through CopyDataRow, which clears the key and appends "
                // (Copy)" to the copy field. The expected list shows that suffix after the first
                // name.
                page.btnCopy.PerformClick();
                page.btnSave.PerformClick();
                Assert.Equal(new[] { "Lee, Ann", "Hall Co - Eklund, Bo", "Hall Co - Eklund, Bo (Copy)" }, Listed(page));

                // The answer is queued before the click, because the confirmation box opens during
                // it.
                Ui.AnswerMessageBox("Yes", text => { });
                page.btnDelete.PerformClick();
                Assert.Equal(new[] { "Lee, Ann", "Hall Co - Eklund, Bo" }, Listed(page));
                // The row is still in the table, with IsDeleted set to Yes, because DeleteRecord
                // marks a record instead of removing it.
                Assert.Equal("Yes", gData.ExecuteScalar(mData.CurrentConnectionString, "SELECT IsDeleted FROM Contacts WHERE First_Name = 'Bo (Copy)'"));

                // The filter field is chosen before the value, so that "Oslo" is one of the value
                // list's items.
                page.cNav.cboFilterField.SelectedItem = "City";
                page.cNav.cboFilterValue.SelectedItem = "Oslo";
                Assert.Equal(new[] { "Lee, Ann" }, Listed(page));
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void ANoteFromTheChildSheetIsSavedWithTheContactsKeyAndTheEmailGoesToTheOpener()
        {
            Fresh.Database();
            // The log is started before the page opens, so the mailto line sent on the
            // double-click is caught.
            string log = Opener.StartLog();
            var main = new fMain();
            main.Show();
            dlgTablePage page = OpenPage(main, main.btnCRM);
            try
            {
                Fill(page, "First_Name", "Ann", "Last_Name", "Lee", "Email_Address", "ann@example.org");
                page.btnSave.PerformClick();
                var notes = (ctrlSheet)page.tabChildren.TabPages[0].Controls[0];
                string contactInForm = "";
                // The handler is registered before btnNew, because the record dialog opens inside
                // that click.
                Ui.WhenOpen<dlgRecord>(dlg =>
                {
                    contactInForm = dlg.cFlds.GetFieldValue("Contacts_ID");
                    dlg.cFlds.SetFieldValue("2026-12-14", "Note_Date", "");
                    dlg.cFlds.SetFieldValue("Kickoff", "Note_Subject", "");
                    dlg.btnSave.PerformClick();
                });
                notes.btnNew.PerformClick();

                // The new note's dialog shows the parent's navigator value, as NewDataRow writes
                // parentName into the parent navigator field.
                Assert.Equal("Lee, Ann", contactInForm);
                Assert.Equal(1, notes.grdSheet.Rows.Count);
                DataRow note = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Contact_Notes").Rows[0];
                // The note is tied to its contact by the contact's KeyID, not by its name.
                Assert.Equal(page.cFlds.GetFieldValue("KeyID"), note["Contacts_KeyID"]);
                Assert.Equal("2026-12-14 - Kickoff", note["Contact_Notes_ID"]);

                Ui.Raise(page.cFlds.FindMyControl("Email_Address"), "OnDoubleClick");
                Assert.Equal("mailto:ann@example.org", Opener.WaitForLines(log, 1)[0]);
            }
            finally
            {
                page.Close();
                main.Close();
            }
        }

        [Fact]
        public void ContactsAreAddedLookedUpAndNotedThroughTheApplication()
        {
            Fresh.Database();
            Assert.True(gApp.AddContact("Hall Co", "Bo", "Ek", "", "1 Main St", "Bergen", "", "5003", "Norway", "555-0100", "bo@hall.example", "Venue"));
            Assert.True(gApp.AddContact("", "Ann", "Lee", "", "", "Oslo", "", "", "", "", "", "Customer"));
            // A contact with every value blank is refused.
            Assert.False(gApp.AddContact("", "", "", "", "", "", "", "", "", "", "", ""));

            string key = gBase.ReadKeyByNavigatorValue("Contacts", "Contacts_ID", "Hall Co - Ek, Bo", false);
            string name = "", address = "", phones = "", web = "", idNo = "", lookupKey = key;
            Assert.True(gApp.LookupContactInfo(ref lookupKey, ref name, ref address, ref phones, ref web, ref idNo));
            Assert.Equal("Hall Co", name);
            // Address lines are joined with CRLF, with the postal code after the city.
            Assert.Equal("1 Main St\r\nBergen 5003\r\nNorway", address);
            Assert.Equal("555-0100", phones);
            Assert.Equal("bo@hall.example", web);
            string unknown = "no such key";
            Assert.False(gApp.LookupContactInfo(ref unknown, ref name, ref address, ref phones, ref web, ref idNo));

            string[] keys = { key, gBase.ReadKeyByNavigatorValue("Contacts", "Contacts_ID", "Lee, Ann", false) };
            string[] codes = new string[0];
            bool wasInitialized = false;
            gApp.IsObjectInitialized(ref wasInitialized, "Contact_Notes");
            // With the notes object closed, UpdateEmailedCustomers writes no note at all, as the
            // zero count below shows.
            gApp.CloseAppObject("Contact_Notes");
            gApp.UpdateEmailedCustomers(ref keys, ref codes, "Spring Fair", "Projects");
            Assert.Equal(0L, gData.ExecuteScalar(mData.CurrentConnectionString, "SELECT COUNT(*) FROM Contact_Notes"));

            gApp.IsObjectInitialized(ref wasInitialized, "Contact_Notes");
            gApp.UpdateEmailedCustomers(ref keys, ref codes, "Spring Fair", "Projects");
            DataTable notes = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Contact_Notes ORDER BY Contacts_ID");
            Assert.Equal(2, notes.Rows.Count);
            // ORDER BY Contacts_ID puts "Hall Co - Ek, Bo" before "Lee, Ann", so the first
            // contact's key is expected first.
            Assert.Equal(new[] { key, keys[1] }.OrderBy(k => k == key ? 0 : 1), notes.Rows.Cast<DataRow>().Select(r => r["Contacts_KeyID"].ToString()));
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), notes.Rows[0]["Note_Date"]);
            Assert.Equal("Spring Fair", notes.Rows[1]["Note_Subject"]);
        }
    }
}
