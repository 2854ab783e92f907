using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The navigator of a table page: lstNav lists the navigator values of the rows that pass
    /// the filter.
    /// </summary>
    internal class ctrlNav : UserControl
    {
        internal ListBox lstNav = new ListBox();

        internal string CurrentFilterText()
        {
            gLogs.WriteErrorLog("CurrentFilterText is not there yet.", "");
            return "";
        }
    }
}
