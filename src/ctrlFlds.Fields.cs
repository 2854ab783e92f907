using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The form builder's own controls and state, and the members that InitializeFieldControl,
    /// AddTextBox and AddRichTextBox call.
    /// </summary>
    partial class ctrlFlds
    {
        internal delegate void RequestAddAttachmentsEventHandler(ref bool documentsAdded, string parentKeyID, string parentTable);
        internal delegate void RequestLinkListButtonClickEventHandler(string fieldName, string buttonText, string selectedValue);

        private RequestAddAttachmentsEventHandler _RequestAddAttachmentsEvent;
        private RequestLinkListButtonClickEventHandler _RequestLinkListButtonClickEvent;

        internal event RequestAddAttachmentsEventHandler _RequestAddAttachments
        {
            add { _RequestAddAttachmentsEvent += value; }
            remove { _RequestAddAttachmentsEvent -= value; }
        }

        internal event RequestLinkListButtonClickEventHandler _RequestLinkListButtonClick
        {
            add { _RequestLinkListButtonClickEvent += value; }
            remove { _RequestLinkListButtonClickEvent -= value; }
        }

        internal Panel Panel1 = new Panel();
        internal Panel pnlHidden = new Panel();
        internal Button btnBrowse = new Button();
        internal Button btnCustomSm = new Button();
        internal Button btnCustomFront = new Button();
        internal Button btnColor = new Button();
        internal Button btnPwd = new Button();
        internal Button btnAll = new Button();
        internal Button btnAttPreview = new Button();
        internal Button btnOpts = new Button();
        internal ContextMenuStrip mnuOpts = new ContextMenuStrip();

        internal int _defaultHt = 22;
        internal int _defaultGap = 6;
        internal int _defaultLeft = 8;
        internal int _defaultTop = 8;
        internal int _minCtrlWidth = 0;
        internal int _minimumWidth = 0;
        internal int LastCtrlRight = 0;
        internal List<string> _visFlds = new List<string>();
        internal List<string> _visLbls = new List<string>();
        internal List<string> _visSecs = new List<string>();
        internal List<string> _requiredFields = new List<string>();
        internal bool _requiredFieldsBold = true;
        internal string _attachFld = "";
        internal string _attachFldComp = "";
        internal string _attachFldFile = "";
        internal string _attachFldImg = "";
        internal bool _attachFunctionsOK = false;
        internal ContextMenu _blankContextMenu = new ContextMenu();
        internal Button _btnPreview = null;
        internal string _coloredFields = "";
        internal string _firstVisibleField = "";
        internal bool _isLoaded = false;
        internal bool _isPageModeNone = false;

        private void ButtonBrowse(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("ButtonBrowse is not there yet.", "");
        }

        private void ButtonCustomClick(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("ButtonCustomClick is not there yet.", "");
        }

        private void ButtonColorClick(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("ButtonColorClick is not there yet.", "");
        }

        private void ButtonTogglePasswordChar(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("ButtonTogglePasswordChar is not there yet.", "");
        }

        private void PasswordFieldTextChanged(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("PasswordFieldTextChanged is not there yet.", "");
        }

        private void ButtonPasswordCopyFieldText(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("ButtonPasswordCopyFieldText is not there yet.", "");
        }

        private void TextBoxLeave(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("TextBoxLeave is not there yet.", "");
        }

        private void OpenWebsite(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("OpenWebsite is not there yet.", "");
        }

        private void SendEmail(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("SendEmail is not there yet.", "");
        }

        private void OpenCalculator(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("OpenCalculator is not there yet.", "");
        }

        private void OpenCalendar(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("OpenCalendar is not there yet.", "");
        }

        private void OpenTextEditor(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("OpenTextEditor is not there yet.", "");
        }

        private void OpenRTFEditor(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("OpenRTFEditor is not there yet.", "");
        }

        private void AttachmentImagePreview(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("AttachmentImagePreview is not there yet.", "");
        }

        private void AttachmentEnablePreviewButton(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("AttachmentEnablePreviewButton is not there yet.", "");
        }

        private void TextBoxLostFocus(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("TextBoxLostFocus is not there yet.", "");
        }

        private void RichTextBoxCopyText(object sender, EventArgs e)
        {
            gLogs.WriteErrorLog("RichTextBoxCopyText is not there yet.", "");
        }

        private void TextBoxLookupAutoType(object sender, KeyEventArgs e)
        {
            gLogs.WriteErrorLog("TextBoxLookupAutoType is not there yet.", "");
        }

        private void EnterToTabForward(object sender, KeyEventArgs e)
        {
            gLogs.WriteErrorLog("EnterToTabForward is not there yet.", "");
        }

        private void EnterToTabForwardKillBeep(object sender, KeyPressEventArgs e)
        {
            gLogs.WriteErrorLog("EnterToTabForwardKillBeep is not there yet.", "");
        }

        private void DefaultValueAdd(object sender, MouseEventArgs e)
        {
            gLogs.WriteErrorLog("DefaultValueAdd is not there yet.", "");
        }

        internal void AddCustomButton(string customBtns, string fldName, bool buttonInFront)
        {
            gLogs.WriteErrorLog("AddCustomButton is not there yet.", "");
        }

        private void AddOptionButtons(ref int curTop, int colWidth, int maxWidth, string optionBtns)
        {
            gLogs.WriteErrorLog("AddOptionButtons is not there yet.", "");
        }

        private void AddHelpButton(string fldName, int leftPosition, int topPosition, int tabCtr)
        {
            gLogs.WriteErrorLog("AddHelpButton is not there yet.", "");
        }

        private void AddCommentButton(string fldName, int leftPosition, int topPosition, int tabCtr)
        {
            gLogs.WriteErrorLog("AddCommentButton is not there yet.", "");
        }

        private void AddImageFieldControl(ref int curTop, string fldName, string fldFormat, int rowHeight, int fldWidth, int leftPosition, int tabCtr, string customBtns)
        {
            gLogs.WriteErrorLog("AddImageFieldControl is not there yet.", "");
        }

        private void AddComboBoxField(string fldName, int fldWidth, int topPosition, int leftPosition, int tabCtr, bool allowAdd, bool refreshList, bool noAddButton, bool customButton, bool ctrlIsInGroup)
        {
            gLogs.WriteErrorLog("AddComboBoxField is not there yet.", "");
        }

        private void AddCheckBox(string fldName, string fldLabel, int fldWidth, int topPosition, int leftPosition, int tabCtr, string ctrlType)
        {
            gLogs.WriteErrorLog("AddCheckBox is not there yet.", "");
        }

        private void AddCheckedListbox(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns, bool multiSelect, bool ctrlIsInGroup)
        {
            gLogs.WriteErrorLog("AddCheckedListbox is not there yet.", "");
        }

        private void AddListBox(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns, bool scriptOnly, bool scriptButton, bool displayOnly, bool multiSelect, bool ctrlIsInGroup, bool selectAll)
        {
            gLogs.WriteErrorLog("AddListBox is not there yet.", "");
        }

        internal Control FindMyControl(string fldName)
        {
            gLogs.WriteErrorLog("FindMyControl is not there yet.", "");
            return null;
        }

        internal void SelectControlByFieldName(string fldName)
        {
            gLogs.WriteErrorLog("SelectControlByFieldName is not there yet.", "");
        }

        internal void FillComboListBox(ArrayList listItems, string fldName, bool noDuplicates, bool blankFirst)
        {
            gLogs.WriteErrorLog("FillComboListBox is not there yet.", "");
        }

        internal void SetFieldValue(string fieldValue, string fldName, string displayValue)
        {
            gLogs.WriteErrorLog("SetFieldValue is not there yet.", "");
        }

        internal string GetFieldValue(string fldName)
        {
            gLogs.WriteErrorLog("GetFieldValue is not there yet.", "");
            return "";
        }
    }
}
