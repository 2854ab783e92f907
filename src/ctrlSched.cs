using System;
using System.Data;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The project schedule: one row a task, coloured by status.
    /// </summary>
    internal class ctrlSched : UserControl
    {
        internal delegate void ClosePageEventHandler(ref DataTable schedTable, bool hasChanges);
        internal delegate void RequestAddEditRecordEventHandler(ref bool saveSuccess, string keyValue, bool isNewRecord, bool isDeletedRecord, bool isCopyRecord, string parentKeyID, string parentName);
        internal delegate void RequestLoadDataEventHandler(ref DataTable dtTbl);
        internal delegate void RequestSaveDataRowEventHandler(ref bool saveSuccess, ref DataRow dRow, bool isNewRecord, bool updateUI);
        internal delegate void RequestViewReadOnlyFormEventHandler(string keyVal, string navigatorValue);
        internal delegate void RequestShowColorDialogEventHandler(bool allowEdit);

        internal event ClosePageEventHandler _ClosePage;
        internal event RequestAddEditRecordEventHandler _RequestAddEditRecord;
        internal event RequestLoadDataEventHandler _RequestLoadData;
        internal event RequestSaveDataRowEventHandler _RequestSaveDataRow;
        internal event RequestViewReadOnlyFormEventHandler _RequestViewReadOnlyForm;
        internal event RequestShowColorDialogEventHandler _RequestShowColorDialog;

        internal bool InitializeControl(bool isEditor, string tableName, string userFilter, string subjectFld, string navigatorFld, string startFld, string endFld, string statusFld, string itemNoFld, string parentKeyFld, string parentNavFld)
        {
            gLogs.WriteErrorLog("The schedule is not there yet.", tableName);
            return false;
        }

        internal void SetColorParameters(string colorField, string colorValues, string colorLabels)
        {
            gLogs.WriteErrorLog("SetColorParameters is not there yet.", colorField);
        }

        internal void CloseControl()
        {
        }
    }
}
