using System.Drawing.Printing;

namespace BaseCode6
{
    /// <summary>
    /// Shows a document's pages on the screen, from where the user prints them.
    /// </summary>
    internal class dlgPrintPreview : baseDlg
    {
        internal PrintDocument Document = null;

        internal void OpenPage()
        {
            gLogs.WriteErrorLog("The print preview is not there yet.", "");
        }
    }
}
