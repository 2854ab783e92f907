/*
 * Builds record forms from two test table designs and checks that each kind of field gets the
 * control, buttons and behaviour its design asks for. Each table fills pipe-separated design
 * strings in InitializeDesign, one entry per field, in the same order as _fldNames. OnForm shows a
 * ctrlFlds in a new window, lets dlgRecord.BuildForm lay the design out and runs the test on it.
 * Field events passed back to the table land in FormKindsTable._calls, and events meant for the
 * host are heard through ctrlFlds events that the tests subscribe to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    /// <summary>
    /// A table whose design holds one field of each of the remaining kinds; it records the field
    /// events that reach it.
    /// </summary>
    internal class FormKindsTable : objTbl
    {
        /// <summary>
        /// Entries read field|button text|value|action in call order, so tests can compare them
        /// whole.
        /// </summary>
        internal readonly List<string> _calls = new List<string>();

        internal override void InitializeDesign()
        {
            _tableName = "Form_Kinds";
            // Every design string below holds 18 entries that match these names by position. For
            // example, Code is at index 12, which is why Look Up sits after twelve separators in
            // _fldButtons.
            _fldNames = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Colours|Sizes|Links|Secret|File_Path|Notes|Code|Files|Attach|Att_File|Att_Img|Form_Kinds_ID";
            _fldLabels = "System Key|Active|Deleted|Edited|Editor|Edited On|Colours|Sizes|Links|Secret|File|Notes|Code|Files|Attachment|Attached File|Image|Record ID";
            _fldTypes = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|TEXT|TEXT|TEXT|VARCHAR|VARCHAR|TEXT|VARCHAR|TEXT|VARCHAR|VARCHAR|VARCHAR|VARCHAR";
            _fldLengths = "100|4|4|4|50|0|0|0|0|100|255|0|50|0|100|255|255|255";
            // The pwd format on Secret gives the masked box. The attachimg format marks Att_Img,
            // the field whose picture the preview shows in the last test.
            _fldFormats = "sys|sys|sys|sys|sys|sys||||pwd|||||attach|attachfile|attachimg|";
            // Seventeen separators give 18 empty entries, one per field, and _fldGroups reuses the
            // same string.
            _fldRequired = new string('|', 17);
            _fldVisible = "||||||x|x|x|x|x|x|x|x|x|x|x|";
            _fldCalcs = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||||||||||||";
            // The tests check the widget each code builds: chklst a checked list, lst a list,
            // lst-link a link list, txt-hlp a box with a help button, txt-browse a browse button,
            // rtf-4-cmt a rich text box with a comment button, txt-btn a box with its own small
            // button, and att-4 an attachment list.
            _fldControls = "txt|txt|txt|txt|txt|txt|chklst|lst|lst-link|txt-hlp|txt-browse|rtf-4-cmt|txt-btn|att-4|txt|txt|txt|txt";
            _fldButtons = "||||||||||||Look Up|||||";
            _fldWidths = "1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1";
            _fldGroups = _fldRequired;
            // The Secret entry supplies the help text, and the help test checks that the '-@'
            // marker does not appear in the message.
            _fldSections = "|||||||||Kept hidden-@byg||||||||";
            _navigatorFld = "Form_Kinds_ID";
            _defaultColumnWidth = 320;
            // The empty table is built from the names and types set above, so those two strings
            // must be assigned first.
            _newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName);
        }

        internal override void FillLists(ref ctrlFlds cFlds)
        {
            // The base lists are filled first. The two list fields then get fixed items, which the
            // list test indexes by position: Red 0, Green 1, Blue 2, and S 0, M 1, L 2.
            base.FillLists(ref cFlds);
            cFlds.FillComboListBox(new ArrayList { "Red", "Green", "Blue" }, "Colours", true, false);
            cFlds.FillComboListBox(new ArrayList { "S", "M", "L" }, "Sizes", true, false);
        }

        internal override bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            // Recording instead of acting lets tests assert which field, button, value and action
            // reached the table.
            _calls.Add(fieldName + "|" + buttonText + "|" + fieldValue + "|" + ctrlAction);
            return true;
        }
    }

    /// <summary>
    /// A design that starts with a check box, holds a narrow tall list and ends with a narrow field
    /// under a heading.
    /// </summary>
    internal class FormEdgesTable : objTbl
    {
        internal override void InitializeDesign()
        {
            _tableName = "Form_Edges";
            // Done comes before the system fields, so the first field built is a check box. Guests
            // and Budget have width 0.5, and Budget carries the Money heading.
            _fldNames = "Done|KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Guests|Budget";
            _fldLabels = "Done|System Key|Active|Deleted|Edited|Editor|Edited On|Guests|Budget";
            _fldTypes = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|TEXT|NUMERIC";
            _fldLengths = "4|100|4|4|4|50|0|0|0";
            _fldFormats = "|sys|sys|sys|sys|sys|sys||n2";
            // Eight separators give nine empty entries, one per field, shared by the calcs,
            // buttons and groups strings.
            _fldRequired = new string('|', 8);
            _fldVisible = "x|||||||x|x";
            _fldCalcs = _fldRequired;
            _fldControls = "chktxt|txt|txt|txt|txt|txt|txt|lst-lg|txt";
            _fldButtons = _fldRequired;
            _fldWidths = "1|1|1|1|1|1|1|0.5|0.5";
            _fldGroups = _fldRequired;
            _fldSections = "||||||||Money";
            _navigatorFld = "KeyID";
            _defaultColumnWidth = 320;
            _newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName);
        }
    }

    public class FormBuilderTests
    {
        /// <summary>
        /// Builds the design's form, as the record form does, in a window of its own; runs the
        /// test on it and closes the window.
        /// </summary>
        private static void OnForm(Action<ctrlFlds, FormKindsTable> test)
        {
            OnForm(new FormKindsTable(), test);
        }

        /// <summary>
        /// Fresh.Database runs before any data is touched, and the host window is shown before
        /// BuildForm runs. The window is closed in finally so that a failed assertion does not
        /// leave it open.
        /// </summary>
        private static void OnForm<T>(T obj, Action<ctrlFlds, T> test) where T : objTbl
        {
            Fresh.Database();
            Assert.True(obj.IsInitialized());
            var cFlds = new ctrlFlds();
            var frm = new Form();
            frm.Controls.Add(cFlds);
            frm.Show();
            try
            {
                Assert.True(dlgRecord.BuildForm(cFlds, obj));
                test(cFlds, obj);
            }
            finally
            {
                frm.Close();
            }
        }

        /// <summary>
        /// Looks only at the direct children of Panel1 and returns the first control with that
        /// name, or null if there is none. Two buttons share the name btnCustomCode, so later tests
        /// also match on their text.
        /// </summary>
        private static T Find<T>(ctrlFlds cFlds, string name) where T : Control
        {
            return (T)cFlds.Panel1.Controls[name];
        }

        [Fact]
        public void EachFieldOfTheDesignIsShownWithItsControl()
        {
            OnForm((cFlds, obj) =>
            {
                Assert.IsType<CheckedListBox>(cFlds.FindMyControl("Colours"));
                Assert.IsType<ListBox>(cFlds.FindMyControl("Sizes"));
                Assert.IsType<ctrlLinks>(cFlds.FindMyControl("Links"));
                Assert.Equal('*', Find<TextBox>(cFlds, "Secret").PasswordChar);
                Assert.NotNull(Find<Button>(cFlds, "btnBrowseFile_Path"));
                Assert.IsType<RichTextBox>(cFlds.FindMyControl("Notes"));
                Assert.Contains(cFlds.Panel1.Controls.Cast<Control>(), c => c.Name == "btnCustomCode" && c.Text == "Look Up");
                Assert.IsType<ctrlAttach>(cFlds.FindMyControl("Files"));
                // Secret is the only field in this design whose control code asks for a help
                // button.
                Assert.Single(cFlds.Panel1.Controls.Find("btnHelpSecret", false));
            });
        }

        [Fact]
        public void ACheckBoxFirstANarrowTallListAndAHeadingLastAreBuiltAsDesigned()
        {
            OnForm(new FormEdgesTable(), (cFlds, obj) =>
            {
                Assert.IsType<CheckBox>(cFlds.FindMyControl("Done"));
                // Heading labels are named by field index, so Budget, the ninth field at index 8,
                // gets lblHelp_8.
                Assert.Equal("Money", Find<Label>(cFlds, "lblHelp_8").Text);
                var guests = Assert.IsType<ListBox>(cFlds.FindMyControl("Guests"));
                Assert.Equal(SelectionMode.MultiSimple, guests.SelectionMode);
                Assert.NotEqual(System.Drawing.Color.MediumBlue, guests.ForeColor);
                Assert.IsType<TextBox>(cFlds.FindMyControl("Budget"));
            });
        }

        [Fact]
        public void ListsKeepTheirTickedAndSelectedValuesWhenTheRowIsLoadedAgain()
        {
            OnForm((cFlds, obj) =>
            {
                var colours = Find<CheckedListBox>(cFlds, "Colours");
                colours.SetItemChecked(0, true);
                colours.SetItemChecked(2, true);
                var sizes = Find<ListBox>(cFlds, "Sizes");
                sizes.SetSelected(1, true);
                sizes.SetSelected(2, true);

                // ReadDataRow joins the ticked or selected items with '|' in list order. Ticks on
                // items 0 and 2 give 'Red|Blue', and selections 1 and 2 give 'M|L'.
                DataRow dRow = obj.NewDataRow("", "");
                Assert.True(cFlds.ReadDataRow(ref dRow, false));
                Assert.Equal("Red|Blue", dRow["Colours"]);
                Assert.Equal("M|L", dRow["Sizes"]);

                // Loading a fresh row clears the ticks and loading the saved row restores them.
                // The item count staying at 3 shows that loading does not add the stored values as
                // new items.
                cFlds.LoadDataRow(obj.NewDataRow("", ""));
                Assert.Empty(colours.CheckedItems);
                cFlds.LoadDataRow(dRow);
                Assert.Equal(new[] { "Red", "Blue" }, colours.CheckedItems.Cast<string>());
                Assert.Equal(new[] { "M", "L" }, sizes.SelectedItems.Cast<string>());
                Assert.Equal(3, colours.Items.Count);
            });
        }

        [Fact]
        public void TheLinkListButtonsAskTheHostWhichAddsEditsAndRemovesTheValue()
        {
            OnForm((cFlds, obj) =>
            {
                var asked = new List<string>();
                // Each button raises this event with the field, the button text and the selected
                // value, and the handler here makes the change through the LinkList methods.
                cFlds._RequestLinkListButtonClick += (field, buttonText, selected) =>
                {
                    asked.Add(field + "|" + buttonText + "|" + selected);
                    if (buttonText == "Add") cFlds.LinkListAddValue(field, "first");
                    if (buttonText == "Edit") cFlds.LinkListEditValue(field, selected + " edited");
                    if (buttonText == "Remove") cFlds.LinkListDeleteValue(field, selected);
                };
                var links = (ctrlLinks)cFlds.FindMyControl("Links");
                Button Btn(string text) => links.pnlButtons.Controls.Cast<Button>().First(b => b.Text == text);

                Ui.Click(Btn("Add"));
                cFlds.LinkListAddValue("Links", "second");
                Assert.Equal("first|second", cFlds.GetFieldValue("Links"));
                links.lstLinks.SelectedIndex = 0;
                Ui.Click(Btn("Edit"));
                Assert.Equal("first edited|second", cFlds.GetFieldValue("Links"));
                links.lstLinks.SelectedIndex = 1;
                Ui.Click(Btn("Remove"));
                Assert.Equal("first edited", cFlds.GetFieldValue("Links"));
                Assert.Equal(new[] { "Links|Add|", "Links|Edit|first", "Links|Remove|second" }, asked);
                // The Add click also reaches the table's RunToolsOption, with an empty value
                // because nothing was selected.
                Assert.Contains("Links|Add||600", obj._calls);
            });
        }

        [Fact]
        public void APasswordIsHiddenShownAndCopied()
        {
            OnForm((cFlds, obj) =>
            {
                var secret = Find<TextBox>(cFlds, "Secret");
                cFlds.SetFieldValue("s3cret", "Secret", "");
                // Only a single-line box shows its password character.
                Assert.False(secret.Multiline);
                Assert.Equal('*', secret.PasswordChar);
                // btnPwd toggles the mask between '*' and no character. btnPwdC copies the field
                // value, which is why the clipboard is first set to something else.
                Ui.Click(Find<Button>(cFlds, "btnPwdSecret"));
                Assert.Equal('\0', secret.PasswordChar);
                Ui.Click(Find<Button>(cFlds, "btnPwdSecret"));
                Assert.Equal('*', secret.PasswordChar);

                Clipboard.SetText("other");
                Ui.Click(Find<Button>(cFlds, "btnPwdCSecret"));
                Assert.Equal("s3cret", Clipboard.GetText());
            });
        }

        [Fact]
        public void TheBrowseButtonPutsTheChosenFileInTheBox()
        {
            OnForm((cFlds, obj) =>
            {
                // A unique name keeps runs apart, and the file is written so that the dialog is
                // given a real file to accept.
                string file = Path.Combine(Path.GetTempPath(), "planner-tests", Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(file, "x");
                // Mono's file dialog: the file name box is its one editable combo box.
                Ui.WhenOpen<Form>(dlg =>
                {
                    dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    ((Button)dlg.AcceptButton).PerformClick();
                }, f => f != cFlds.ParentForm);
                // The filter passed above leaves out the window that holds the form, so only the
                // dialog opened by this click is handled.
                Ui.Click(Find<Button>(cFlds, "btnBrowseFile_Path"));
                Assert.Equal(file, cFlds.GetFieldValue("File_Path"));
            });
        }

        [Fact]
        public void TheRichTextMenuPastesAndCopiesAndTheEditorWritesBack()
        {
            OnForm((cFlds, obj) =>
            {
                var notes = Find<RichTextBox>(cFlds, "Notes");
                MenuItem Item(string text) => notes.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);

                Clipboard.SetText("Bold words");
                Item("Paste").PerformClick();
                Assert.Equal("Bold words", notes.Text);
                // Only the first four characters, 'Bold', become bold. The RTF copy must therefore
                // carry a bold control word, while the plain copy drops the formatting.
                notes.Select(0, 4);
                notes.SelectionFont = new System.Drawing.Font(notes.Font, System.Drawing.FontStyle.Bold);

                Item("Copy Formatted Text").PerformClick();
                Assert.Contains(@"\b", (string)Clipboard.GetData(DataFormats.Rtf));
                Item("Copy Text Only").PerformClick();
                Assert.Equal("Bold words", Clipboard.GetText());

                // Double-clicking the box opens the field editor on its contents, and OK writes
                // the edited text back into the box.
                Ui.WhenOpen<dlgFieldEditor>(dlg =>
                {
                    ((RichTextBox)dlg.Controls["rtbEditor"]).AppendText(" and more");
                    dlg.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                Ui.Raise(notes, "OnDoubleClick");
                Assert.Equal("Bold words and more", notes.Text);

                // The row keeps the formatting, and the record form shows it again.
                DataRow dRow = obj.NewDataRow("", "");
                // ReadDataRow stores the box as RTF. After SaveDataRow, the record is opened by
                // its key through ViewRecord, whose dialog must show the same text with the first
                // character still bold.
                Assert.True(cFlds.ReadDataRow(ref dRow, false));
                Assert.StartsWith(@"{\rtf", dRow["Notes"].ToString());
                Assert.True(obj.SaveDataRow(ref dRow, true, false));
                string shown = "";
                bool bold = false;
                Ui.WhenOpen<dlgRecord>(dlg =>
                {
                    var rt = (RichTextBox)dlg.cFlds.FindMyControl("Notes");
                    shown = rt.Text;
                    rt.Select(0, 1);
                    bold = rt.SelectionFont.Bold;
                    dlg.btnCancel.PerformClick();
                });
                obj.ViewRecord(dRow[mData.FLD_KEYID].ToString());
                Assert.Equal("Bold words and more", shown);
                Assert.True(bold);
            });
        }

        [Fact]
        public void TheHelpAndCommentButtonsShowTheHelpAndAddADatedComment()
        {
            OnForm((cFlds, obj) =>
            {
                string help = "";
                Ui.WhenMessageBox(text => help = text);
                Ui.Click(Find<Button>(cFlds, "btnHelpSecret"));
                Assert.Contains("Kept hidden", help);
                Assert.DoesNotContain("-@", help);

                // The comment button adds a new line under the existing text holding today's short
                // date and the text typed in the editor. Carriage returns are stripped before the
                // comparison.
                cFlds.SetFieldValue("First line", "Notes", "");
                Ui.WhenOpen<dlgFieldEditor>(dlg =>
                {
                    dlg.Controls["txtEditor"].Text = "Called back";
                    dlg.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                Ui.Click(Find<Button>(cFlds, "btnCommentNotes"));
                Assert.Equal("First line\n" + DateTime.Today.ToString("d") + " Called back", Find<RichTextBox>(cFlds, "Notes").Text.Replace("\r", ""));
            });
        }

        [Fact]
        public void TheCustomButtonAndTheAttachmentListReachTheTableAndTheHost()
        {
            OnForm((cFlds, obj) =>
            {
                // The design's button stands right of the field's small button, and each is heard.
                cFlds.SetFieldValue("X12", "Code", "");
                // Both buttons are named btnCustomCode and differ only by text: the field's own
                // small button is blank and the design's button reads Look Up.
                Control small = cFlds.Panel1.Controls.Cast<Control>().First(c => c.Name == "btnCustomCode" && c.Text == "");
                Control lookUp = cFlds.Panel1.Controls.Cast<Control>().First(c => c.Name == "btnCustomCode" && c.Text == "Look Up");
                Assert.True(lookUp.Left > small.Right);
                Ui.Click(small);
                Ui.Click(lookUp);
                // Both clicks reach RunToolsOption with the field value and the same
                // ctrlXtraCommand001 action, and only the button text differs.
                Assert.Equal(new[] { "Code||X12|", "Code|Look Up|X12|" }.Select(c => c + (int)clsProgs.MyCtrlActions.ctrlXtraCommand001), obj._calls);

                string asked = "";
                cFlds.SetFieldValue("key-1", mData.FLD_KEYID, "");
                // The attachment Add button raises this event with the row's key, taken from the
                // KeyID field, and the table name. The handler fills the field and sets added.
                cFlds._RequestAddAttachments += (ref bool added, string parentKey, string parentTable) =>
                {
                    asked = parentKey + "|" + parentTable;
                    cFlds.SetFieldValue("/tmp/a.pdf|/tmp/b.png", "Files", "");
                    added = true;
                };
                Ui.Click(((ctrlAttach)cFlds.FindMyControl("Files")).btnAdd);
                Assert.Equal("key-1|Form_Kinds", asked);
                Assert.Equal("/tmp/a.pdf|/tmp/b.png", cFlds.GetFieldValue("Files"));

                // The preview shows the picture of the image field, and follows the attached file.
                string png = Path.Combine(Path.GetTempPath(), "planner-tests", Guid.NewGuid().ToString("N") + ".png");
                using (var bmp = new System.Drawing.Bitmap(20, 10)) bmp.Save(png);
                // The preview button stays off for a missing file and turns on for the saved 20 by
                // 10 bitmap.
                cFlds.SetFieldValue("/tmp/none.png", "Att_Img", "");
                Assert.False(cFlds._btnPreview.Enabled);
                cFlds.SetFieldValue(png, "Att_Img", "");
                Assert.True(cFlds._btnPreview.Enabled);
                Ui.Click(cFlds._btnPreview);
                // The preview opens as a form named dlgPreview holding picPreview. With the image
                // field cleared and a PDF as the attached file, it shows no picture.
                var picture = (PictureBox)Application.OpenForms["dlgPreview"].Controls["picPreview"];
                Assert.Equal(20, picture.Image.Width);
                cFlds.SetFieldValue("", "Att_Img", "");
                cFlds.SetFieldValue("/tmp/a.pdf", "Att_File", "");
                Assert.Null(picture.Image);
            });
        }
    }
}
