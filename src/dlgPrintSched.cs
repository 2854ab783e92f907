/*
 * Holds the print options of a grid in the internal fields and edits them in a modal setup window.
 * ShowDatagridSetup copies the fields into the controls, shows the window, and copies the controls
 * back only on OK, so Cancel leaves every field as it was. Fonts picked here wait in private
 * fields until OK. The Page Setup and Printer buttons open the standard dialogs on the shared
 * CurrentPageSettings and CurrentPrinterSettings objects. ShowDatagridSetup creates those objects
 * when they are null, so it must run before those buttons can be used.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The print setup of a grid: orientation, titles, fonts, footer, headings and gridlines.
    /// </summary>
    internal class dlgPrintSched : baseDlg
    {
        /// <summary>
        /// "1" means landscape and any other value means portrait. OK writes back only "0" or "1".
        /// </summary>
        internal string Orientation = "0";
        internal string ReportTitle = "";
        internal bool RepeatTitle = false;
        /// <summary>
        /// A null font leaves the label beside the font button blank and opens the font dialog at
        /// its own default.
        /// </summary>
        internal Font TitleFont = null;
        internal string FooterText = "";
        internal bool CompressToPage = false;
        internal Font GridFont = null;
        internal bool RepeatColumnHeadings = true;
        internal bool RepeatRowHeadings = true;
        internal bool PrintGridLines = true;
        internal CheckBox chkGridlines = new CheckBox();
        internal TableLayoutPanel tblPnlFull = new TableLayoutPanel();
        /// <summary>
        /// This object and CurrentPrinterSettings are shared with the page setup and printer
        /// dialogs, which change them in place.
        /// </summary>
        internal PageSettings CurrentPageSettings = null;
        internal PrinterSettings CurrentPrinterSettings = null;

        internal RadioButton rdoPortrait = new RadioButton();
        internal RadioButton rdoLandscape = new RadioButton();
        internal TextBox txtTitle = new TextBox();
        internal Button btnOK = new Button();
        internal Button btnCancel = new Button();
        private CheckBox _chkRepeatTitle = new CheckBox();
        private CheckBox _chkCompress = new CheckBox();
        private CheckBox _chkRepeatColHdrs = new CheckBox();
        private CheckBox _chkRepeatRowHdrs = new CheckBox();
        private TextBox _txtFooter = new TextBox();
        private Label _lblTitleFont = new Label { TextAlign = ContentAlignment.MiddleLeft };
        private Label _lblGridFont = new Label { TextAlign = ContentAlignment.MiddleLeft };
        // The fonts chosen in this window; the members keep theirs until OK.
        private Font _titleFont = null;
        private Font _gridFont = null;

        public dlgPrintSched()
        {
            _myName = "dlgPrintSched.";
            Name = "dlgPrintSched";
            Text = "Print Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 440);

            // The basic options sit at the top left. The buttons stand in their own column to the
            // right.
            AddLabel(this, "Orientation:", 12, 16);
            rdoPortrait.Text = "Portrait";
            rdoPortrait.SetBounds(100, 12, 90, 24);
            rdoLandscape.Text = "Landscape";
            rdoLandscape.SetBounds(200, 12, 110, 24);
            AddLabel(this, "Title:", 12, 50);
            txtTitle.SetBounds(100, 46, 290, 24);
            Controls.AddRange(new Control[] { rdoPortrait, rdoLandscape, txtTitle });

            // The OK and Cancel clicks only set DialogResult, which ends ShowDialog in
            // ShowDatagridSetup and decides whether the choices are copied back.
            AddButton(btnOK, "OK", 12, (s, e) => { _isClosing = true; DialogResult = DialogResult.OK; });
            AddButton(btnCancel, "Cancel", 44, (s, e) => { _isClosing = true; DialogResult = DialogResult.Cancel; });
            AddButton(new Button(), "Page Setup...", 76, (s, e) => ShowPageSetup());
            AddButton(new Button(), "Printer...", 108, (s, e) => ShowPrinters());
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // The full options sit below the basic ones; the caller hides them and sets the height.
            tblPnlFull.SetBounds(12, 84, 390, 260);
            // The first column is 110 px wide and holds the check boxes, font buttons and footer
            // label. The second column takes the rest and holds the value beside them.
            tblPnlFull.ColumnCount = 2;
            tblPnlFull.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            tblPnlFull.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddOption(_chkRepeatTitle, "Repeat the title on each page", null);
            // AddOption returns the control it placed, which lets the Click handler be attached
            // here. The empty caption keeps the button's own text.
            AddOption(new Button { Text = "Title Font..." }, "", _lblTitleFont).Click += (s, e) => ChooseFont(ref _titleFont, _lblTitleFont);
            AddOption(new Button { Text = "Grid Font..." }, "", _lblGridFont).Click += (s, e) => ChooseFont(ref _gridFont, _lblGridFont);
            AddOption(new Label { Text = "Footer:", TextAlign = ContentAlignment.MiddleLeft }, "", _txtFooter);
            AddOption(_chkCompress, "Compress to the page width", null);
            AddOption(_chkRepeatColHdrs, "Repeat column headings", null);
            AddOption(_chkRepeatRowHdrs, "Repeat row headings", null);
            AddOption(chkGridlines, "Print gridlines", null);
            Controls.Add(tblPnlFull);
        }

        private static void AddLabel(Control parent, string caption, int left, int top)
        {
            // AutoSize lets each caption take its own width, so only its left and top are set.
            parent.Controls.Add(new Label { Text = caption, Left = left, Top = top, AutoSize = true });
        }

        private void AddButton(Button btn, string caption, int top, EventHandler onClick)
        {
            btn.Text = caption;
            // All buttons share the column at x 408 and are 100 by 28 px. They are spaced 32 px
            // apart, at tops 12, 44, 76 and 108.
            btn.SetBounds(408, top, 100, 28);
            btn.Click += onClick;
            Controls.Add(btn);
        }

        /// <summary>
        /// Adds a row to the full options: the control alone across both columns, or beside the
        /// control that shows its value.
        /// </summary>
        private Control AddOption(Control ctrl, string caption, Control valueCtrl)
        {
            // An empty caption leaves the control's text alone, as for a button that already has
            // its text or a label.
            if (caption.Length > 0) ctrl.Text = caption;
            ctrl.Dock = DockStyle.Fill;
            // RowCount++ yields the count before the increment, so the rows are numbered 0, 1, 2
            // and so on. The eight rows at 32 px each take 256 px of the panel's 260.
            int row = tblPnlFull.RowCount++;
            tblPnlFull.RowStyles.Add(new RowStyle(SizeType.Absolute, 32));
            tblPnlFull.Controls.Add(ctrl, 0, row);
            if (valueCtrl == null)
            {
                tblPnlFull.SetColumnSpan(ctrl, 2);
            }
            else
            {
                valueCtrl.Dock = DockStyle.Fill;
                tblPnlFull.Controls.Add(valueCtrl, 1, row);
            }
            return ctrl;
        }

        /// <summary>
        /// Shows the setup with the members' values; on OK the choices go back into the members.
        /// </summary>
        internal bool ShowDatagridSetup()
        {
            bool isOK = false;
            try
            {
                // The caller hands on both settings after OK, so they exist even the first time.
                if (CurrentPrinterSettings == null) CurrentPrinterSettings = new PrinterSettings();
                // The page settings are made for that printer, so both describe the same device.
                if (CurrentPageSettings == null) CurrentPageSettings = new PageSettings(CurrentPrinterSettings);

                // For example, Orientation "1" checks Landscape. "0", "" or any other value checks
                // Portrait.
                rdoLandscape.Checked = Orientation == "1";
                rdoPortrait.Checked = !rdoLandscape.Checked;
                txtTitle.Text = ReportTitle;
                _chkRepeatTitle.Checked = RepeatTitle;
                // The working fonts start from the saved ones, so a choice made in an earlier,
                // cancelled showing is dropped.
                _titleFont = TitleFont;
                _gridFont = GridFont;
                _lblTitleFont.Text = FontText(_titleFont);
                _lblGridFont.Text = FontText(_gridFont);
                _txtFooter.Text = FooterText;
                _chkCompress.Checked = CompressToPage;
                _chkRepeatColHdrs.Checked = RepeatColumnHeadings;
                _chkRepeatRowHdrs.Checked = RepeatRowHeadings;
                chkGridlines.Checked = PrintGridLines;

                if (ShowDialog() == DialogResult.OK)
                {
                    // The landscape radio button alone decides the orientation. Portrait is always
                    // its opposite.
                    Orientation = rdoLandscape.Checked ? "1" : "0";
                    ReportTitle = txtTitle.Text;
                    RepeatTitle = _chkRepeatTitle.Checked;
                    TitleFont = _titleFont;
                    GridFont = _gridFont;
                    FooterText = _txtFooter.Text;
                    CompressToPage = _chkCompress.Checked;
                    RepeatColumnHeadings = _chkRepeatColHdrs.Checked;
                    RepeatRowHeadings = _chkRepeatRowHdrs.Checked;
                    PrintGridLines = chkGridlines.Checked;
                    // The page settings follow the orientation chosen, so the caller receives them
                    // already in step with Orientation.
                    CurrentPageSettings.Landscape = rdoLandscape.Checked;
                    isOK = true;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            return isOK;
        }

        private static string FontText(Font fnt)
        {
            // The label shows the family name and point size. For example, a 10.5-point font shows
            // as "<name>, 10.5 pt".
            return fnt == null ? "" : fnt.Name + ", " + fnt.SizeInPoints + " pt";
        }

        private void ChooseFont(ref Font fnt, Label showFont)
        {
            using (var dlg = new FontDialog())
            {
                // With no font chosen yet, the dialog opens at its own default.
                if (fnt != null) dlg.Font = fnt;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancel leaves both the font and its label unchanged. The ref writes straight
                    // into _titleFont or _gridFont.
                    fnt = dlg.Font;
                    showFont.Text = FontText(fnt);
                }
            }
        }

        private void ShowPageSetup()
        {
            try
            {
                // The page setup shows the orientation chosen here and hands its own choice back.
                CurrentPageSettings.Landscape = rdoLandscape.Checked;
                // The dialog edits these same objects in place rather than copies of them.
                using (var dlg = new PageSetupDialog { PageSettings = CurrentPageSettings, PrinterSettings = CurrentPrinterSettings })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The radio buttons take the orientation back from the page settings, so
                        // this window and the page setup agree.
                        rdoLandscape.Checked = CurrentPageSettings.Landscape;
                        rdoPortrait.Checked = !rdoLandscape.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void ShowPrinters()
        {
            try
            {
                // The dialog edits CurrentPrinterSettings in place.
                using (var dlg = new PrintDialog { PrinterSettings = CurrentPrinterSettings })
                {
                    // The pages print on the printer chosen here.
                    if (dlg.ShowDialog(this) == DialogResult.OK) CurrentPageSettings.PrinterSettings = CurrentPrinterSettings;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
