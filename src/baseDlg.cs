using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The base of the program's dialogs: the name used in their log lines, whether they are
    /// closing, whether Enter closes them, and their dark back colour.
    /// </summary>
    internal class baseDlg : Form
    {
        internal string _myName = "";
        internal bool _isClosing = false;
        internal bool _allowEnterToCloseForm = true;
        internal Color _backcolorDark = Color.Empty;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter closes the dialog with OK only where the dialog allows it.
            if (keyData == Keys.Enter && _allowEnterToCloseForm && AcceptButton == null)
            {
                _isClosing = true;
                DialogResult = DialogResult.OK;
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
