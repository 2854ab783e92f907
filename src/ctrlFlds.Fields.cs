using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The form builder's own controls and state, and the members that InitializeFieldControl,
    /// AddTextBox and AddRichTextBox call. Field events reach the table object (_tableObject) as
    /// RunToolsOption calls.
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

        internal Panel Panel1;
        internal Panel pnlHidden;
        internal Button btnBrowse;
        internal Button btnCustomSm;
        internal Button btnCustomFront;
        internal Button btnColor;
        internal Button btnPwd;
        internal Button btnAll;
        internal Button btnAttPreview;
        internal Button btnOpts;
        internal ContextMenuStrip mnuOpts;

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
        internal bool _isLoaded = false;
        internal bool _isPageModeNone = false;

        /// <summary>
        /// The table object that the field events are reported to.
        /// </summary>
        internal objTbl _tableObject = null;

        // Set while a row is loaded into the controls, so that loading reports no field changes.
        private bool _isLoadingRow = false;

        internal string _firstVisibleField
        {
            get { return _visFlds != null && _visFlds.Count > 0 ? _visFlds[0] : ""; }
        }

        public ctrlFlds()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Panel1 = new Panel { Name = "Panel1", AutoScroll = true };
            pnlHidden = new Panel { Name = "pnlHidden", Visible = false };
            mnuOpts = new ContextMenuStrip();

            // Templates: the field buttons copy their size and picture (blank placeholders).
            btnBrowse = NewTemplateButton("btnBrowse");
            btnCustomSm = NewTemplateButton("btnCustomSm");
            btnCustomFront = NewTemplateButton("btnCustomFront");
            btnColor = NewTemplateButton("btnColor");
            btnPwd = NewTemplateButton("btnPwd");
            btnAll = NewTemplateButton("btnAll");
            btnAttPreview = NewTemplateButton("btnAttPreview");
            btnAttPreview.Size = new Size(96, 22);
            btnOpts = NewTemplateButton("btnOpts");
            btnOpts.Text = "Options";
            btnOpts.Size = new Size(80, 24);
            btnOpts.Visible = false;
            btnOpts.Click += (s, e) => mnuOpts.Show(btnOpts, 0, btnOpts.Height);

            // The panel follows the control's size at once (not at the next layout), since
            // InitializeFieldControl reads its width right after setting the control's.
            SizeChanged += (s, e) => Panel1.Size = ClientSize;
            Panel1.Controls.Add(btnOpts);
            Controls.Add(Panel1);
            Controls.Add(pnlHidden);
            Font = new Font("Arial", 9f, FontStyle.Regular);
            Name = "ctrlFlds";
        }

        private static Button NewTemplateButton(string name)
        {
            return new Button { Name = name, Size = new Size(23, 22), Image = new Bitmap(16, 16), TabStop = false };
        }

        #region "Field values"

        /// <summary>
        /// The field's control on the form, or its hidden box for a field that is not shown.
        /// </summary>
        internal Control FindMyControl(string fldName)
        {
            if (string.IsNullOrEmpty(fldName)) return null;
            Control[] found = Panel1.Controls.Find(fldName, false);
            if (found.Length == 0) found = pnlHidden.Controls.Find(fldName, false);
            return found.Length > 0 ? found[0] : null;
        }

        internal void SelectControlByFieldName(string fldName)
        {
            Control ctrl = FindMyControl(fldName);
            if (ctrl != null && ctrl.CanSelect) ctrl.Select();
        }

        internal void FillComboListBox(ArrayList listItems, string fldName, bool noDuplicates, bool blankFirst)
        {
            try
            {
                Control ctrl = FindMyControl(fldName);
                if (listItems == null || !(ctrl is ComboBox || ctrl is ListBox)) return;

                // The value shown stays as it was; only the choices are replaced.
                string current = GetFieldValue(fldName);
                IList items = ctrl is ComboBox ? (IList)((ComboBox)ctrl).Items : ((ListBox)ctrl).Items;
                bool wasLoading = _isLoadingRow;
                _isLoadingRow = true;
                items.Clear();
                if (blankFirst) items.Add("");
                foreach (object item in listItems)
                {
                    if (noDuplicates && items.Contains(item.ToString())) continue;
                    items.Add(item.ToString());
                }
                SetFieldValue(current, fldName, "");
                _isLoadingRow = wasLoading;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// The field's value as text: a check box gives "Yes" or "No"; a list the pipe list of its
        /// ticked or selected items; a rich text box its RTF, so the formatting is kept. A link or
        /// attachment list gives its pipe list as its text.
        /// </summary>
        internal string GetFieldValue(string fldName)
        {
            Control ctrl = FindMyControl(fldName);
            if (ctrl is CheckBox) return ((CheckBox)ctrl).Checked ? "Yes" : "No";
            if (ctrl is ListBox) return ListBoxValue((ListBox)ctrl);
            // An empty box still has RTF; it counts as empty.
            if (ctrl is RichTextBox) return ((RichTextBox)ctrl).TextLength == 0 ? "" : ((RichTextBox)ctrl).Rtf;
            if (ctrl is PictureBox || ctrl == null) return "";
            return ctrl.Text;
        }

        /// <summary>
        /// Shows the value in the field's control, formatted by the field's format; displayValue is
        /// not used by the program's callers, which pass "".
        /// </summary>
        internal void SetFieldValue(string fieldValue, string fldName, string displayValue)
        {
            Control ctrl = FindMyControl(fldName);
            if (ctrl is CheckBox)
            {
                ((CheckBox)ctrl).Checked = fieldValue == "Yes";
            }
            else if (ctrl is TextBox)
            {
                ctrl.Text = FormatFieldText(fieldValue, ctrl.AccessibleDescription);
            }
            else if (ctrl is ListBox)
            {
                ShowListBoxValue((ListBox)ctrl, fieldValue);
            }
            else if (ctrl is RichTextBox)
            {
                SetRichText((RichTextBox)ctrl, fieldValue);
            }
            else if (ctrl != null && !(ctrl is PictureBox))
            {
                ctrl.Text = fieldValue;
            }
        }

        /// <summary>
        /// Loads a row into the controls, without reporting field changes.
        /// </summary>
        internal void LoadDataRow(DataRow dRow)
        {
            _isLoadingRow = true;
            try
            {
                foreach (DataColumn col in dRow.Table.Columns)
                {
                    object value = dRow[col];
                    if (FindMyControl(col.ColumnName) is PictureBox)
                    {
                        SetPicture((PictureBox)FindMyControl(col.ColumnName), value as byte[]);
                    }
                    else
                    {
                        SetFieldValue(value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture), col.ColumnName, "");
                    }
                }
            }
            finally
            {
                _isLoadingRow = false;
            }
        }

        /// <summary>
        /// Reads the controls back into the row. A number field that holds no number is named to
        /// the user when promptUser is true, and the row is not read.
        /// </summary>
        internal bool ReadDataRow(ref DataRow dRow, bool promptUser)
        {
            foreach (DataColumn col in dRow.Table.Columns)
            {
                Control ctrl = FindMyControl(col.ColumnName);
                if (ctrl == null) continue;

                if (ctrl is PictureBox)
                {
                    dRow[col] = ctrl.Tag is byte[] ? ctrl.Tag : (object)DBNull.Value;
                    continue;
                }

                string text = GetFieldValue(col.ColumnName).Trim();
                if (col.DataType == typeof(string))
                {
                    dRow[col] = text;
                }
                else if (text.Length == 0)
                {
                    dRow[col] = DBNull.Value;
                }
                else if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out double number))
                {
                    dRow[col] = Convert.ChangeType(number, col.DataType, CultureInfo.InvariantCulture);
                }
                else
                {
                    if (promptUser)
                    {
                        Control label = Panel1.Controls["lbl" + col.ColumnName];
                        MessageBox.Show("Please enter a number for " + (label != null && label.Text.Length > 0 ? label.Text : col.ColumnName) + ".", "Please Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    SelectControlByFieldName(col.ColumnName);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Formats a value by the design's format: n0/n1/n2 numbers, c0/c2 currency, d a short date.
        /// Text that does not read as such is left as it is.
        /// </summary>
        internal static string FormatFieldText(string text, string fldFormat)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(fldFormat)) return text ?? "";
            switch (fldFormat)
            {
                case "n0":
                case "n1":
                case "n2":
                case "c0":
                case "c2":
                    if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out double number)
                        || double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                    {
                        return number.ToString(fldFormat.ToUpper(), CultureInfo.CurrentCulture);
                    }
                    return text;
                case "d":
                    return DateTime.TryParse(text, out DateTime day) ? day.ToString("d") : text;
                default:
                    return text;
            }
        }

        /// <summary>
        /// A checked list's value is its ticked items, a display-only list's all its items, any
        /// other list's its selected items.
        /// </summary>
        private static string ListBoxValue(ListBox lst)
        {
            IEnumerable items = lst is CheckedListBox ? ((CheckedListBox)lst).CheckedItems
                : lst.SelectionMode == SelectionMode.None ? (IEnumerable)lst.Items : lst.SelectedItems;
            var values = new List<string>();
            foreach (object item in items) values.Add(item.ToString());
            return string.Join("|", values);
        }

        /// <summary>
        /// Ticks or selects the items of the pipe list; a display-only list shows just them. A value
        /// that is not among the choices is added, so that saving the row again keeps it.
        /// </summary>
        private static void ShowListBoxValue(ListBox lst, string fieldValue)
        {
            var chk = lst as CheckedListBox;
            if (chk != null)
                foreach (int idx in new ArrayList(chk.CheckedIndices)) chk.SetItemChecked(idx, false);
            else if (lst.SelectionMode == SelectionMode.None)
                lst.Items.Clear();
            else
                lst.ClearSelected();

            foreach (string item in fieldValue.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int idx = lst.Items.IndexOf(item);
                if (idx < 0) idx = lst.Items.Add(item);
                if (chk != null) chk.SetItemChecked(idx, true);
                else if (lst.SelectionMode != SelectionMode.None) lst.SetSelected(idx, true);
            }
        }

        /// <summary>
        /// Shows RTF (plain text as it is). Mono reads the closing paragraph mark of RTF as one more
        /// line end, so a row saved and loaded again would gain an empty line each time; that line
        /// end is taken off.
        /// </summary>
        internal static void SetRichText(RichTextBox rt, string rtfText)
        {
            if (!rtfText.StartsWith(@"{\rtf"))
            {
                rt.Text = rtfText;
                return;
            }
            // Mono puts all the text in the box's own font when the box gets its window, which
            // would undo the formatting of a row loaded before the form is shown; so the window is
            // made first.
            if (!rt.IsHandleCreated)
            {
                IntPtr handle = rt.Handle;
            }
            rt.Rtf = rtfText;
            if (rt.Text.EndsWith("\n"))
            {
                rt.Select(rt.TextLength - 1, 1);
                rt.SelectedText = "";
            }
        }

        private void SetPicture(PictureBox pb, byte[] imageBytes)
        {
            pb.Tag = imageBytes;
            pb.Image = imageBytes == null ? null : Image.FromStream(new MemoryStream(imageBytes));
        }

        /// <summary>
        /// Reports a field event to the table object, with the open record's key.
        /// </summary>
        private void ReportToTable(string fldName, string buttonText, string fieldValue, clsProgs.MyCtrlActions ctrlAction)
        {
            if (_tableObject == null || _isLoadingRow) return;
            _tableObject.RunToolsOption(fldName, buttonText, fieldValue, (int)ctrlAction, GetFieldValue(mData.FLD_KEYID));
        }

        #endregion

        #region "Adding controls"

        private void AddComboBoxField(string fldName, int fldWidth, int topPosition, int leftPosition, int tabCtr, bool allowAdd, bool refreshList, bool noAddButton, bool customButton, bool ctrlIsInGroup)
        {
            var cbo = new ComboBox();
            try
            {
                Panel1.Controls.Add(cbo);
                cbo.Name = fldName;
                // A list that takes new values can be typed into; the others only choose.
                cbo.DropDownStyle = allowAdd || refreshList ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                cbo.Width = fldWidth;
                cbo.Top = topPosition;
                cbo.Left = leftPosition;
                cbo.TabIndex = tabCtr;
                cbo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                cbo.Font = Font;
                cbo.TextChanged += (s, e) => ReportToTable(fldName, "", cbo.Text, clsProgs.MyCtrlActions.cmboBoxSuperChange);

                if (refreshList)
                {
                    cbo.DropDown += (s, e) => ReportToTable(fldName, "", cbo.Text, clsProgs.MyCtrlActions.cmboBoxFillWRefresh);
                }

                if (refreshList && !noAddButton)
                {
                    // The small button beside the list adds the linked record, or edits the one
                    // chosen.
                    var btn = new Button { Name = "btnAdd" + fldName, TabStop = false, Size = btnCustomSm.Size, Image = btnCustomSm.Image, Text = "+" };
                    Panel1.Controls.Add(btn);
                    cbo.Width = fldWidth - (btn.Width + 2);
                    btn.Left = cbo.Left + cbo.Width + 2;
                    btn.Top = topPosition - 1;
                    btn.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    btn.Click += (s, e) => ReportToTable(fldName, "", cbo.Text, clsProgs.MyCtrlActions.addEditLinkedRecord);
                }

                if (customButton)
                {
                    var btn = new Button { Name = "btnCustom" + fldName, Tag = "", TabStop = false, Size = btnCustomSm.Size, Image = btnCustomSm.Image };
                    Panel1.Controls.Add(btn);
                    cbo.Width = fldWidth - (btn.Width + 2);
                    btn.Left = cbo.Left + cbo.Width + 2;
                    btn.Top = topPosition - 1;
                    btn.Click += ButtonCustomClick;
                }

                LastCtrlRight = Math.Max(LastCtrlRight, leftPosition + fldWidth);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void AddCheckBox(string fldName, string fldLabel, int fldWidth, int topPosition, int leftPosition, int tabCtr, string ctrlType)
        {
            var chk = new CheckBox();
            try
            {
                Panel1.Controls.Add(chk);
                chk.Name = fldName;
                chk.Text = fldLabel;
                chk.AutoSize = true;
                chk.Top = topPosition;
                chk.Left = leftPosition;
                chk.TabIndex = tabCtr;
                chk.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                chk.AutoCheck = !ctrlType.EndsWith("-ro");
                LastCtrlRight = Math.Max(LastCtrlRight, leftPosition + chk.Width);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// A picture kept in the field; the button beside it loads one from a file.
        /// </summary>
        private void AddImageFieldControl(ref int curTop, string fldName, string fldFormat, int rowHeight, int fldWidth, int leftPosition, int tabCtr, string customBtns)
        {
            var pb = new PictureBox();
            try
            {
                Panel1.Controls.Add(pb);
                pb.Name = fldName;
                pb.BorderStyle = BorderStyle.FixedSingle;
                pb.SizeMode = PictureBoxSizeMode.Zoom;
                pb.Top = curTop;
                pb.Left = leftPosition;
                pb.Height = rowHeight;
                pb.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                var btn = new Button { Name = "btnBrowse" + fldName, TabStop = true, TabIndex = tabCtr, Size = btnBrowse.Size, Image = btnBrowse.Image, Text = "..." };
                Panel1.Controls.Add(btn);
                pb.Width = fldWidth - (btn.Width + 2);
                btn.Left = pb.Left + pb.Width + 2;
                btn.Top = curTop;
                btn.Click += (s, e) =>
                {
                    using (var dlg = new OpenFileDialog { Filter = "Pictures|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All Files|*.*" })
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK) LoadPictureFile(fldName, dlg.FileName);
                    }
                };

                if (customBtns.Length > 0) AddCustomButton(customBtns, fldName, false);
                LastCtrlRight = Math.Max(LastCtrlRight, leftPosition + fldWidth);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        internal void LoadPictureFile(string fldName, string filePath)
        {
            try
            {
                SetPicture((PictureBox)FindMyControl(fldName), File.ReadAllBytes(filePath));
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("The picture could not be loaded:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        /// <summary>
        /// One button a design option, in a row above the fields; a click sends its text without
        /// the trailing "+" to the table object.
        /// </summary>
        private void AddOptionButtons(ref int curTop, int colWidth, int maxWidth, string optionBtns)
        {
            int left = _defaultLeft;
            foreach (string option in optionBtns.Split('|'))
            {
                string buttonText = option.TrimEnd('+');
                if (buttonText.Length == 0) continue;
                var btn = new Button { Name = "btnOption" + buttonText, Text = buttonText, AutoSize = true, Top = curTop, Left = left, TabStop = false };
                Panel1.Controls.Add(btn);
                btn.Click += (s, e) => ReportToTable("", buttonText, "", clsProgs.MyCtrlActions.itemMenuClickedOnForm);
                left = btn.Right + _defaultGap;
            }
            curTop += btnOpts.Height + _defaultGap + 4;
        }

        /// <summary>
        /// The design's buttons for a field, right of its control; each click is reported with its
        /// text.
        /// </summary>
        internal void AddCustomButton(string customBtns, string fldName, bool buttonInFront)
        {
            Control ctrl = FindMyControl(fldName);
            if (ctrl == null) return;
            int left = buttonInFront ? ctrl.Left : ctrl.Right + 2;
            // The field's own buttons at its right (browse, small custom, password) stay beside it.
            foreach (Control own in Panel1.Controls)
            {
                if (!buttonInFront && own.Name.StartsWith("btn") && own.Name.EndsWith(fldName) && own.Top == ctrl.Top - 1 && own.Left >= ctrl.Right) left = Math.Max(left, own.Right + 2);
            }
            foreach (string buttonText in customBtns.Split('|'))
            {
                if (buttonText.Length == 0) continue;
                var btn = new Button { Name = "btnCustom" + fldName, Tag = buttonText, Text = buttonText, AutoSize = true, Top = ctrl.Top - 1, TabStop = false };
                Panel1.Controls.Add(btn);
                if (buttonInFront)
                {
                    left -= btn.Width + 2;
                    btn.Left = left;
                }
                else
                {
                    btn.Left = left;
                    left = btn.Right + 2;
                }
                btn.Click += ButtonCustomClick;
                LastCtrlRight = Math.Max(LastCtrlRight, btn.Right);
            }
        }

        #endregion

        #region "Field handlers"

        private static string FieldNameOf(object sender, string prefix)
        {
            string name = ((Control)sender).Name;
            return name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
        }

        private void ButtonCustomClick(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            string fldName = FieldNameOf(sender, "btnCustom");
            string buttonText = btn.Tag is string && ((string)btn.Tag).Length > 1 ? (string)btn.Tag : btn.Text;
            ReportToTable(fldName, buttonText, GetFieldValue(fldName), clsProgs.MyCtrlActions.ctrlXtraCommand001);
        }

        private void ButtonColorClick(object sender, EventArgs e)
        {
            string fldName = FieldNameOf(sender, "btnColor");
            ReportToTable(fldName, "", GetFieldValue(fldName), clsProgs.MyCtrlActions.ctrlColor844331);
        }

        private void TextBoxLeave(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            tb.Text = FormatFieldText(tb.Text.Trim(), tb.AccessibleDescription);
        }

        /// <summary>
        /// Leaving the box accepts the completion that TextBoxLookupAutoType offered.
        /// </summary>
        private void TextBoxLostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectionLength = 0;
        }

        /// <summary>
        /// In a type-ahead field of the design, completes the typed text with the first value the
        /// table already holds that starts with it; the completion stays selected.
        /// </summary>
        private void TextBoxLookupAutoType(object sender, KeyEventArgs e)
        {
            var tb = (TextBox)sender;
            if (_tableObject == null || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || tb.Text.Length == 0) return;
            if (Array.IndexOf(_tableObject._typeAheadFields.Split('|'), tb.Name) < 0) return;

            string typed = tb.Text.Substring(0, tb.SelectionStart);
            foreach (object value in _tableObject.ReadFieldList(tb.Name, mData.FILTER_ACTIVE, ""))
            {
                if (value.ToString().StartsWith(typed, StringComparison.CurrentCultureIgnoreCase) && typed.Length > 0)
                {
                    tb.Text = typed + value.ToString().Substring(typed.Length);
                    tb.Select(typed.Length, tb.Text.Length - typed.Length);
                    return;
                }
            }
        }

        private void EnterToTabForwardKillBeep(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return && !((TextBox)sender).AcceptsReturn) e.Handled = true;
        }

        private void EnterToTabForward(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !((TextBox)sender).AcceptsReturn)
            {
                e.Handled = true;
                Panel1.SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        /// <summary>
        /// A right click in an empty box fills in the design's @DEFAULT value, or today for a date.
        /// </summary>
        private void DefaultValueAdd(object sender, MouseEventArgs e)
        {
            var tb = (TextBox)sender;
            if (e.Button != MouseButtons.Right || tb.ReadOnly || tb.Text.Length > 0 || _tableObject == null) return;

            string defaultValue = _tableObject.DefaultValue(tb.Name);
            if (defaultValue.Length > 0)
                tb.Text = defaultValue;
            else if (tb.AccessibleDescription == "d")
                tb.Text = DateTime.Today.ToString("d");
        }

        private void OpenCalculator(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            if (tb.ReadOnly) return;
            string result = dlgFieldEditor.Calculate(tb.Text);
            if (result != null) tb.Text = FormatFieldText(result, tb.AccessibleDescription);
        }

        private void OpenCalendar(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            if (tb.ReadOnly) return;
            DateTime? day = dlgFieldEditor.PickDate(tb.Text);
            if (day.HasValue) tb.Text = day.Value.ToString("d");
        }

        private void OpenTextEditor(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            Control label = Panel1.Controls["lbl" + tb.Name];
            string text = dlgFieldEditor.EditText(tb.Text, label != null ? label.Text : tb.Name, tb.ReadOnly);
            if (text != null) tb.Text = text;
        }

        private void OpenWebsite(object sender, EventArgs e)
        {
            string address = ((TextBox)sender).Text.Trim();
            if (address.Length > 0) gUtils.OpenWebSite(address);
        }

        private void SendEmail(object sender, EventArgs e)
        {
            string address = ((TextBox)sender).Text.Trim();
            if (address.Length > 0) gUtils.OpenWebSite("mailto:" + address);
        }

        #endregion

        #region "Text, password and rich text handlers"

        private void ButtonBrowse(object sender, EventArgs e)
        {
            try
            {
                Control ctrl = FindMyControl(FieldNameOf(sender, "btnBrowse"));
                if (ctrl == null) return;
                // The chooser starts in the folder of the file in the box, else in the user's own.
                string folder = ctrl.Text.Length > 0 ? Path.GetDirectoryName(ctrl.Text) : "";
                using (var dlg = new OpenFileDialog { Title = "Choose a File", CheckFileExists = true,
                    InitialDirectory = Directory.Exists(folder) ? folder : Environment.GetFolderPath(Environment.SpecialFolder.Personal) })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) ctrl.Text = dlg.FileName;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void ButtonTogglePasswordChar(object sender, EventArgs e)
        {
            var tb = FindMyControl(FieldNameOf(sender, "btnPwd")) as TextBox;
            if (tb == null) return;
            tb.PasswordChar = tb.PasswordChar == '*' ? '\0' : '*';
        }

        /// <summary>
        /// A multi-line box shows its text whatever its password character, and AddTextBox makes
        /// every box multi-line; so the password box is made single-line once it holds text.
        /// </summary>
        private void PasswordFieldTextChanged(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            if (tb.Multiline && tb.TextLength > 0) tb.Multiline = false;
        }

        private void ButtonPasswordCopyFieldText(object sender, EventArgs e)
        {
            try
            {
                string text = GetFieldValue(FieldNameOf(sender, "btnPwdC"));
                if (text.Length > 0) Clipboard.SetText(text);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void OpenRTFEditor(object sender, EventArgs e)
        {
            try
            {
                var rt = (RichTextBox)sender;
                Control label = Panel1.Controls["lbl" + rt.Name];
                string rtfText = dlgFieldEditor.EditRichText(rt.Rtf, label != null ? label.Text : rt.Name, rt.ReadOnly);
                if (rtfText != null) SetRichText(rt, rtfText);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void RichTextBoxCopyText(object sender, EventArgs e)
        {
            try
            {
                // The menu is named after its field (AddRichTextBox), which leads back to the box.
                string fldName = ((ContextMenu)((MenuItem)sender).Parent).Name.Replace(" MENU", "").Trim();
                var rt = FindMyControl(fldName) as RichTextBox;
                if (rt != null && rt.TextLength > 0) Clipboard.SetText(rt.Text);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion

        #region "Attachment preview"

        private Form _previewForm = null;

        /// <summary>
        /// The path in the field when it names a picture file that exists; else "".
        /// </summary>
        private string PictureFileOf(string fldName)
        {
            string path = GetFieldValue(fldName).Trim();
            string lower = path.ToLowerInvariant();
            bool isPicture = Array.Exists(new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp" }, ext => lower.EndsWith(ext));
            return isPicture && File.Exists(path) ? path : "";
        }

        /// <summary>
        /// Shows in a small window the picture of the attachment's image field, else the attached
        /// file when it is a picture. The preview button opens the window; a new file in the file
        /// field refreshes it while it is open.
        /// </summary>
        private void AttachmentImagePreview(object sender, EventArgs e)
        {
            try
            {
                bool isOpen = _previewForm != null && !_previewForm.IsDisposed;
                if (!(sender is Button) && !isOpen) return;

                if (!isOpen)
                {
                    _previewForm = new Form { Name = "dlgPreview", Text = "Preview Image", ClientSize = new Size(320, 240), FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent };
                    _previewForm.Controls.Add(new PictureBox { Name = "picPreview", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
                    // Mono leaves an owned window open when its owner closes.
                    Form preview = _previewForm;
                    ParentForm.FormClosed += (s, ev) =>
                    {
                        if (!preview.IsDisposed) preview.Close();
                    };
                }

                string picture = PictureFileOf(_attachFldImg);
                if (picture.Length == 0) picture = PictureFileOf(_attachFldFile);
                var pb = (PictureBox)_previewForm.Controls["picPreview"];
                if (pb.Image != null) pb.Image.Dispose();
                // Read from the bytes, so that the file is not held open.
                pb.Image = picture.Length > 0 ? Image.FromStream(new MemoryStream(File.ReadAllBytes(picture))) : null;
                if (!_previewForm.Visible) _previewForm.Show(ParentForm);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        private void AttachmentEnablePreviewButton(object sender, EventArgs e)
        {
            if (_btnPreview != null) _btnPreview.Enabled = PictureFileOf(_attachFldImg).Length > 0;
        }

        #endregion

        #region "Help, comment and list fields"

        /// <summary>
        /// A "?" button left of the field that shows its label and the heading of its section. The
        /// form calls this twice for a -hlp field; the second call finds the button there.
        /// </summary>
        private void AddHelpButton(string fldName, int leftPosition, int topPosition, int tabCtr)
        {
            try
            {
                if (Panel1.Controls.ContainsKey("btnHelp" + fldName)) return;
                var btn = new Button { Name = "btnHelp" + fldName, Text = "?", Size = btnCustomFront.Size, TabIndex = tabCtr, Top = topPosition - 1, Anchor = AnchorStyles.Top | AnchorStyles.Left };
                btn.Left = leftPosition - btn.Width - 2;
                Panel1.Controls.Add(btn);
                btn.Click += (s, e) =>
                {
                    int idx = _visFlds.IndexOf(fldName);
                    string label = idx >= 0 && _visLbls[idx].Length > 0 ? _visLbls[idx] : fldName;
                    string section = idx >= 0 ? _visSecs[idx] : "";
                    // The section heading's style suffix ("-@...") and row marks ("#") are not shown.
                    if (section.Contains("-@")) section = section.Substring(0, section.LastIndexOf("-@"));
                    string help = label + (section.Length > 0 ? "\r\n\r\n" + section.Replace("#", " ").Trim() : "");
                    MessageBox.Show(help, label, MessageBoxButtons.OK, MessageBoxIcon.Information);
                };
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// A button left of the field (left of its help button, when it has one) that adds a line
        /// with today's date and the comment the user types to the field's text.
        /// </summary>
        private void AddCommentButton(string fldName, int leftPosition, int topPosition, int tabCtr)
        {
            try
            {
                var btn = new Button { Name = "btnComment" + fldName, Text = "+", Size = btnCustomFront.Size, TabIndex = tabCtr, Top = topPosition - 1, Anchor = AnchorStyles.Top | AnchorStyles.Left };
                Control help = Panel1.Controls["btnHelp" + fldName];
                btn.Left = (help != null ? help.Left : leftPosition) - btn.Width - 2;
                Panel1.Controls.Add(btn);
                btn.Click += (s, e) =>
                {
                    var tb = FindMyControl(fldName) as TextBoxBase;
                    if (tb == null || tb.ReadOnly) return;
                    Control label = Panel1.Controls["lbl" + fldName];
                    string comment = dlgFieldEditor.EditText("", "Add a Comment: " + (label != null ? label.Text : fldName), false);
                    if (string.IsNullOrEmpty(comment) || comment.Trim().Length == 0) return;
                    // AppendText keeps the formatting of a rich text box.
                    tb.AppendText((tb.TextLength > 0 ? "\r\n" : "") + DateTime.Today.ToString("d") + " " + comment.Trim());
                };
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// A checked list: the field keeps the ticked items as a pipe list. A single-choice list
        /// (chklst-x, chklst-xx) keeps one ticked item.
        /// </summary>
        private void AddCheckedListbox(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns, bool multiSelect, bool ctrlIsInGroup)
        {
            var chk = new CheckedListBox();
            try
            {
                Panel1.Controls.Add(chk);
                chk.Name = fldName;
                chk.CheckOnClick = true;
                chk.IntegralHeight = false;
                chk.SetBounds(leftPosition, topPosition, fldWidth, rowHeight);
                chk.TabIndex = tabCtr;
                chk.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                chk.Font = Font;
                if (!multiSelect)
                {
                    chk.ItemCheck += (s, e) =>
                    {
                        if (e.NewValue != CheckState.Checked) return;
                        for (int i = 0; i < chk.Items.Count; i++)
                        {
                            if (i != e.Index && chk.GetItemChecked(i)) chk.SetItemChecked(i, false);
                        }
                    };
                }
                LastCtrlRight = Math.Max(LastCtrlRight, leftPosition + fldWidth);
                if (customBtns.Length > 0) AddCustomButton(customBtns, fldName, false);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// A list: multi-select keeps the selected items as a pipe list (-ns lists select one); a
        /// display-only list shows the field's items and selects none; a script list shows them as
        /// script, and lst-script-btn has a custom button beside it; selectAll adds a button that
        /// selects every item.
        /// </summary>
        private void AddListBox(string fldName, int rowHeight, int fldWidth, int topPosition, int leftPosition, int tabCtr, string customBtns, bool scriptOnly, bool scriptButton, bool displayOnly, bool multiSelect, bool ctrlIsInGroup, bool selectAll)
        {
            var lst = new ListBox();
            try
            {
                Panel1.Controls.Add(lst);
                lst.Name = fldName;
                lst.IntegralHeight = false;
                lst.SetBounds(leftPosition, topPosition, fldWidth, rowHeight);
                lst.TabIndex = tabCtr;
                lst.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                lst.Font = Font;
                // In a multi-select list a click picks or drops an item, as in a checked list.
                lst.SelectionMode = displayOnly ? SelectionMode.None : multiSelect ? SelectionMode.MultiSimple : SelectionMode.One;
                if (displayOnly)
                {
                    lst.BackColor = Color.WhiteSmoke;
                    lst.TabStop = false;
                }
                if (scriptOnly)
                {
                    lst.ForeColor = Color.MediumBlue;
                    lst.Font = new Font("Courier New", 9.0F, FontStyle.Regular);
                }

                // The buttons sit right of the list, one under the other.
                int btnTop = topPosition - 1;
                if (scriptButton)
                {
                    var btn = new Button { Name = "btnCustom" + fldName, Tag = "", TabStop = false, Size = btnCustomSm.Size, Image = btnCustomSm.Image };
                    Panel1.Controls.Add(btn);
                    lst.Width = fldWidth - (btn.Width + 2);
                    btn.Left = lst.Right + 2;
                    btn.Top = btnTop;
                    btnTop += btn.Height + 2;
                    btn.Click += ButtonCustomClick;
                }
                if (selectAll && lst.SelectionMode == SelectionMode.MultiSimple)
                {
                    var btn = new Button { Name = "btnAll" + fldName, TabStop = false, Size = btnAll.Size, Image = btnAll.Image };
                    Panel1.Controls.Add(btn);
                    lst.Width = fldWidth - (btn.Width + 2);
                    btn.Left = lst.Right + 2;
                    btn.Top = btnTop;
                    btn.Click += (s, e) =>
                    {
                        for (int i = 0; i < lst.Items.Count; i++) lst.SetSelected(i, true);
                    };
                }

                LastCtrlRight = Math.Max(LastCtrlRight, leftPosition + fldWidth);
                if (customBtns.Length > 0) AddCustomButton(customBtns, fldName, false);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion
    }
}
