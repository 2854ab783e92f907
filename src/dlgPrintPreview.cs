using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Shows a document's pages on the screen, from where the user prints them.
    /// </summary>
    internal class dlgPrintPreview : baseDlg
    {
        internal PrintDocument Document = null;

        internal PrintPreviewControl ppvPreview = new PrintPreviewControl();
        internal ToolStrip tlsPreview = new ToolStrip();
        internal ToolStripButton btnPrint = new ToolStripButton("Print");
        internal ToolStripButton btnClose = new ToolStripButton("Close");
        private ToolStripLabel _lblPage = new ToolStripLabel();

        public dlgPrintPreview()
        {
            _myName = "dlgPrintPreview.";
            Name = "dlgPrintPreview";
            Text = "Print Preview";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(800, 600);
            // Enter would otherwise close the preview before anything is printed.
            _allowEnterToCloseForm = false;

            ppvPreview.Dock = DockStyle.Fill;
            tlsPreview.Dock = DockStyle.Top;
            tlsPreview.Items.Add(btnPrint);
            tlsPreview.Items.Add(new ToolStripSeparator());
            AddTool("Whole Page", (s, e) => ppvPreview.AutoZoom = true);
            AddTool("50%", (s, e) => ppvPreview.Zoom = 0.5);
            AddTool("100%", (s, e) => ppvPreview.Zoom = 1.0);
            AddTool("150%", (s, e) => ppvPreview.Zoom = 1.5);
            tlsPreview.Items.Add(new ToolStripSeparator());
            AddTool("< Previous", (s, e) => ShowPage(ppvPreview.StartPage - 1));
            tlsPreview.Items.Add(_lblPage);
            AddTool("Next >", (s, e) => ShowPage(ppvPreview.StartPage + 1));
            tlsPreview.Items.Add(new ToolStripSeparator());
            tlsPreview.Items.Add(btnClose);
            btnPrint.Click += (s, e) => PrintDocument();
            btnClose.Click += (s, e) => { _isClosing = true; Close(); };

            // The preview fills what the tool strip leaves, so it is added first.
            Controls.Add(ppvPreview);
            Controls.Add(tlsPreview);
        }

        private void AddTool(string caption, EventHandler onClick)
        {
            var btn = new ToolStripButton(caption);
            btn.Click += onClick;
            tlsPreview.Items.Add(btn);
        }

        internal void OpenPage()
        {
            try
            {
                ppvPreview.Document = Document;
                _lblPage.Text = "Page 1";
                ShowDialog();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void ShowPage(int page)
        {
            try
            {
                // StartPage counts from 0; the control keeps it within the pages it has rendered.
                ppvPreview.StartPage = Math.Max(0, page);
                _lblPage.Text = "Page " + (ppvPreview.StartPage + 1);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// Sends the document to its printer, the one chosen in the print setup or the default one.
        /// </summary>
        private void PrintDocument()
        {
            try
            {
                // The preview leaves its own controller on the document, which would draw the pages
                // to the screen again instead of to the printer.
                Document.PrintController = new StandardPrintController();
                Document.Print();
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog(_myName + "PrintDocument: " + ex.Message, ex.ToString(), true);
            }
        }
    }
}
