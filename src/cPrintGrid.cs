using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using System.Drawing.Imaging;

namespace BaseCode6
{
    /// <summary>
    /// Prints a grid as a picture: the whole grid is drawn once to a bitmap, and each printed page
    /// is a slice of that bitmap, cut by column and row breaks.
    /// </summary>
    class cPrintGrid : PrintDocument
    {
        private string _reportTitle;
        internal string ReportTitle
        {
            get { return _reportTitle;}
            // Underscores in the title are printed as spaces. A null value throws here, because
            // Replace is called on it.
            set { _reportTitle= value.Replace("_", " "); }
        }

        private Font _titleFont;
        internal Font TitleFont
        {
            get { return _titleFont;}
            set { _titleFont= value;}
        }

        private DataGridView _dataGridView;
        internal DataGridView DataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView= value; }
        }

        int _pageCount= 0; // Count of pages in print
        short _pagesHigh= (short)(1);
        short _pagesWide= (short)(1);
        double _rowHeight= 0;
        double _pageWidth= 0;
        double _pageHeight= 0;
        string _myName= "cPrintGrid.";

        int _actualGridHt= 0;
        int _actualGridWid= 0;
        int _pgIdx= 0;
        int _startPageTop= 0;

        List<int> _leftPos= new List<int>();
        List<int> _topPos= new List<int>();
        List<int> _pgWid= new List<int>();
        List<int> _pgHt= new List<int>();
        Bitmap _dgBitmap= null;

        /// <summary>
        /// This instance is not the one PrintPreview shows; PrintPreview builds and disposes its
        /// own dialog.
        /// </summary>
        dlgPrintPreview _dlgPreview= new dlgPrintPreview(); // Form for preview

        internal cPrintGrid(DataGridView DataGridViewToPrint)
        {
            PrintPage += cPrintGrid_PrintPage;  // Set PrintDocument routine
            EndPrint += (s, e) => ClearVariables(); // A print cut short starts the next one afresh
            this._reportTitle= ""; // Default title
            this._titleFont = new Font("Arial",12, FontStyle.Bold); // Title Font
            this._dataGridView= DataGridViewToPrint; // Data grid that will be printed
        } // End cPrintGrid(DataGridView)

        /// <summary>
        /// Sets secondary variables.
        /// </summary>
		private void ClearVariables()
        {
            try
            {
                // Starts at -1 because PrintPage adds one before reading the lists, so the first
                // page reads index 0.
                _pgIdx= -1;
                _actualGridHt= 0;
                _actualGridWid= 0;
                _pageCount= 0;
                _startPageTop = 0;
                // Both page counts start at zero because each saved page break adds one.
                _pagesHigh = 0;
                _pagesWide= 0;
                _leftPos.Clear();;
                _topPos.Clear(); ;
                _pgWid.Clear(); ;
                _pgHt.Clear(); ;
                if (_dgBitmap != null)
                {
                    _dgBitmap.Dispose();
                    _dgBitmap= null;
                }
            }
            catch { }
        } // End ClearVariables()
        

        /// <summary>
        /// Show the report on screen in Print Preview window
        /// </summary>
        internal void PrintPreview()
        {
            dlgPrintPreview dlgPreview= new dlgPrintPreview(); // Form for preview
            try
            {
                SetupPrintPreview();
                dlgPreview.Document= (PrintDocument)this;
                dlgPreview.WindowState= FormWindowState.Maximized;
                dlgPreview.FormBorderStyle= FormBorderStyle.Fixed3D;
                dlgPreview.OpenPage();
            }
            catch (Exception ex)
            {
                Exception sendExcp;
                sendExcp= ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }
            finally
            {
                dlgPreview.Dispose();
                dlgPreview= null;
            }
        } // End PrintPreview()

        /// <summary>
        /// Sets all the variables that will be used in report.
        /// </summary>
        private void SetupPrintPreview()
        {
            int col= 0;
            int row= 0;
            int dgCurHt= _dataGridView.Height;
            int dgCurWid= _dataGridView.Width;
            int tempW= 0;
            int pgWidth= 0;
            int pgHeight= 0;

            List<int> colWid= new List<int>();
            List<int> rowHt= new List<int>();

            try
            {
                // Clearing first keeps slices from an earlier run from being added onto this run's
                // lists.
                ClearVariables(); // Initializes some variables

                // Calculating different layouts of grid in print pages

                PageSettings ps= PrinterSettings.DefaultPageSettings; // Paper settings
                ps.Margins.Right= 50; ps.Margins.Left= 50; ps.Margins.Top= 50; ps.Margins.Bottom= 50; // Page margins
                // Takes off 100 for the two 50-unit margins set on the line above. PaperSize is in
                // hundredths of an inch, so Letter width 850 gives 750.
                _pageWidth= ps.PaperSize.Width-100; // readible page width
                _pageHeight= ps.PaperSize.Height-100; // readable page height
                // Flips height and width when the page is landscape. The flip reads
                // DefaultPageSettings, while the sizes above come from the printer settings.
                if (DefaultPageSettings.Landscape)
                { // Switch height and width for landscape
                    int hold= (int)(Math.Round(_pageHeight));
                    _pageHeight= _pageWidth;
                    _pageWidth= hold;
                }
                ps= null; // Release

                // The following will calculate the size of the page, columns and rows.

                pgWidth= (int)(Math.Round(_pageWidth));
                pgHeight= (int)(Math.Round(_pageHeight));
                // Account for heights when using more than one page high
                if (_reportTitle.Length > 0)
                {
                    float ptHt= _titleFont.SizeInPoints;
                    ptHt= ptHt / 72f; // convert to inches
                    ptHt= ptHt*100f; // cvt to 100s of inches
                    // Takes title height plus a 30-unit gap off each page. Example: 12 pt gives
                    // 12/72*100 = 16.7, which rounds to 17, so 47 comes off.
                    pgHeight= pgHeight- ((int)(Math.Round(ptHt))+30);
                }

                _actualGridWid= 0;
                _actualGridHt= 0;
                // Sizes are read from the grid itself, so rows and columns hidden in the grid are
                // left out of the page math.
                DataGridView dg= _dataGridView; //must use this so "Visible" will work correctly.
                if (dg.RowHeadersVisible) _actualGridWid= dg.RowHeadersWidth;
                tempW= _actualGridWid;
                for(col= 0; col <= dg.Columns.Count-1; col++)
                { 
                    if (dg.Columns[col].Visible) // Column visible?
                    {
                        _actualGridWid += dg.Columns[col].Width + 1; // used column widths
                        tempW += dg.Columns[col].Width + 1; // used column widths
                        if (col < dg.Columns.Count-1)
                        {
                            // Closes the page when adding the next visible column would reach the
                            // page width.
                            DataGridViewColumn nextCol= dg.Columns.Cast<DataGridViewColumn>().Skip(col + 1).FirstOrDefault(c => c.Visible);
                            if (nextCol != null && tempW + nextCol.Width + 1 >= pgWidth)
                            {
                                colWid.Add(tempW); // save page column width
                                tempW= 0;
                                _pagesWide= (short)(_pagesWide+1);
                            }
                        }
                    } // End if
                } // def columns for each page width
                // Whatever width is left over after the loop becomes the last page column.
                if (tempW > 0)
                {
                    colWid.Add(tempW); // save page column width
                    _pagesWide= (short)(_pagesWide+1);
                }
                // Calculate height of gridview and page row heights
                if (dg.ColumnHeadersVisible) _actualGridHt= dg.ColumnHeadersHeight;
                // tempW is reused here as the running height of the current page.
                tempW= _actualGridHt;
                for(row= 0; row <= dg.Rows.Count-1; row++)
                { 
                    if (dg.Rows[row].Visible) // Row visible?
                    {
                        _actualGridHt += dg.Rows[row].Height; // used row heights
                        tempW += dg.Rows[row].Height; // Used row heights
                        if (row < dg.Rows.Count - 1)
                        {
                            int nextRow= dg.Rows.GetNextRow(row, DataGridViewElementStates.Visible);
                            if (nextRow >= 0 && tempW + dg.Rows[nextRow].Height>= pgHeight)
                            {
                                rowHt.Add(tempW); // save page row height
                                tempW= 0;
                                _pagesHigh= (short)(_pagesHigh+1);
                            }
                        }
                    }
                }
                if (tempW > 0)
                {
                    rowHt.Add(tempW); // save page row height
                    _pagesHigh= (short)(_pagesHigh+1);
                }
                dg= null;

                // Create page left, top, width and height
                _pgIdx= -1;
                int setLeft= 0;
                int setTop= 0;
                int pCol= 0;
                int pRow= 0;
                for(pRow= 0; pRow <= rowHt.Count-1; pRow++)
                {
                    for(pCol= 0; pCol <= colWid.Count-1; pCol++)
                    {
                        _leftPos.Add(setLeft);
                        _topPos.Add(setTop);
                        // Each slice is 8 pixels larger than its span, and the next one starts 4
                        // pixels earlier. This overlaps neighbouring pages so edge lines are not
                        // lost.
                        _pgWid.Add(colWid[pCol]+8);
                        _pgHt.Add(rowHt[pRow]+8);
                        setLeft += colWid[pCol]-4;
                    }
                    setTop += rowHt[pRow]-4;
                    setLeft= 0;
                }

                // Adds 20 pixels of slack so the grid is drawn without clipping its last row or
                // column.
                _actualGridHt += 20;
                _actualGridWid += 20;

                Color bkColor= _dataGridView.BackgroundColor; // Save for replacement later
                // The grid is resized to its full content so DrawToBitmap captures every row and
                // column; a docked grid is undocked first, or its parent sizes it back at once. The
                // real size and docking are put back right after the capture. The picture starts
                // where the grid is scrolled to, so its scroll bars go to the top left for the
                // capture. Sizing the grid back scrolls it from its bars, so they are set back as
                // the user left them, shown or hidden, first.
                ScrollBar[] bars= _dataGridView.Controls.OfType<ScrollBar>().ToArray();
                int[] barValues= Array.ConvertAll(bars, bar => bar.Value);
                bool[] barsShown= Array.ConvertAll(bars, bar => bar.Visible);
                foreach (ScrollBar bar in bars) bar.Value= 0;
                DockStyle dgDock= _dataGridView.Dock;
                _dataGridView.Dock= DockStyle.None;
                _dataGridView.Height= _actualGridHt;
                _dataGridView.Width= _actualGridWid;
                // Uses a white background so areas with no cells print blank.
                _dataGridView.BackgroundColor= Color.White; // Rest BG color
                try
                {
                    _dgBitmap= new Bitmap(_actualGridWid, _actualGridHt);
                    _dataGridView.DrawToBitmap(_dgBitmap, 
                        new Rectangle(0, 0, _actualGridWid, _actualGridHt));
                }
                finally
                {
                    // Restore Back color, scrolling and grid dimensions
                    for (int b= 0; b < bars.Length; b++) { bars[b].Value= barValues[b]; bars[b].Visible= barsShown[b]; }
                    _dataGridView.Height= dgCurHt;
                    _dataGridView.Width= dgCurWid;
                    _dataGridView.Dock= dgDock;
                    _dataGridView.BackgroundColor= bkColor;
                }
            }
            catch(Exception ex)
            {
                Exception sendExcp = ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }
            finally
            {
                rowHt.Clear();
                colWid.Clear();
            }
        } // End SetupPrintPreview()

        /// <summary>
        /// Print page creator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cPrintGrid_PrintPage(object sender, PrintPageEventArgs e)
		{
			int width= 0;
			int height= 0;
            int srcLeft= 0;
            int srcTop= 0;
            int left= 50;
            int top= 50;
            try
            {
                // Builds the slice lists once, before the first page is counted, if no preview
                // has done it already.
                if (_leftPos.Count == 0)
                    SetupPrintPreview(); // Setup point arrays for printing
                // Print the page
                _pageCount+= 1;
                if (_pageCount == 1)
                {
                    // Page # 1
                    if (_reportTitle.Length > 0)
                    {
                        e.Graphics.DrawString(_reportTitle, _titleFont, 
                            Brushes.Black, left, top);
                        // Only the first page is moved down by 30 for the title. Later pages keep
                        // this offset too, because _startPageTop stays set until ClearVariables.
                        _startPageTop= 30;
                    }
                }
                top= top+ _startPageTop;
                _pgIdx= _pgIdx + 1;
                srcLeft= _leftPos[_pgIdx];
                srcTop= _topPos[_pgIdx];
                width = _pgWid[_pgIdx];
                height= _pgHt[_pgIdx];
                // Cuts the slice back to the bitmap edge, because the +8 overlap can run past it
                // and Clone throws when the rectangle is outside the bitmap.
                if (srcLeft+width > _actualGridWid)
                    width= _actualGridWid-srcLeft;
                if (srcTop + height > _actualGridHt)
                    height= _actualGridHt-srcTop;
                var image = _dgBitmap.Clone(new Rectangle(srcLeft, srcTop, width, height),
                           PixelFormat.Undefined);
                e.Graphics.DrawImage(image, left, top);
                image.Dispose(); image= null;
 
                // Prepare for the next page
                if (_pgIdx >= _leftPos.Count-1)
                { // Last page, disable "hasmorepages"
                    e.HasMorePages = false;
                    // The state is reset after the last page, so the next print or preview starts
                    // with a fresh bitmap and fresh slices.
                    ClearVariables();
                }
                else
                    e.HasMorePages = true; // Page to print
            }
            catch (Exception ex)
            {
                Exception sendExcp = ex;
                gLogs.WriteToLog(ref sendExcp, true, "");
            }
        } // End printpage routine

    } // End PrintGrid class
} // End BaseCode6 Namespace
