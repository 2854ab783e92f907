/*
 * Checks printing of worksheet grids, labels and a text report by driving the setup and preview
 * dialogs through handlers, then reading back the PDFs that a PDF printer writes. PrintedPdf polls
 * the printer's output folders and runs pdftotext to find a new file holding the expected text.
 * DarkPixels runs pdftoppm and counts dark pixels, so a blank page can be told from a drawn one.
 * RatesWorksheet builds a fresh database with Sales Tax Rates rows and opens their worksheet;
 * PrintGridFromPreview registers the setup and preview handlers before clicking the Grid print
 * item. The last two tests check gText.ConvertDataToText's layout directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class PrintingTests
    {
        /// <summary>
        /// The text of the first PDF that the printer writes after the time given and that holds
        /// the text looked for; "" when none comes within thirty seconds.
        /// </summary>
        private static string PrintedPdf(DateTime after, string lookFor)
        {
            return PrintedPdf(after, lookFor, out string pdfFile);
        }

        /// <summary>
        /// Polls both folders every half second for up to thirty seconds and converts each recent
        /// PDF with pdftotext -layout, writing to standard output through the trailing "-". pdfFile
        /// is left at the last file read even when its text did not match, and stays "" if no file
        /// was read.
        /// </summary>
        private static string PrintedPdf(DateTime after, string lookFor, out string pdfFile)
        {
            pdfFile = "";
            // The folders searched are PDF in the user's home folder and an anonymous spool
            // folder; any folder that does not exist is skipped.
            string[] folders = { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), "/var/spool/cups-pdf/ANONYMOUS" };
            DateTime until = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < until)
            {
                foreach (string pdf in folders.Where(Directory.Exists).SelectMany(f => Directory.GetFiles(f, "*.pdf")))
                {
                    // Files written up to one second before after still count: with after at
                    // 10:00:05, a file stamped 10:00:04.5 is read, one stamped 10:00:03.9 is
                    // skipped.
                    if (File.GetLastWriteTime(pdf) < after.AddSeconds(-1)) continue;
                    var run = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                    string text = run.StandardOutput.ReadToEnd();
                    run.WaitForExit();
                    pdfFile = pdf;
                    if (text.Contains(lookFor)) return text;
                }
                Thread.Sleep(500);
            }
            return "";
        }

        /// <summary>
        /// The dark pixels of one page of the PDF, drawn at 20 dots an inch in grey.
        /// </summary>
        private static int DarkPixels(string pdf, int page)
        {
            // With -gray, pdftoppm writes a binary greyscale PGM to standard output at 20 dots an
            // inch, for only the page named by both -f and -l.
            var run = Process.Start(new ProcessStartInfo("pdftoppm", "-gray -r 20 -f " + page + " -l " + page + " \"" + pdf + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            var pgm = new MemoryStream();
            run.StandardOutput.BaseStream.CopyTo(pgm);
            run.WaitForExit();
            // The picture follows the header's four fields: P5, width, height and 255.
            byte[] bytes = pgm.ToArray();
            int at = 0;
            // A field ends at each whitespace byte that follows a non-whitespace byte, and at
            // stops one past the fourth such end. For "P5\n170 220\n255\n" the fourth ends at the
            // final newline, index 14, so at is 15, the first pixel.
            for (int fields = 0; fields < 4; at++) if (char.IsWhiteSpace((char)bytes[at]) && !char.IsWhiteSpace((char)bytes[at - 1])) fields++;
            // Pixels below 200 out of 255 count as dark.
            return bytes.Skip(at).Count(b => b < 200);
        }

        private static void NothingLogged()
        {
            // The log's text is the failure message, so a failed check shows what was logged.
            Assert.False(File.Exists(gLogs.LogFile), File.Exists(gLogs.LogFile) ? File.ReadAllText(gLogs.LogFile) : "");
        }

        /// <summary>
        /// The Sales Tax Rates worksheet, opened from Data Utilities, with three rates, or with the
        /// regions given.
        /// </summary>
        private static dlgWorksheet RatesWorksheet(params string[] regions)
        {
            Fresh.Database();
            // Every region given, or Alberta, Manitoba and Ontario when none are, gets one saved
            // rate row of 5.0.
            objTbl rates = gBase.OpenTableObject("Sales_Tax_Rates");
            foreach (string region in regions.Length > 0 ? regions : new[] { "Alberta", "Manitoba", "Ontario" })
            {
                DataRow rate = rates.NewDataRow("", "");
                rate["Region"] = region;
                rate["Tax_Rate"] = 5.0;
                Assert.True(rates.SaveDataRow(ref rate, true, false));
            }
            // The menu item is clicked on a new baseMain that is never shown; the worksheet it
            // opens is taken as the last open dlgWorksheet.
            new baseMain().mnuDBUtils.Items.Cast<ToolStripItem>().First(i => i.Text == "Sales Tax Rates").PerformClick();
            return Application.OpenForms.OfType<dlgWorksheet>().Last();
        }

        private static void PrintFromSheet(dlgWorksheet ws, string menuText)
        {
            ws.sheet.btnPrint.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == menuText).PerformClick();
        }

        /// <summary>
        /// Prints the worksheet's grid as the user does: sets up the print, then prints from the
        /// preview. Returns what pageCount reads while the preview shows.
        /// </summary>
        private static int PrintGridFromPreview(dlgWorksheet ws, Action<dlgPrintSched> setUp, Func<int> pageCount)
        {
            // The setup handler runs setUp and presses OK. The preview handler pumps messages for
            // 500 ms, reads pageCount into previewPages, then prints and closes.
            int previewPages = 0;
            Ui.WhenOpen<dlgPrintSched>(dlg =>
            {
                setUp(dlg);
                dlg.btnOK.PerformClick();
            });
            Ui.WhenOpen<dlgPrintPreview>(pv =>
            {
                Ui.Pump(500);
                previewPages = pageCount();
                pv.btnPrint.PerformClick();
                pv.btnClose.PerformClick();
            });
            PrintFromSheet(ws, "Grid");
            return previewPages;
        }

        /// <summary>
        /// Drags a scroll bar's box to the value given, as the user does.
        /// </summary>
        private static void DragScrollBox(ScrollBar bar, int value)
        {
            // Setting Value does not raise Scroll, so OnScroll is invoked by reflection with a
            // ThumbPosition event, as dragging the box would raise.
            bar.Value = value;
            typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, value) });
        }

        [Fact]
        public void GridIsSetUpPreviewedAndPrintedAndLandscapeIsKeptForNextTime()
        {
            dlgWorksheet ws = RatesWorksheet(Enumerable.Range(1, 60).Select(i => "Region " + i).ToArray());
            // A narrow window with a wide Comments column, scrolled to the bottom and to the right.
            DataGridView grid = ws.sheet.grdSheet;
            ws.Width = 200;
            grid.Columns["Comments"].Width = 700;
            Ui.Pump();
            // Maximum - LargeChange + 1 is the highest value a drag can reach, so each bar ends at
            // its bottom or right end.
            foreach (ScrollBar bar in grid.Controls.OfType<ScrollBar>()) DragScrollBox(bar, bar.Maximum - bar.LargeChange + 1);
            var drawn = new HashSet<Point>();
            // Records each data cell painted; shown redraws the grid and returns its size joined
            // with the painted cells, a fingerprint of what is visible.
            grid.CellPainting += (s, e) => { if (e.RowIndex >= 0) drawn.Add(new Point(e.ColumnIndex, e.RowIndex)); };
            Func<string> shown = () => { drawn.Clear(); grid.Refresh(); return grid.Size + string.Join(",", drawn); };
            string shownBefore = shown();
            // Scrolled this way, column 6 and row 0 are off screen, so neither may appear among
            // the painted cells.
            Assert.DoesNotContain("{X=6,", shownBefore);
            Assert.DoesNotContain(",Y=0}", shownBefore);
            // Cleared so that drawn holds only what is painted while printing.
            drawn.Clear();
            int pages = 0;
            DateTime started = DateTime.Now;

            int previewPages = PrintGridFromPreview(ws, dlg =>
            {
                // The counter is attached to the shared grid printer, so it counts preview pages
                // and printed pages alike.
                gPrintSched.dbViewGrid.PrintPage += (s, e) => pages++;
                dlg.rdoLandscape.Checked = true;
            }, () => pages);

            // Every row and column went into the picture, and the worksheet is as the user left it.
            Assert.Equal(60 * 3, drawn.Count);
            // The fingerprint after printing must match the one before, so size, scroll place and
            // visible cells are as before.
            Assert.Equal(shownBefore, shown());
            // The 60 rows take two pages; the title is on the first only.
            Assert.Equal(60, gPrintSched.dbViewGrid.DataGridView.Rows.Count);
            // Two preview pages plus two printed pages make the four PrintPage calls counted.
            Assert.Equal(2, previewPages);
            Assert.Equal(4, pages);
            string printed = PrintedPdf(started, "Sales Tax Rates", out string pdf);
            // The title must appear exactly once in the PDF text, and page 2 needs over 100 dark
            // pixels, so it is not blank.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "Sales Tax Rates"));
            Assert.True(DarkPixels(pdf, 2) > 100);
            NothingLogged();

            string orientation = "";
            // Opening the setup again and cancelling reads the stored orientation, expected as "1"
            // after landscape was chosen.
            Ui.WhenOpen<dlgPrintSched>(dlg => { orientation = dlg.Orientation; dlg.btnCancel.PerformClick(); });
            PrintFromSheet(ws, "Grid");
            ws.Close();
            Assert.Equal("1", orientation);
        }

        [Fact]
        public void GridPreviewCutShortLeavesTheNextPrintWholeWithItsTitle()
        {
            dlgWorksheet ws = RatesWorksheet(Enumerable.Range(1, 60).Select(i => "Region " + i).ToArray());
            int pages = 0;
            DateTime started = DateTime.Now;

            // The preview stops after its first page, as when the user cancels it.
            int previewPages = PrintGridFromPreview(ws, dlg => gPrintSched.dbViewGrid.PrintPage += (s, e) => e.Cancel = ++pages == 1, () => pages);
            ws.Close();

            Assert.Equal(1, previewPages);
            Assert.Equal(1 + 2, pages);
            Assert.NotEqual("", PrintedPdf(started, "Sales Tax Rates", out string pdf));
            Assert.True(DarkPixels(pdf, 2) > 100);
            NothingLogged();
        }

        [Fact]
        public void LabelsArePreviewedOneARowThreeAcross()
        {
            dlgWorksheet ws = RatesWorksheet();
            string[] firstLine = null;
            Ui.WhenOpen<dlgPrintPreview>(pv =>
            {
                // The preview's document is the labels printer; the first row of its grid holds
                // the three regions side by side.
                var labels = (cPrintLabels)pv.Document;
                pv.btnClose.PerformClick();
                firstLine = labels.DataGridView.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray();
            });

            PrintFromSheet(ws, "Labels");
            ws.Close();

            Assert.Equal(new[] { "Alberta", "Manitoba", "Ontario" }, firstLine);
            NothingLogged();
        }

        /// <summary>
        /// Two task rows with hours as double and dates as text.
        /// </summary>
        private static DataTable Tasks()
        {
            var tbl = new DataTable();
            foreach (string col in new[] { "KeyID", "Task_Subject", "Task_Estimated_Hours", "Task_Start_Date", "Projects_ID" })
                tbl.Columns.Add(col, col == "Task_Estimated_Hours" ? typeof(double) : typeof(string));
            tbl.Rows.Add("k1", "Book the hall", 1234.5, "2024-03-05", "Spring Fair");
            tbl.Rows.Add("k2", "Print the tickets", 2, "2024-03-07", "Spring Fair");
            return tbl;
        }

        /// <summary>
        /// One pipe field per column in each list; Not_In_Table has no column in the table, and
        /// only the three columns without sys or nogrid formats are expected as headings.
        /// </summary>
        private const string NAMES = "KeyID|Task_Subject|Task_Estimated_Hours|Task_Start_Date|Projects_ID|Not_In_Table";
        private const string TYPES = "VARCHAR|VARCHAR|NUMERIC|DATETIME|VARCHAR|VARCHAR";
        private const string FORMATS = "sys||n2|d|nogrid|";

        [Fact]
        public void TextReportHoldsTitleHeadingAndFormattedRowsAndIsPrinted()
        {
            Fresh.Settings();
            DataTable tbl = Tasks();
            // At 9 pt and orientation 0, the expected lines are the title first, the headings
            // third, the rows fifth and sixth, and an empty seventh line.
            string[] lines = gText.ConvertDataToText(ref tbl, NAMES, TYPES, FORMATS, 9f, 0, "Task Report").Split(new[] { "\r\n" }, StringSplitOptions.None);

            Assert.Equal("Task Report", lines[0]);
            // Columns are split on runs of two spaces so single spaces stay inside values;
            // headings show underscores as spaces.
            Assert.Equal(new[] { "Task Subject", "Task Estimated Hours", "Task Start Date" }, lines[2].Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim()));
            // Hours use n2 and dates d in the current culture, so the expected text uses the same
            // format strings.
            Assert.Equal(new[] { "Book the hall", 1234.5.ToString("n2"), new DateTime(2024, 3, 5).ToString("d") }, lines[4].Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim()));
            Assert.Equal(new[] { "Print the tickets", 2.0.ToString("n2"), new DateTime(2024, 3, 7).ToString("d") }, lines[5].Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim()));
            Assert.Equal("", lines[6]);

            Ui.WhenOpen<dlgPrintPreview>(pv => { Ui.Pump(500); pv.btnPrint.PerformClick(); pv.btnClose.PerformClick(); });
            DateTime started = DateTime.Now;
            gPrintText.PrintSimpleTextReport(ref tbl, "Project_Items", "", NAMES, TYPES, FORMATS, "Task Report");

            string printed = PrintedPdf(started, "Task Report");
            Assert.Contains("Book the hall", printed);
            Assert.Contains(1234.5.ToString("n2"), printed);
            NothingLogged();
        }

        [Fact]
        public void LongColumnsAreCutToThePageWidthWhichIsWiderInLandscape()
        {
            DataTable tbl = Tasks();
            tbl.Rows[0]["Task_Subject"] = new string('x', 300);
            // Widest returns the longest report line with a 300-character subject, which must be
            // cut to the page width.
            int Widest(int orientation) => gText.ConvertDataToText(ref tbl, NAMES, TYPES, FORMATS, 9f, orientation, "T")
                .Split(new[] { "\r\n" }, StringSplitOptions.None).Max(l => l.Length);

            // 7.25 and 10 inches of 9 pt characters 5.4 pt wide.
            Assert.Equal(96, Widest(0));
            // 10 × 72 / 5.4 gives 133.3 characters, so 133; portrait's 7.25 × 72 / 5.4 gives 96.7,
            // so 96.
            Assert.Equal(133, Widest(1));
        }
    }
}
