/*
 * Exercises the mailbox window that collects files, the subject prompt used with it, and the
 * replication settings dialog opened from the System menu. gMailbox keeps its window across calls,
 * so each mailbox test closes any window left over before it starts and again when it ends.
 * OpenMailboxes pumps pending messages and then counts the visible windows. The replication tests
 * drive dlgReplication through the main window's menu or through gReplication, and read the stored
 * values back through gPrefs.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class MailboxTests
    {
        private static dlgMailbox[] OpenMailboxes()
        {
            // Pumping first lets shows and closes queued by earlier calls take effect, so the
            // count reflects them.
            Ui.Pump();
            return Application.OpenForms.OfType<dlgMailbox>().Where(f => f.Visible).ToArray();
        }

        private static string[] Rows(dlgMailbox dlg)
        {
            // Each row becomes its columns joined with '|': path, key and table, in the order the
            // file was added.
            return dlg.lvwFiles.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).ToArray();
        }

        [Fact]
        public void TwoFilesAreListedInOneWindow()
        {
            Fresh.Settings();
            gMailbox.CloseMailbox();
            try
            {
                gMailbox.AddFileToMailbox("/tmp/plan.pdf", "K1", "Projects");
                gMailbox.AddFileToMailbox("/tmp/map.png", "K2", "Contacts");

                // The second file joins the window the first one opened instead of opening
                // another.
                dlgMailbox dlg = Assert.Single(OpenMailboxes());
                Assert.Equal(new[] { "/tmp/plan.pdf|K1|Projects", "/tmp/map.png|K2|Contacts" }, Rows(dlg));
            }
            finally
            {
                gMailbox.CloseMailbox();
            }
        }

        [Fact]
        public void HideAndShowNeedAWindow()
        {
            Fresh.Settings();
            gMailbox.CloseMailbox();
            try
            {
                // HideMailbox returns false while no window is open and true once one is.
                Assert.False(gMailbox.HideMailbox());

                gMailbox.AddFileToMailbox("/tmp/plan.pdf", "K1", "Projects");
                dlgMailbox dlg = Assert.Single(OpenMailboxes());
                Assert.True(gMailbox.HideMailbox());
                Ui.Pump();
                gMailbox.ShowMailbox();
                Ui.Pump();

                // Without a window manager WindowState reads back Normal even when minimised, so
                // what is checked is that the same window and its list are still there.
                Assert.Same(dlg, Assert.Single(OpenMailboxes()));
                Assert.Single(Rows(dlg));
            }
            finally
            {
                gMailbox.CloseMailbox();
            }
        }

        [Fact]
        public void AfterTheUserClosesItTheNextFileOpensANewWindow()
        {
            Fresh.Settings();
            gMailbox.CloseMailbox();
            try
            {
                gMailbox.AddFileToMailbox("/tmp/plan.pdf", "K1", "Projects");
                dlgMailbox first = Assert.Single(OpenMailboxes());
                first.Close();

                gMailbox.AddFileToMailbox("/tmp/map.png", "K2", "Contacts");
                dlgMailbox second = Assert.Single(OpenMailboxes());
                Assert.NotSame(first, second);
                // The closed window's list is not carried over, so the second window lists only
                // the new file.
                Assert.Equal(new[] { "/tmp/map.png|K2|Contacts" }, Rows(second));

                gMailbox.CloseMailbox();
                Assert.Empty(OpenMailboxes());
                // Once CloseMailbox has run, there is again no window to hide.
                Assert.False(gMailbox.HideMailbox());
            }
            finally
            {
                gMailbox.CloseMailbox();
            }
        }

        /// <summary>
        /// A '[Subject]' placeholder is replaced by a default based on the file count, with plural,
        /// singular and zero-file wording. Any other subject is offered unchanged, and the typed
        /// text is returned whatever was offered.
        /// </summary>
        [Theory]
        [InlineData("[Subject]", 3, "See Attached Files (3)")]
        [InlineData("[Subject]", 1, "See Attached File")]
        [InlineData("[Subject]", 0, "Attention: ")]
        [InlineData("Menu tasting", 3, "Menu tasting")]
        public void TheSubjectPromptOffersACountBasedDefaultAndReturnsWhatIsTyped(string subject, int files, string offered)
        {
            Fresh.Settings();
            string shown = null;
            Ui.WhenOpen<Form>(box =>
            {
                // The prompt's first text box holds the offered subject.
                TextBox txt = box.Controls.OfType<TextBox>().First();
                shown = txt.Text;
                txt.Text = "Venue photos";
                Ui.Click(box.Controls.OfType<Button>().First(b => b.Text == "OK"));
            });

            string returned = gMailbox.PromptUserForSubjectChange(subject, "Projects", files);

            Assert.Equal(offered, shown);
            Assert.Equal("Venue photos", returned);
        }

        /// <summary>
        /// Runs System > Replication Settings, sets the two values and presses OK or Cancel.
        /// </summary>
        private static void EditReplicationSettings(baseMain main, bool enable, string password, bool ok)
        {
            // The handler is registered before the menu click because the click opens the dialog,
            // and the values are set while it is open.
            Ui.WhenOpen<dlgReplication>(dlg =>
            {
                dlg.chkEnable.Checked = enable;
                dlg.txtPassword.Text = password;
                Ui.Click(ok ? dlg.btnOK : dlg.btnCancel);
            });
            main.mnuSystem.Items.Cast<ToolStripItem>().First(i => i.Text == "Replication Settings...").PerformClick();
        }

        private static string SavedPassword()
        {
            // Reads the password from the user preferences under the dialog's section, using
            // gReplication._RepPkgPassword as the key name.
            return gPrefs.UserPrefRead(dlgReplication.SECTION_KEY, gReplication._RepPkgPassword);
        }

        [Fact]
        public void ReplicationOnWithAPasswordIsKeptAfterARestart()
        {
            Fresh.Settings();
            gReplication.EnableRemoteReplication = false;
            using (var main = new baseMain())
            {
                EditReplicationSettings(main, true, "s3cret", true);
            }
            Assert.True(gReplication.EnableRemoteReplication);

            // A restart: the static starts false and the settings are read again from their file.
            gReplication.EnableRemoteReplication = false;
            // Clearing the cached private field makes gPrefs load again on the next read, so the
            // password must come from what was written out.
            typeof(gPrefs).GetField("_prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.Equal("s3cret", SavedPassword());
            using (var main = new baseMain())
            {
                main.Show();
                Ui.Pump();
                // The flag was set false above and is on again once the new main window has been
                // shown and its messages pumped, so starting up restores it from the settings.
                Assert.True(gReplication.EnableRemoteReplication);

                bool shownOn = false;
                string shownPassword = "";
                char passwordChar = ' ';
                Ui.WhenOpen<dlgReplication>(dlg =>
                {
                    shownOn = dlg.chkEnable.Checked;
                    shownPassword = dlg.txtPassword.Text;
                    passwordChar = dlg.txtPassword.PasswordChar;
                    Ui.Click(dlg.btnCancel);
                });
                gReplication.OpenReplicationDialog();
                main.Close();

                Assert.True(shownOn);
                Assert.Equal("s3cret", shownPassword);
                Assert.Equal('*', passwordChar);
            }
        }

        [Fact]
        public void CancelLeavesTheReplicationSettingsAsTheyWere()
        {
            Fresh.Settings();
            using (var main = new baseMain())
            {
                EditReplicationSettings(main, true, "old", true);
                // The second edit is cancelled, so the enable flag, its stored value "1" and the
                // password "old" must all stay as the first edit left them.
                EditReplicationSettings(main, false, "new", false);
            }

            Assert.True(gReplication.EnableRemoteReplication);
            Assert.Equal("1", gPrefs.UserPrefRead(dlgReplication.SECTION_KEY, dlgReplication.ENABLE_KEY));
            Assert.Equal("old", SavedPassword());
        }
    }
}
