using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Microsoft.VisualBasic;
using System.Drawing.Imaging;

namespace BaseCode6
{
    /// <summary>
    /// Prints grid cells as labels: one grid row per label row, and one cell per label column.
    /// </summary>
    class cPrintLabels : PrintDocument
    {
        private DataGridView _dataGridView;
        internal DataGridView DataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView= value; }
        }

        private Font _gridFont;
        internal Font GridFont
        {
            get { return _gridFont;}
            set { _gridFont= value;}
        }

        private Color _fontColor;
        internal Color FontColor
        {
            get { return _fontColor;}
            set { _fontColor= value;}
        }

        private double _labelWidth;
        internal double LabelWidth
        {
            get { return _labelWidth;}
            set { _labelWidth= value;}
        }

        private double _labelHeight;
        internal double LabelHeight
        {
            get { return _labelHeight;}
            set { _labelHeight= value;}
        }

        private int _labelColumns;
        internal int LabelColumns
        {
            get { return _labelColumns;}
            set { _labelColumns= value;}
        }

        private int _labelRows;
        internal int LabelRows
        {
            get { return _labelRows;}
            set { _labelRows= value;}
        }

        private double _marginTop;
        internal double MarginTopInches
        {
            get { return _marginTop;}
            set { _marginTop= value;}
        }

        private double _marginBtm;
        internal double MarginBtmInches
        {
            get { return _marginBtm;}
            set { _marginBtm= value;}
        }

        private double _marginLeft;
        internal double MarginLeftInches
        {
            get { return _marginLeft;}
            set { _marginLeft= value;}
        }

        private double _marginRight;
        internal double MarginRightInches
        {
            get { return _marginRight;}
            set { _marginRight= value;}
        }

        int _pageCount= 0; // Count of pages in print
        short _pagesHigh= 1;
        short _pagesWide= 1;
        double _rowHeight= 0;
        double _colWidth= 0;
        short _rowFrom= 0;
        short _rowTo= 0;
        double _xScale= 0;
        double _yScale= 0;
        double _pageWidth= 0;
        double _pageHeight= 0;
        string _myName= "cPrintLabels.";

        internal cPrintLabels(DataGridView DataGridViewToPrint)
        {
            PrintPage += PrintDocPage;
            BeginPrint += BeginDocPrint;

            this._dataGridView= DataGridViewToPrint; // Data grid that will be printed
            this._gridFont= new Font("Arial",10, FontStyle.Regular); // Default print font
            this._labelWidth= 2.5; // Label width
            this._labelHeight= 1; // Label height
            this._labelColumns= 3; // Label columns
            this._labelRows= 10; // Label rows
            this._marginTop= .5; // 1/2" top margin
            this._marginBtm= .5; // 1/2" bottom margin
            this._marginLeft= .5; // 1/2" left margin
            this._marginRight= .5; // 1/2" right margin
            this._fontColor= Color.Black; // Black is default
            this._pageCount= 0; // Count of pages in print
            this._pagesHigh= 1;
            this._pagesWide= 1;
            this._rowHeight= 0;
            this._colWidth= 0;
            this._rowFrom= 0;
            this._rowTo= 0;
            this._xScale= 0;
            this._yScale= 0;
            this._pageWidth= 0;
            this._pageHeight= 0;
            this._myName= "cPrintLabels.";
        } // End PrintLabels(DataGridView)

        /// <summary>
        /// Sets secondary variables.
        /// </summary>
        private void ClearLocalVariables()
        {
            try
            {
                _pageCount= 0; // Count of pages in print
                _pagesHigh= 1;
                _pagesWide= 1;
                _rowHeight= 0;
                _colWidth= 0;
                _rowFrom= 0;
                _rowTo= 0;
                _xScale= 0;
                _yScale= 0;
            }
            catch { }
        } // End ClearLocalVariables()

        /// <summary>
        /// Show the report on screen in Print Preview window
        /// </summary>
        internal void PrintPreview()
        {
            dlgPrintPreview dlgPreview= new dlgPrintPreview();

            try
            {
                dlgPreview.Document= (PrintDocument)this;
                dlgPreview.WindowState= FormWindowState.Maximized;
                dlgPreview.FormBorderStyle= FormBorderStyle.Fixed3D;
                // The using block disposes the dialog after OpenPage returns.
                using (dlgPrintPreview pde= dlgPreview)
                { // Auto-dispose...
                    pde.OpenPage();
                }
            }
            catch (Exception ex)
            {
                Exception sendExcp= ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }
        } // End PrintPreview()

        /// <summary>
        /// Prints each label into the printer queue
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param> 
        private void PrintDocPage(object Sender, PrintPageEventArgs e)
        {
            float topPos= 0;
            float leftPos= 0;
            float startLeft= 0;
            float printWidth= 0;
            int row= 0;
            int col= 0;
            System.Drawing.SolidBrush fontBrush= new System.Drawing.SolidBrush(_fontColor);

            try
            {
                // Print the page
                e.Graphics.PageUnit= GraphicsUnit.Pixel; // Units for placing printer text
                // Setup runs only on the first page of a print. BeginDocPrint has already set
                // _pageCount back to zero.
                if (_pageCount == 0)
                { // First page
                    Form dispForm= new Form();
                    // Calculate printer scale differences
                    Graphics dispG= dispForm.CreateGraphics();
                    // The scale values are set here but not used later in this class.
                    if ((e.Graphics.DpiX != dispG.DpiX) | 
                        (e.Graphics.DpiY != dispG.DpiY))
                    { // Printer device resoulution different from display resolution, calculate
                        if (DefaultPageSettings.Landscape)
                            { // Landscape is sideways
                            _xScale= e.Graphics.DpiY/dispG.DpiX; // Calculate X scale
                            _yScale= e.Graphics.DpiX/dispG.DpiY; // Calculate Y scale
                        }
                        else
                        { // Portrait, normal
                            _xScale= e.Graphics.DpiX/dispG.DpiX; // Calculate X scale
                            _yScale= e.Graphics.DpiY/dispG.DpiY; // Calculate Y scale
                        } // End else
                    }
                    else // Resolutions same, no adjustment necessary
                    { 
                        _xScale= 1;
                        _yScale= 1;
                    }

                    _pagesWide= 1;
                    _pagesHigh= 1;
                    // Set page margins
                    PageSettings ps= DefaultPageSettings;
                    // Margins are set in inches and stored in hundredths, so 0.5 becomes 50.
                    ps.Margins.Top= (int)Math.Round(MarginTopInches*100);
                    ps.Margins.Bottom= (int)Math.Round(MarginBtmInches*100);
                    ps.Margins.Left= (int)Math.Round(MarginLeftInches*100);
                    ps.Margins.Right= (int)Math.Round(MarginRightInches*100);

                    _pageHeight= ps.PaperSize.Height - 
                        (ps.Margins.Top + ps.Margins.Bottom); // readible page height
                    _pageWidth= ps.PaperSize.Width - 
                        (ps.Margins.Left + ps.Margins.Right); // readible page width
                    // Turns hundredths of an inch into device pixels, matching PageUnit Pixel.
                    // Example: 1000 hundredths at 600 dpi gives 6000 pixels.
                    _pageHeight= (_pageHeight/100) * e.Graphics.DpiY; // Scale height
                    _pageWidth= (_pageWidth/100) * e.Graphics.DpiX; // Scale width
                    ps= null;

                    if (DefaultPageSettings.Landscape)
                    { // Switch height and width for landscape
                        double hold= _pageHeight;
                        _pageHeight= _pageWidth;
                        _pageWidth= hold;
                    }
                    dispG.Dispose();
                    dispForm.Dispose();
                    // Splits the printable area evenly. A LabelRows or LabelColumns of zero gives
                    // Infinity here rather than an exception, because this is double math.
                    _rowHeight= _pageHeight/LabelRows; // Height of each row on a page
                    _colWidth= _pageWidth/LabelColumns; // Width of Each column

                    // Determine number of pages to print
                    int totalRows= _dataGridView.Rows.Count; // Get count of rows
                    _pagesHigh= 1;
                    // This is a ceiling division: 25 rows with 10 per page gives 3 pages. With
                    // zero rows, one page is still counted.
                    while (totalRows > 0)
                    {
                        totalRows= totalRows - _labelRows;
                        if (totalRows > 0)
                        { // Another page needed
                            _pagesHigh+= 1;
                        }
                    } // End while
                } // End if initial page setup

                _pageCount= _pageCount+1; // Increment page count

                /* Each page is always formatted left to right, top to bottom. As page counter
                     * increments, complete row setups are determined. */
                CalcPageCols(); // Calculate number of columns in page and which rows to print
                if (DefaultPageSettings.Landscape)
                {
                    // In landscape the long edge is swapped, so the left margin becomes the top
                    // and the bottom margin becomes the left.
                    topPos= (float)(DefaultPageSettings.Margins.Left/100d*e.Graphics.DpiX);
                    leftPos= (float)(DefaultPageSettings.Margins.Bottom/100d*e.Graphics.DpiY);
                }
                else
                {
                    topPos= (float)(DefaultPageSettings.Margins.Top/100d*e.Graphics.DpiY);
                    leftPos= (float)(DefaultPageSettings.Margins.Left/100d*e.Graphics.DpiX);
                }
                startLeft= leftPos;

                // Short rows use 5/6 of the top margin so more fits down the page.
                if (_rowHeight <= 301)
                { // Use smaller top margin
                    topPos= topPos - (topPos / 6);
                }

                for (row= _rowFrom; row <= _rowTo; row++)
                { // Print columns...
                    leftPos= startLeft;
                    DataGridViewRow dgRow= _dataGridView.Rows[row];
                    // Assumes every row has at least _labelColumns cells; a missing cell throws, and
                    // the page ends early into the log. An empty cell prints as a blank label.
                    for (col= 0; col <= _labelColumns-1; col++)
                    {
                        Rectangle printArea;
                        printArea= new Rectangle((int)(Math.Round(leftPos)), (int)(Math.Round(topPos)),
                            (int)(Math.Round(_colWidth)), (int)(Math.Round(_rowHeight)));
                        Region areaClip= new Region(printArea);
                        // Clipping to the label box keeps long text from spilling into the next
                        // label.
                        e.Graphics.Clip= areaClip;
                        printWidth= (float)(AdjustAlignment(Convert.ToString(dgRow.Cells[col].Value),
                            printArea.Width, e.Graphics, HorizontalAlignment.Left, _gridFont));
                        e.Graphics.DrawString(Convert.ToString(dgRow.Cells[col].Value),
                            _gridFont, fontBrush, leftPos+printWidth, topPos);
                        areaClip.Dispose();
                        leftPos= (float)(leftPos + _colWidth);
                    } // End for
                    topPos= (float)(topPos + _rowHeight); // Move down one row
                } // End for
                
                // Prepare for the next page
                if (_pageCount >= (short)(_pagesHigh*_pagesWide))
                { // Last page, disable "hasmorepages"
                    e.HasMorePages = false;
                }
                else
                    e.HasMorePages = true; // Page to print
            }
            catch (Exception ex)
            {
                Exception sendExcp= ex;
                gLogs.WriteErrorLog(_myName + "PrintPage:\r\n" + sendExcp.Message +
                    "\r\n" + sendExcp.ToString(), true.ToString(), false);
            }
            fontBrush.Dispose();
        } // End PrintDocPage()

        /// <summary>
        /// Adjusts alignment of column data to suit certain requirements
        /// </summary>
        /// <param name="PrintString">String that will be printed in column</param>
        /// <param name="PrintWidth">Width of column that will be printed</param>
        /// <param name="GraphicObject">PrintPageEventArgs variable used to print</param>
        /// <param name="HorizAlignment">Alignment of text desired: HorizAlign enumeration</param>
        /// <param name="PrintFont">Font used while printing</param>
        /// <returns>new starting left parameter based on string width and horiz align</returns>
        private double AdjustAlignment(string PrintString, int PrintWidth, 
            Graphics GraphicObject, HorizontalAlignment HorizAlignment, Font PrintFont)
        {
            double startLeft= 0;

            try
            {
                if (HorizAlignment == HorizontalAlignment.Left)
                {
                    // Left alignment gives a fixed inset from the box edge: 0.25 inch for three
                    // columns or fewer, 0.15 inch for more.
                    startLeft= (_labelColumns <= 3)? (double)(0.25) * GraphicObject.DpiX : 
                        (double)(0.15) * GraphicObject.DpiX;
                }
                else
                {
                    startLeft= GraphicObject.MeasureString(PrintString, PrintFont).Width;
                    startLeft= PrintWidth - startLeft;
                    if (startLeft < 0) startLeft= 0;
                    if (HorizAlignment == HorizontalAlignment.Center)
                        startLeft= (long)(Math.Round(startLeft) / 2);
                }
            }
            catch(Exception ex)
            {
                Exception sendExcp = ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }

            return startLeft;
        } // End AdjustAlignment

        /// <summary>
        /// Determine how many columns are on the page and what rows to print
        /// </summary>
        private void CalcPageCols()
        {
            // Works out the page row from the page count. With one page across, rowCount equals
            // _pageCount.
            short pgCount= (short)(_pageCount % _pagesWide);
            short rowCount= (short)(Conversion.Int(_pageCount / (double)_pagesWide));

            try
            {
                if (pgCount == 0)
                { // One short
                    pgCount= (short)(_pagesWide);
                }
                else
                {
                    rowCount= (short)(rowCount + 1);
                }

                if (rowCount == 1)
                { // First time in routine
                    _rowFrom= (short)(0);
                    _rowTo= (short)(_labelRows - 1);
                }
                else
                { // Move to next row
                    // Each later page starts right after the previous page's last row, so pages
                    // must be printed in order.
                    _rowFrom= (short)(_rowTo + 1);
                    _rowTo= (short)(_rowFrom + _labelRows - 1);
                }

                // Clamps the last page to the rows that actually exist.
                if (_rowTo > _dataGridView.Rows.Count-1)
                { // No more data than available
                    _rowTo= (short)(_dataGridView.Rows.Count-1);
                }
            }
            catch (Exception ex)
            {
                Exception sendExcp= ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }
        } // End CalcPageCols()

        /// <summary>
        /// Clears secondary variables
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void BeginDocPrint(object Sender, PrintEventArgs e)
        {
            // Resetting at the start of each print lets the same document be previewed and then
            // printed.
            ClearLocalVariables();
        } // End BeginDocPrint

    } // End class
} // End Namespace
