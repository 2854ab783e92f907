namespace BaseCode6
{
    internal sealed class clsProgs
    {
        /// <summary>
        /// The codes that ctrlFlds sends to a table object's RunToolsOption for a field event.
        /// </summary>
        internal enum MyCtrlActions
        {
            navigationSelected = 100,
            cmboBoxSuperChange = 200,
            cmboBoxFillWRefresh = 300,
            addEditLinkedRecord = 400,
            cmboBoxGotFocus = 500,
            ctrlXtraCommand001 = 600,
            ctrlColor844331 = 800,
            itemAddNewRecord = 900,
            itemTableColors = 1000,
            itemMenuClickedOnForm = 1100,
            itemRefreshOptionsList = 1200,
            itemTableAliasUpdated = 1300
        }
    }
}
