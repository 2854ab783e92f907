using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Previews and prints a text or rich text document.
    /// </summary>
    internal class ctrlRTFUI : UserControl
    {
        internal string DocumentName = "";
        internal int OrientationSetting = 0;
        // Whether the text was rich text to begin with; plain text arrives as RTF as well.
        internal bool TextIsRTF = false;
        // The printer to print on; empty for the default printer.
        internal string PrintSettings = "";

        private string[] _lines = new string[0];
        private Font _textFont = null;
        private int _nextLine = 0;

        /// <summary>
        /// Shows the text in the print preview, from where the user prints it. The rich text box
        /// cannot print itself here, so its text is paginated line by line in its own font.
        /// </summary>
        internal void PrintRTFText(string rtfText)
        {
            try
            {
                using (var rtb = new RichTextBox())
                using (var doc = new PrintDocument())
                {
                    if (rtfText.StartsWith(@"{\rtf"))
                        rtb.Rtf = rtfText;
                    else
                        rtb.Text = rtfText;
                    rtb.Select(0, 0);
                    _textFont = rtb.SelectionFont ?? rtb.Font;
                    _lines = rtb.Text.TrimEnd('\n').Split('\n');

                    if (DocumentName.Length > 0) doc.DocumentName = DocumentName;
                    if (PrintSettings.Length > 0) doc.PrinterSettings.PrinterName = PrintSettings;
                    doc.DefaultPageSettings.Landscape = OrientationSetting == 1;
                    // Half-inch margins, the page width gText.ConvertDataToText fits its lines to.
                    doc.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
                    doc.BeginPrint += (s, e) => _nextLine = 0;
                    doc.PrintPage += PrintTextPage;

                    using (var dlg = new dlgPrintPreview())
                    {
                        dlg.Document = doc;
                        dlg.WindowState = FormWindowState.Maximized;
                        dlg.OpenPage();
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void PrintTextPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                RectangleF area = e.MarginBounds;
                float lineHeight = _textFont.GetHeight(e.Graphics);
                float top = area.Top;
                using (var noWrap = new StringFormat(StringFormatFlags.NoWrap))
                {
                    while (_nextLine < _lines.Length && (top + lineHeight <= area.Bottom || top == area.Top))
                    {
                        // A line wider than the page is cut at the right margin, as a fixed-width
                        // report is made to fit it; the box runs to the page bottom because a box
                        // of one line's height loses the line on the printer.
                        e.Graphics.DrawString(_lines[_nextLine].TrimEnd('\r'), _textFont, Brushes.Black,
                            new RectangleF(area.Left, top, area.Width, area.Bottom - top), noWrap);
                        top += lineHeight;
                        _nextLine++;
                    }
                }
                e.HasMorePages = _nextLine < _lines.Length;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
