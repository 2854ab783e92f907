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
        internal string Orientation = "0";
        internal string ReportTitle = "";
        internal bool RepeatTitle = false;
        internal Font TitleFont = null;
        internal string FooterText = "";
        internal bool CompressToPage = false;
        internal Font GridFont = null;
        internal bool RepeatColumnHeadings = true;
        internal bool RepeatRowHeadings = true;
        internal bool PrintGridLines = true;
        internal CheckBox chkGridlines = new CheckBox();
        internal TableLayoutPanel tblPnlFull = new TableLayoutPanel();
        internal PageSettings CurrentPageSettings = null;
        internal PrinterSettings CurrentPrinterSettings = null;

        internal bool ShowDatagridSetup()
        {
            gLogs.WriteErrorLog("The grid print setup is not there yet.", "");
            return false;
        }
    }
}
