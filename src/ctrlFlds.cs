/*
 * Builds field controls inside Panel1 and wires each one to handlers elsewhere in the class: text
 * boxes with optional side buttons, rich text boxes, attachment lists, link lists, section labels
 * and field labels. A type string such as "txt-m-ro-btn" is tested by substring to choose styling
 * and which buttons to create, and a format string adds url, email, password or numeric behaviour
 * on top. Each field-control builder raises LastCtrlRight when the new control's right edge passes
 * it, so the field keeps the largest right edge placed so far. Controls are named from the field
 * name ("lbl" + name, "btnBrowse" + name, name + " MENU"), and later methods rebuild those names
 * to find the controls again. Every builder and handler here catches its exceptions and writes
 * them to gLogs instead of rethrowing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    partial class ctrlFlds : UserControl
    {
        /// <summary>
        /// Creates one TextBox for a field and configures it from three inputs: ctrlType (matched
        /// by substring), fldType (the data type) and fldFormat (display or behaviour format).
        /// Several markers can be combined in one ctrlType, so one call may add up to four side
        /// buttons. fldWidth is the total width to fill, and the box shrinks to make room for
        /// buttons placed on its right.
        /// </summary>
        private void AddTextBox(string ctrlType, string fldType, string fldName, string fldFormat, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns, bool ctrlIsInGroup = false)
        {
            bool bTextIsMultiLine = false;
            TextBox txtFld = new TextBox();

            try
            {
                // The box is added to Panel1 before any property is set. If a later step throws,
                // the box stays in the panel with whatever settings were already applied, because
                // the catch only logs.
                this.Panel1.Controls.Add(txtFld);

                TextBox tb = txtFld;
                // Contains is used, not equality, so "txt-m-ro" or "txt-m-btn" also count as
                // multi-line. Any type holding "txt-script" does too.
                bTextIsMultiLine = ctrlType.Contains("txt-m") || ctrlType.Contains("txt-script");
                tb.AcceptsReturn = false;
                // Multiline is on for every box. Single-line fields differ by keeping
                // AcceptsReturn and WordWrap off and getting no vertical scroll bar from the block
                // below.
                tb.Multiline = true;
                tb.AcceptsTab = false;
                tb.WordWrap = false;
                tb.ShortcutsEnabled = true;
                // The shared _blankContextMenu is assigned in place of the box's own menu, while
                // ShortcutsEnabled keeps keyboard shortcuts such as Ctrl+C and Ctrl+V working.
                tb.ContextMenu = _blankContextMenu;

                // Multi-line boxes scroll vertically, wrap, take Enter as a newline and take
                // rowHeight as their height. The styling branches below may set the same height
                // again.
                if (bTextIsMultiLine)
                {
                    tb.ScrollBars = ScrollBars.Vertical;
                    tb.WordWrap = true;
                    tb.AcceptsReturn = true;
                    tb.Height = rowHeight;
                }

                // The control is named exactly after the field. Each side button created below
                // embeds this same name after its own prefix.
                tb.Name = fldName;

                tb.Width = fldWidth;
                tb.Top = topPosition;
                tb.Left = leftPosition;

                tb.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                tb.TextAlign = HorizontalAlignment.Left;
                tb.ForeColor = Color.Black;
                tb.Font = this.Font;

                // Any type containing "-ro" lands here, except exactly "txt-alert-ro", which has
                // its own branch below. CompareString with false is an ordinal, case-sensitive
                // compare. Because this test comes first, "txt-script-ro" is styled here as plain
                // read-only, not as a script field.
                if (ctrlType.Contains("-ro") & Operators.CompareString(ctrlType, "txt-alert-ro", false) != 0)
                {
                    tb.BorderStyle = BorderStyle.FixedSingle;
                    tb.BackColor = Color.WhiteSmoke;
                    tb.ForeColor = Color.Black;
                    tb.ReadOnly = true;
                    tb.TabStop = false;
                }
                else if (ctrlType.StartsWith("txt-script"))
                {
                    tb.BorderStyle = BorderStyle.Fixed3D;
                    tb.BackColor = Color.White;
                    tb.ForeColor = Color.MediumBlue;
                    tb.Font = new Font("Courier New", 9.0F, FontStyle.Regular);
                    tb.ReadOnly = false;
                    tb.TabStop = true;
                    tb.TabIndex = tabCtr;
                    tb.Height = rowHeight;
                }
                else if (Operators.CompareString(ctrlType, "txt-alert", false) == 0)
                {
                    tb.BorderStyle = BorderStyle.Fixed3D;
                    tb.BackColor = Color.White;
                    tb.ForeColor = Color.Red;
                    tb.ReadOnly = false;
                    tb.TabStop = true;
                    tb.TabIndex = tabCtr;
                    tb.Height = rowHeight;
                }
                else if (Operators.CompareString(ctrlType, "txt-alert-ro", false) == 0)
                {
                    tb.BorderStyle = BorderStyle.FixedSingle;
                    tb.BackColor = Color.WhiteSmoke;
                    tb.ForeColor = Color.Red;
                    tb.ReadOnly = true;
                    tb.TabStop = false;
                    tb.Height = rowHeight;
                }
                else
                {
                    tb.BorderStyle = BorderStyle.Fixed3D;
                    tb.BackColor = Color.White;
                    tb.ForeColor = Color.Black;
                    tb.ReadOnly = false;
                    tb.TabStop = true;
                    tb.TabIndex = tabCtr;
                }

                // Tag stores the ARGB value of the colour chosen by the branches above. The url
                // and email formats below change ForeColor afterwards, so for those fields Tag
                // still holds the earlier colour (for example black), not MediumBlue.
                tb.Tag = tb.ForeColor.ToArgb();

                // Inside checked, the width and position arithmetic below throws OverflowException
                // instead of wrapping. That exception is logged by the catch.
                checked
                {
                    // The browse button copies its size and image from the btnBrowse template and
                    // sits to the right of the box. The box is narrowed so that box, 2-pixel gap
                    // and button together fill fldWidth. Example: fldWidth 200 with a 24-pixel
                    // button gives a box 174 wide and a button at Left + 176.
                    if (ctrlType.Contains("txt-browse"))
                    {
                        var btn = new Button();
                        this.Panel1.Controls.Add(btn);

                        {
                            var withBlock = btn;
                            withBlock.Name = "btnBrowse" + fldName;
                            withBlock.Tag = "";
                            withBlock.TabStop = false;
                            withBlock.TabIndex = tabCtr;
                            withBlock.Height = btnBrowse.Height;
                            withBlock.Width = btnBrowse.Width;
                            withBlock.Image = btnBrowse.Image;
                            tb.Width = fldWidth - (withBlock.Width + 2);
                            withBlock.Left = tb.Left + tb.Width + 2;
                            // The button top is one pixel above the box top, at topPosition - 1.
                            withBlock.Top = topPosition - 1;
                            withBlock.BringToFront();
                            withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                            withBlock.FlatStyle = FlatStyle.Standard;
                            withBlock.Visible = true;
                        }

                        // The click goes to ButtonBrowse, which receives this button as sender;
                        // the button's Name embeds the field name.
                        btn.Click += ButtonBrowse;
                    }

                    // "-btn" also matches "-btn+", which differs only by putting "+" in Tag.
                    // "-lbtn" does not contain "-btn", so left-button types never enter this
                    // block.
                    if (ctrlType.Contains("-btn"))
                    {
                        var btn = new Button();
                        this.Panel1.Controls.Add(btn);

                        {
                            var withBlock = btn;
                            withBlock.Name = "btnCustom" + fldName;
                            withBlock.Tag = "";
                            if (ctrlType.Contains("-btn+"))
                            {
                                withBlock.Tag = "+";
                            }
                            withBlock.TabStop = false;
                            withBlock.TabIndex = tabCtr;
                            withBlock.Height = btnCustomSm.Height;
                            withBlock.Width = btnCustomSm.Width;
                            withBlock.Image = btnCustomSm.Image;
                            // The width is recomputed from fldWidth, not from the box's current
                            // width, using the btnCustomSm template's width.
                            tb.Width = fldWidth - (withBlock.Width + 2);
                            withBlock.Left = tb.Left + tb.Width + 2;
                            withBlock.Top = topPosition - 1;
                            withBlock.BringToFront();
                            withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                            withBlock.FlatStyle = FlatStyle.Standard;
                            withBlock.Visible = true;
                        }
                        btn.Click += ButtonCustomClick;
                    }

                    // The colour button is placed left of the box: its Left is the box Left minus
                    // the button width minus 2. It therefore uses space before leftPosition and
                    // does not change the box width. Its Tag is "Color".
                    if (ctrlType.Contains("-clr"))
                    {
                        var btn = new Button();
                        this.Panel1.Controls.Add(btn);

                        {
                            var withBlock = btn;
                            withBlock.Name = "btnColor" + fldName;
                            withBlock.Tag = "Color";
                            withBlock.TabStop = false;
                            withBlock.TabIndex = tabCtr;
                            withBlock.Height = btnColor.Height;
                            withBlock.Width = btnColor.Width;
                            withBlock.Image = btnColor.Image;
                            withBlock.Left = tb.Left - withBlock.Width - 2;
                            withBlock.Top = topPosition - 1;
                            withBlock.BringToFront();
                            withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                            withBlock.FlatStyle = FlatStyle.Standard;
                            withBlock.Visible = true;
                        }

                        btn.Click += ButtonColorClick;
                    }

                    // "-lbtn" puts a custom button on the left side using the btnCustomFront
                    // template, and "-lbtn+" marks it with Tag "+". Like "-btn", its clicks go to
                    // ButtonCustomClick.
                    if (ctrlType.Contains("-lbtn"))
                    {
                        var btn = new Button();
                        this.Panel1.Controls.Add(btn);

                        {
                            var withBlock = btn;
                            withBlock.Name = "btnCustom" + fldName;
                            withBlock.Tag = "";
                            if (ctrlType.Contains("-lbtn+"))
                            {
                                withBlock.Tag = "+";
                            }
                            withBlock.TabStop = false;
                            withBlock.TabIndex = tabCtr;
                            withBlock.Height = btnCustomFront.Height;
                            withBlock.Width = btnCustomFront.Width;
                            withBlock.Image = btnCustomFront.Image;
                            withBlock.Left = tb.Left - withBlock.Width - 2;
                            withBlock.Top = topPosition - 1;
                            withBlock.BringToFront();
                            withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                            withBlock.FlatStyle = FlatStyle.Standard;
                            withBlock.Visible = true;
                        }

                        btn.Click += ButtonCustomClick;
                    }
                    // The format string picks extra behaviour. A null format becomes "" for the
                    // switch.
                    switch (fldFormat ?? "")
                    {
                        // Url and email fields show blue underlined text and open the link or a
                        // mail on double-click. The colour is set after Tag was filled, so Tag
                        // keeps the earlier colour.
                        case "url":
                            {
                                tb.ForeColor = Color.MediumBlue;
                                tb.Font = new Font(tb.Font.Name, tb.Font.Size, FontStyle.Underline);
                                txtFld.DoubleClick += OpenWebsite;
                                break;
                            }

                        case "email":
                            {
                                tb.ForeColor = Color.MediumBlue;
                                tb.Font = new Font(tb.Font.Name, tb.Font.Size, FontStyle.Underline);
                                txtFld.DoubleClick += SendEmail;
                                break;
                            }

                        // Password fields are masked with '*' and get two buttons on the right, a
                        // visibility toggle and a copy button. Space is reserved for two buttons
                        // based on btnPwd's width. Example: fldWidth 200 with a 24-pixel btnPwd
                        // gives a box 148 wide, the toggle at Left + 150 and the copy button at
                        // Left + 176. The copy button fits exactly only when btnAll has the same
                        // width as btnPwd.
                        case "pwd":
                            {
                                tb.PasswordChar = '*';

                                var btn = new Button();
                                this.Panel1.Controls.Add(btn);

                                {
                                    var withBlock = btn;
                                    withBlock.Name = "btnPwd" + fldName;
                                    withBlock.Tag = "/";
                                    withBlock.TabStop = false;
                                    withBlock.TabIndex = tabCtr;
                                    withBlock.Height = btnPwd.Height;
                                    withBlock.Width = btnPwd.Width;
                                    withBlock.Image = btnPwd.Image;
                                    tb.Width = fldWidth - (2 * (withBlock.Width + 2));
                                    withBlock.Left = tb.Left + tb.Width + 2;
                                    withBlock.Top = topPosition - 1;
                                    withBlock.BringToFront();
                                    withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                                    withBlock.FlatStyle = FlatStyle.Standard;
                                    withBlock.Visible = true;
                                }

                                btn.Click += ButtonTogglePasswordChar;

                                // Every text change in a password box is passed to
                                // PasswordFieldTextChanged.
                                txtFld.TextChanged += PasswordFieldTextChanged;

                                var btnCopy = new Button();
                                this.Panel1.Controls.Add(btnCopy);

                                {
                                    var withBlock = btnCopy;
                                    withBlock.Name = "btnPwdC" + fldName;
                                    withBlock.Tag = "/";
                                    withBlock.TabStop = false;
                                    withBlock.TabIndex = tabCtr;
                                    withBlock.Height = btnAll.Height;
                                    withBlock.Width = btnAll.Width;
                                    withBlock.Image = btnAll.Image;
                                    // The copy button is placed from the toggle button's final
                                    // position, 2 pixels to its right.
                                    withBlock.Left = btn.Left + btn.Width + 2;
                                    withBlock.Top = topPosition - 1;
                                    withBlock.BringToFront();
                                    withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                                    withBlock.FlatStyle = FlatStyle.Standard;
                                    withBlock.Visible = true;
                                }

                                btnCopy.Click += ButtonPasswordCopyFieldText;
                                break;
                            }

                        // Any non-empty format other than url, email or pwd is stored in
                        // AccessibleDescription, and TextBoxLeave is hooked so the format can be
                        // acted on when focus leaves the box.
                        default:
                            {
                                if (fldFormat.Length > 0)
                                {
                                    tb.AccessibleDescription = fldFormat;
                                    txtFld.Leave += TextBoxLeave;
                                }

                                // The four numeric type constants from mData right-align the text
                                // and open a calculator on double-click. Date fields open a
                                // calendar instead. Any other type except image opens a text
                                // editor. Image fields get no double-click handler.
                                if (Operators.CompareString(fldType, mData.FLDTYPE_NUMERIC, false) == 0
                                          || Operators.CompareString(fldType, mData.FLDTYPE_DECIMAL, false) == 0
                                          || Operators.CompareString(fldType, mData.FLDTYPE_INT, false) == 0
                                          || Operators.CompareString(fldType, mData.FLDTYPE_BIGINT, false) == 0)
                                {
                                    tb.TextAlign = HorizontalAlignment.Right;
                                    txtFld.DoubleClick += OpenCalculator;
                                }
                                else if (Operators.CompareString(fldType, mData.FLDTYPE_DATE, false) == 0)
                                {
                                    txtFld.DoubleClick += OpenCalendar;
                                }
                                else if (Operators.CompareString(fldType, mData.FLDTYPE_IMAGE, false) != 0)
                                {
                                    txtFld.DoubleClick += OpenTextEditor;
                                    // Exact, case-sensitive matches only. For example, "n2"
                                    // right-aligns a text-typed field, but "N2" does not.
                                    if (fldFormat == "nt" || fldFormat == "n0" || fldFormat == "n1" || fldFormat == "n2" || fldFormat == "c0" || fldFormat == "c2")
                                    {
                                        tb.TextAlign = HorizontalAlignment.Right;
                                    }
                                }

                                break;
                            }
                    }

                    // A field named like _attachFldFile gets the image-preview handler. A field
                    // named like _attachFldImg gets the preview-button handler. Because of
                    // else-if, only the first match applies.
                    if (Operators.CompareString(fldName, _attachFldFile, false) == 0)
                    {
                        txtFld.TextChanged += AttachmentImagePreview;
                    }
                    else if (Operators.CompareString(fldName, _attachFldImg, false) == 0)
                    {
                        txtFld.TextChanged += AttachmentEnablePreviewButton;
                    }

                    // Only single-line boxes get lookup auto-typing on KeyUp and a LostFocus
                    // handler. Multi-line boxes skip both, so Enter can insert newlines without
                    // triggering a lookup.
                    if (!bTextIsMultiLine)
                    {
                        txtFld.KeyUp += TextBoxLookupAutoType;
                        txtFld.LostFocus += TextBoxLostFocus;
                    }

                    // These Enter-key handlers are attached to every box, multi-line included. On
                    // single-line boxes two KeyUp handlers exist, and they run in subscription
                    // order: TextBoxLookupAutoType first, then EnterToTabForward.
                    txtFld.KeyPress += EnterToTabForwardKillBeep;
                    txtFld.KeyUp += EnterToTabForward;

                    // The MouseUp default-value handler is skipped for any type containing "-ro",
                    // which also excludes "txt-alert-ro".
                    if (!ctrlType.Contains("-ro"))
                    {
                        txtFld.MouseUp += DefaultValueAdd;
                    }

                    tb.Visible = true;
                    // The right edge uses the box's final width, after any narrowing for
                    // right-hand buttons, so those buttons are not counted. Example: Left 100 and
                    // fldWidth 200 with a browse button gives 274, not 300.
                    int ctrlRight = tb.Left + tb.Width;
                    if (ctrlRight > this.LastCtrlRight)
                    {
                        this.LastCtrlRight = ctrlRight;
                    }

                    tb = null;

                    // Extra custom buttons are added only when customBtns is non-empty. They are
                    // keyed to the field name.
                    if (customBtns.Length > 0)
                    {
                        this.AddCustomButton(customBtns, fldName, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The VB runtime error state is set around the log call. The exception is passed
                // by ref to gLogs.WriteToLog and not rethrown, so the method returns normally
                // after a failure.
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Places a ctrlAttach control for the field. It is 2 pixels shorter than rowHeight; for
        /// example, a rowHeight of 100 gives a height of 98.
        /// </summary>
        private void AddAttachmentList(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns)
        {
            ctrlAttach ctrlAtt = new ctrlAttach();

            try
            {
                Panel1.Controls.Add(ctrlAtt);

                checked
                {
                    {
                        var withBlock = ctrlAtt;
                        withBlock.Name = fldName;
                        withBlock.Height = rowHeight - 2;
                        rowHeight = withBlock.Height;
                        withBlock.Width = fldWidth;
                        withBlock.Top = topPosition;
                        withBlock.Left = leftPosition;
                        withBlock.TabStop = true;
                        withBlock.TabIndex = tabCtr;
                        withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                        withBlock.Tag = "";
                        withBlock.Visible = true;
                        // The right edge is measured from the attachment control itself. Any
                        // custom buttons added below do not count.
                        int ctrlRight = withBlock.Left + withBlock.Width;
                        if (ctrlRight > this.LastCtrlRight)
                        {
                            LastCtrlRight = ctrlRight;
                        }
                    }

                    if (customBtns.Length > 0)
                    {
                        this.AddCustomButton(customBtns, fldName, false);
                    }
                }

                // The child's add-attachment request is forwarded through RequestAddAttachments.
                // This line sits after the layout inside the try, so an earlier exception leaves
                // the control without the subscription.
                ctrlAtt._RequestAddAttachments += RequestAddAttachments;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Relays a child ctrlAttach request to this control's own subscribers. documentsAdded is
        /// passed by ref, so a value set by a subscriber reaches the child. With no subscribers,
        /// the value is left unchanged.
        /// </summary>
        private void RequestAddAttachments(ref bool documentsAdded, string parentKeyID, string parentTable)
        {
            if (_RequestAddAttachmentsEvent != null)
                _RequestAddAttachmentsEvent(ref documentsAdded, parentKeyID, parentTable);
        }

        /// <summary>
        /// Places a ctrlLinks list at the full rowHeight with a transparent background. Unlike the
        /// other builders, it takes no custom-button string.
        /// </summary>
        private void AddLinkList(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr)
        {
            ctrlLinks ctrlLinkL = new ctrlLinks();

            try
            {
                Panel1.Controls.Add(ctrlLinkL);

                checked
                {
                    {
                        var withBlock = ctrlLinkL;
                        withBlock.Name = fldName;
                        withBlock.Height = rowHeight;
                        withBlock.Width = fldWidth;
                        withBlock.Top = topPosition;
                        withBlock.Left = leftPosition;
                        withBlock.TabStop = true;
                        withBlock.TabIndex = tabCtr;
                        withBlock.ForeColor = Color.Black;
                        withBlock.BackColor = Color.Transparent;
                        withBlock.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                        withBlock.Tag = "";
                        withBlock.Visible = true;
                        int ctrlRight = withBlock.Left + withBlock.Width;
                        if (ctrlRight > this.LastCtrlRight)
                        {
                            LastCtrlRight = ctrlRight;
                        }
                    }
                }

                // Button clicks inside the link list come back through LinkListButtonClick before
                // reaching this control's subscribers.
                ctrlLinkL._RequestLinkListButtonClick += LinkListButtonClick;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// A link-list button click is passed on only while _isPageModeNone is true. In any other
        /// page mode it is dropped without raising the event.
        /// </summary>
        private void LinkListButtonClick(string fieldName, string buttonText, string selectedValue)
        {
            if (_isPageModeNone)
            {
                if (_RequestLinkListButtonClickEvent != null)
                    _RequestLinkListButtonClickEvent(fieldName, buttonText, selectedValue);
            }
        }

        /// <summary>
        /// An empty field name is ignored. The control found under that name must be a ctrlLinks:
        /// the cast has no type check, so another control type throws InvalidCastException, which
        /// is logged.
        /// </summary>
        internal void LinkListAddValue(string ctrlFieldName, string listValue)
        {
            try
            {
                if (ctrlFieldName.Length > 0)
                {
                    Control ctrl = FindMyControl(ctrlFieldName);

                    if (ctrl != null)
                    {
                        ((ctrlLinks)ctrl).AddValueToList(listValue);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Same lookup and precondition as LinkListAddValue, but edits an existing value in the
        /// list.
        /// </summary>
        internal void LinkListEditValue(string ctrlFieldName, string listValue)
        {
            try
            {
                if (ctrlFieldName.Length > 0)
                {
                    Control ctrl = FindMyControl(ctrlFieldName);

                    if (ctrl != null)
                    {
                        ((ctrlLinks)ctrl).EditValueInList(listValue);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Same lookup and precondition as LinkListAddValue, but removes the value from the list.
        /// </summary>
        internal void LinkListDeleteValue(string ctrlFieldName, string listValue)
        {
            try
            {
                if (ctrlFieldName.Length > 0)
                {
                    Control ctrl = FindMyControl(ctrlFieldName);

                    if (ctrl != null)
                    {
                        ((ctrlLinks)ctrl).RemoveValueFromList(listValue);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Fills a link list from one column of a table. The table is passed on by ref to
        /// ctrlLinks.FillList, and the cast requires the named control to be a ctrlLinks.
        /// </summary>
        internal void FillCtrlLinkList(ref DataTable dtTbl, string ctrlFieldName, string columnName)
        {
            try
            {
                if (ctrlFieldName.Length > 0)
                {
                    Control ctrl = FindMyControl(ctrlFieldName);

                    if (ctrl != null)
                    {
                        ((ctrlLinks)ctrl).FillList(ref dtTbl, columnName);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Unlike the DataTable overload, this checks the type first, so a name that belongs to
        /// another control type is skipped without an exception.
        /// </summary>
        internal void FillCtrlLinkList(ArrayList itmList, string ctrlFieldName)
        {
            try
            {
                if (ctrlFieldName.Length > 0)
                {
                    Control ctrl = FindMyControl(ctrlFieldName);

                    if (ctrl != null)
                    {
                        if (ctrl is ctrlLinks)
                        {
                            ((ctrlLinks)ctrl).FillList(itmList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Creates a RichTextBox with its own three-item context menu in place of the built-in
        /// shortcuts. The menu's Name carries the field name, and its handlers use that name to
        /// find the box again.
        /// </summary>
        private void AddRichTextBox(string ctrlType, string fldType, string fldName, string fldFormat, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns)
        {
            RichTextBox rtbFld = new RichTextBox();
            ContextMenu ctmMenu = null;

            try
            {
                Panel1.Controls.Add(rtbFld);

                RichTextBox rt = rtbFld;
                rt.Multiline = true;
                rt.AcceptsTab = true;
                rt.WordWrap = true;
                // ShortcutsEnabled is off, so copying and pasting go through the menu items wired
                // below.
                rt.ShortcutsEnabled = false;
                ctmMenu = new ContextMenu();

                {
                    var cm = ctmMenu;
                    cm.MenuItems.Add("Paste");
                    cm.MenuItems.Add("Copy Formatted Text");
                    cm.MenuItems.Add("Copy Text Only");
                    // The " MENU" suffix is stripped by the menu handlers to recover the field
                    // name. A field name must therefore not itself contain " MENU".
                    cm.Name = fldName + " MENU";
                    rt.ContextMenu = ctmMenu;
                }

                rt.Name = fldName;

                rt.Width = fldWidth;
                rt.Top = topPosition;
                rt.Left = leftPosition;

                rt.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                rt.ForeColor = Color.Black;
                rt.BorderStyle = BorderStyle.Fixed3D;
                rt.BackColor = Color.White;
                rt.ScrollBars = RichTextBoxScrollBars.Vertical;
                rt.TabStop = true;
                rt.TabIndex = tabCtr;
                rt.Height = rowHeight;

                rt.Visible = true;

                rtbFld.DoubleClick += OpenRTFEditor;
                // Handlers are wired by item index, so they depend on the order of the Add calls
                // above: 0 Paste, 1 formatted copy, 2 plain copy.
                ctmMenu.MenuItems[0].Click += RichTextBoxPaste;
                ctmMenu.MenuItems[1].Click += RichTextBoxCopyRTFText;
                ctmMenu.MenuItems[2].Click += RichTextBoxCopyText;

                checked
                {
                    // Checked arithmetic, so an overflowing right edge throws and is logged.
                    int ctrlRight = rt.Left + rt.Width;
                    if (ctrlRight > this.LastCtrlRight)
                    {
                        this.LastCtrlRight = ctrlRight;
                    }
                }

                rt = null;

                if (customBtns.Length > 0)
                {
                    this.AddCustomButton(customBtns, fldName, false);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Creates a section header label. An optional "-@" suffix in lblText sets weight, border,
        /// background and alignment. Without that suffix the label is bold, bordered, light gray
        /// and centred.
        /// </summary>
        private void AddSectionLabel(int fldIdx, string lblText, int rowHeight, int lblWidth, int topPosition, int leftPosition)
        {
            string sectPos = "";
            FontStyle sectFontWeight = FontStyle.Bold;
            bool sectTopBorder = true;
            Color sectBackColor = Color.LightGray;

            try
            {
                if (lblText.Contains("-@"))
                {
                    // The style code is taken from the last "-@" to the end and then removed from
                    // the text. Example: "Details-@byyr" gives the text "Details" and the code
                    // "byyr". The code needs at least three characters after "-@"; otherwise
                    // Substring throws, the error is logged and no label is created.
                    var secText = lblText.Substring(lblText.LastIndexOf("-@"));
                    lblText = lblText.Replace(secText, "");
                    secText = secText.Replace("-@", "").ToLower();
                    // format is -@b[B/I/N][Y/N][W/G/Y/N][L/R/C]
                    sectPos = secText.Substring(0, 1);
                    // The code is lowercased first, so "B" and "b" both mean bold. "i" means
                    // italic, and any other character means regular.
                    sectFontWeight = Operators.CompareString(sectPos, "b", false) == 0 ? FontStyle.Bold : Operators.CompareString(sectPos, "i", false) == 0 ? FontStyle.Italic : FontStyle.Regular;
                    sectPos = secText.Substring(1, 1);
                    // Only "y" turns on the single-line border; any other character leaves the
                    // label without one.
                    sectTopBorder = Operators.CompareString(sectPos, "y", false) == 0;
                    // "w", "g" and "y" choose white, light gray or light yellow. Any other
                    // character gives a transparent background.
                    switch (secText.Substring(2, 1) ?? "")
                    {
                        case "w":
                            {
                                sectBackColor = Color.White;
                                break;
                            }

                        case "g":
                            {
                                sectBackColor = Color.LightGray;
                                break;
                            }

                        case "y":
                            {
                                sectBackColor = Color.LightYellow;
                                break;
                            }

                        default:
                            {
                                sectBackColor = Color.Transparent;
                                break;
                            }
                    }
                    // The optional fourth character chooses alignment. sectPos is reused to hold
                    // it, and it stays "" when the code has only three characters. For "byyr" this
                    // gives "r", so the text is right-aligned.
                    if (secText.Length > 3)
                    {
                        sectPos = secText.Substring(3, 1);
                    }
                    else
                    {
                        sectPos = "";
                    }
                }

                var label = new Label();
                this.Panel1.Controls.Add(label);

                {
                    var lbl = label;
                    // The name uses fldIdx, not a field name, so each section label is unique by
                    // index.
                    lbl.Name = "lblHelp_" + Conversions.ToString(fldIdx);
                    lbl.AutoSize = false;
                    lbl.Text = lblText;
                    // The label is placed 4 pixels below topPosition and is 2 pixels shorter than
                    // rowHeight.
                    lbl.Top = checked(topPosition + 4);
                    lbl.Left = leftPosition;
                    lbl.Height = checked(rowHeight - 2);
                    lbl.Width = lblWidth;
                    lbl.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                    // "l" aligns left and "r" aligns right. Anything else, including an empty
                    // value when no suffix was given, centres the text.
                    if (Operators.CompareString(sectPos, "l", false) == 0)
                    {
                        lbl.TextAlign = ContentAlignment.MiddleLeft;
                    }
                    else if (Operators.CompareString(sectPos, "r", false) == 0)
                    {
                        lbl.TextAlign = ContentAlignment.MiddleRight;
                    }
                    else
                    {
                        lbl.TextAlign = ContentAlignment.MiddleCenter;
                    }
                    if (sectTopBorder)
                    {
                        lbl.BorderStyle = BorderStyle.FixedSingle;
                    }
                    else
                    {
                        lbl.BorderStyle = BorderStyle.None;
                    }
                    lbl.BackColor = sectBackColor;
                    lbl.ForeColor = Color.Black;
                    lbl.Font = new Font(this.Font.Name, this.Font.Size, sectFontWeight);
                    // With UseMnemonic off, an "&" in the section text is shown literally instead
                    // of marking an access key.
                    lbl.UseMnemonic = false;
                    lbl.Visible = true;
                    lbl = null;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Changes the text of the label built by AddLabelNew for a field. Controls.Find searches
        /// nested containers too, and only the first match is changed. An unknown field returns
        /// without any change.
        /// </summary>
        internal void SetLabelText(string fieldName, string labelText)
        {
            string @lbl = "lbl" + fieldName;

            try
            {
                Control[] c = Panel1.Controls.Find(@lbl, true);
                if (c is null || c.Length == 0)
                    return;
                c[0].Text = labelText;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }

        }

        /// <summary>
        /// Creates an auto-sized field label named "lbl" + fldName, placed 2 pixels below
        /// topPosition with a transparent background. SetLabelText finds it again by that name.
        /// </summary>
        private void AddLabelNew(string fldName, string lblText, int topPosition, int leftPosition, bool isAlertLabel)
        {
            var label = new Label();
            try
            {
                this.Panel1.Controls.Add(label);

                {
                    var lbl = label;
                    lbl.Name = "lbl" + fldName;
                    lbl.AutoSize = true;
                    lbl.Text = lblText;
                    lbl.Top = checked(topPosition + 2);
                    lbl.Left = leftPosition;
                    lbl.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                    lbl.TextAlign = ContentAlignment.TopLeft;
                    lbl.BorderStyle = BorderStyle.None;
                    lbl.BackColor = Color.Transparent;
                    lbl.ForeColor = Color.Black;
                    // Alert labels are red and bold. The required-field test below can replace the
                    // font, but it keeps bold whenever it replaces the font on an alert label.
                    if (isAlertLabel)
                    {
                        lbl.ForeColor = Color.Red;
                        lbl.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold);
                    }
                    // The non-short-circuit "&" also checks the list when bold is off. When the
                    // list holds the field and bold is on, the font is bold; otherwise, unless
                    // it is an alert label, it is set to regular.
                    if (_requiredFieldsBold & _requiredFields.Contains(fldName))
                    {
                        lbl.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold);
                    }
                    else if (!isAlertLabel)
                    {
                        lbl.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Regular);
                    }
                    lbl.Visible = true;
                    lbl = null;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Paste handler for the first rich text menu item. The clicked MenuItem's parent menu
        /// name, minus " MENU", gives the field name, which is then used to find the RichTextBox.
        /// </summary>
        private void RichTextBoxPaste(System.Object sender, System.EventArgs e)
        {
            MenuItem mnu = (MenuItem)sender;

            try
            {
                if (mnu is null)
                {
                    return;
                }
                ContextMenu cm = (ContextMenu)mnu.Parent;

                if (cm is null)
                {
                    return;
                }
                string fldName = cm.Name;
                // Replace removes " MENU" wherever it appears, and Trim removes surrounding
                // spaces. Example: "Notes MENU" becomes "Notes".
                fldName = fldName.Replace(" MENU", "").Trim();

                Control fld = this.FindMyControl(fldName);

                if (fld is null)
                {
                    return;
                }

                // The cast requires the found control to be a RichTextBox; any other type throws
                // and is logged.
                RichTextBox rt = (RichTextBox)fld;

                // "&" binds tighter than "&&", so this reads as rt is object && (!ReadOnly &
                // Enabled). Pasting happens only into an editable, enabled box.
                if (rt is object && !rt.ReadOnly & rt.Enabled)
                {
                    rt.Paste();
                }

                fld = null;

                mnu = null;
                cm = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Handler for the formatted-copy menu item. It finds the box the same way as
        /// RichTextBoxPaste, then puts the box's RTF markup on the clipboard in the Rtf format, so
        /// RTF-aware targets keep the formatting.
        /// </summary>
        private void RichTextBoxCopyRTFText(System.Object sender, System.EventArgs e)
        {
            MenuItem mnu = (MenuItem)sender;

            try
            {
                if (mnu is null)
                {
                    return;
                }
                ContextMenu cm = (ContextMenu)mnu.Parent;

                if (cm is null)
                {
                    return;
                }

                string fldName = cm.Name;
                fldName = fldName.Replace(" MENU", "").Trim();

                Control fld = this.FindMyControl(fldName);

                if (fld is null)
                {
                    return;
                }

                RichTextBox rt = (RichTextBox)fld;

                if (rt is object)
                {
                    // This copies the whole document's RTF, not the current selection. It works
                    // even when the box is read-only or disabled.
                    Clipboard.SetData(DataFormats.Rtf, rt.Rtf);
                }

                fld = null;

                mnu = null;
                cm = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var exp = ex;
                gLogs.WriteToLog(ref exp, true, "");
                ProjectData.ClearProjectError();
            }
        }
    }
}
