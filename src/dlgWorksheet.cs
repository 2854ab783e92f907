using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The worksheet of a table: all its rows that are not deleted, in one sheet.
    /// </summary>
    internal class dlgWorksheet : baseDlg
    {
        internal ctrlSheet sheet = new ctrlSheet { Dock = DockStyle.Fill };

        internal dlgWorksheet(objTbl tableObject)
        {
            _myName = "dlgWorksheet.";
            Name = "dlgWorksheet";
            Text = tableObject._formTitle;
            Size = new Size(800, 500);
            Controls.Add(sheet);
            sheet.InitializeSheet(tableObject);
            sheet.LoadSheet("");
            FormClosed += (s, e) => { Form me = this; gForms.LocateMeSave(ref me, "Worksheet " + tableObject._tableName); };
            Form frm = this;
            gForms.LocateMe(ref frm, false, "Worksheet " + tableObject._tableName);
        }
    }
}
