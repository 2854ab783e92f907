using System.Collections;

namespace BaseCode6
{
    /// <summary>
    /// Gives each value of a field a colour and a display label.
    /// </summary>
    internal class dlgNavColors : baseDlg
    {
        internal bool PromptForNavColors(ref ArrayList fieldValues, ref string colorValues, ref string displayValues, ref bool colorsDisabled, ref string colorField, string colorFields, string tableName, bool allowEdit)
        {
            gLogs.WriteErrorLog("PromptForNavColors is not there yet.", tableName);
            return false;
        }

        internal void DisplayNavColors(string colorValues, string displayValues, string title)
        {
            gLogs.WriteErrorLog("DisplayNavColors is not there yet.", title);
        }
    }
}
