using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The link list of a lst-link field.
    /// </summary>
    internal class ctrlLinks : UserControl
    {
        internal event ctrlFlds.RequestLinkListButtonClickEventHandler _RequestLinkListButtonClick;

        internal void AddValueToList(string listValue)
        {
            gLogs.WriteErrorLog("The link list is not there yet.", listValue);
        }

        internal void EditValueInList(string listValue)
        {
            gLogs.WriteErrorLog("The link list is not there yet.", listValue);
        }

        internal void RemoveValueFromList(string listValue)
        {
            gLogs.WriteErrorLog("The link list is not there yet.", listValue);
        }

        internal void FillList(ref DataTable dtTbl, string columnName)
        {
            gLogs.WriteErrorLog("The link list is not there yet.", columnName);
        }

        internal void FillList(ArrayList listItems)
        {
            gLogs.WriteErrorLog("The link list is not there yet.", "");
        }
    }
}
