using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    partial class ctrlFlds : System.Windows.Forms.UserControl
    {
        // clear the panel, then add the field values
        internal bool InitializeFieldControl(
            string fldNames,
            string fldLabels,
            string fldTypes,
            string fldLengths,
            string fldFormats,
            string fldRequired,
            string visible,
            string fldControls,
            string fldButtons,
            string fldWidths,
            string fldGroups,
            string fldSections,
            string optionBtns,
            int defaultColWidth,
            int defaultColWidth2, // if zero, then defaultColWidth will apply
            string column2Field
            )
        {
            string[] fN = fldNames.Split('|');
            string[] fL = fldLabels.Split('|');
            string[] fT = fldTypes.Split('|');
            string[] fE = fldLengths.Split('|');   // unused
            string[] fF = fldFormats.Split('|');
            string[] fR = fldRequired.Split('|');
            string[] fV = visible.Split('|');
            string[] fC = fldControls.Split('|');
            string[] fB = fldButtons.Split('|');
            string[] fW = fldWidths.Split('|');
            string[] fG = fldGroups.Split('|');
            string[] fS = fldSections.Split('|');
            bool tempInitializeFieldControl = false;
            string fontSizeType = gPrefs.PrefDisplaySetting;
            int mPanel1 = 0;
            bool addHelp = false;
            bool addComment = false;
            Font nFont = new Font(Panel1.Font.Name, Panel1.Font.Size, FontStyle.Regular);
            Font bFont = new Font(Panel1.Font.Name, Panel1.Font.Size, FontStyle.Bold);
            int labelLeft = _defaultLeft;
            int longestColLabel = 0;
            int longestBoldColLabel = 0;
            int boldWidth = 0;
            int maxWidth = 0;
            int groupLeft = 0;
            int fullCtrlWidth = 0;
            int colWidth = 0;
            int maxTop = 0;
            int maxBtnTop = 0;
            int curTop2 = 0;
            int curTop = _defaultTop;
            int helpOrder = -1;         // for button tab order
            int buttonTop = 0;
            int writeFldIndex = -1;
            int writeFldTop = 0;
            int columnWidth = 0;
            int column2FldIndex = 0;

            bool runningColumn2 = false;

            try
            {
                LastCtrlRight = 0;

                this.DoubleBuffered = true;

                this.BackColor = Color.Transparent;

                if (Operators.CompareString(fontSizeType, "150%", false) == 0)
                {
                    Panel1.Font = new Font(Panel1.Font.Name, Panel1.Font.Size - 2, FontStyle.Regular);
                }
                else if (Operators.CompareString(fontSizeType, "125%", false) == 0)
                {
                    // drop font size one point to compensate for 125% scaling
                    Panel1.Font = new Font(Panel1.Font.Name, Panel1.Font.Size - 1, FontStyle.Regular);
                }

                Panel parentPanel;
                parentPanel = Panel1;

                parentPanel.BackColor = Color.Transparent;

                parentPanel.AutoScroll = true;
                parentPanel.AutoScrollMargin = new Size(10, 10);
                parentPanel.Visible = false;

                ClearPanels();

                _visFlds = new List<string>();
                _visLbls = new List<string>();
                _visSecs = new List<string>();

                runningColumn2 = false;

                int loopTo = fN.GetUpperBound(0);
                for (int i = 0, loopTo1 = loopTo; i <= loopTo1; i++)
                {
                    if (column2Field.Length > 0 && Operators.CompareString(fN[i], column2Field, false) == 0)
                    {
                        runningColumn2 = true;
                        column2FldIndex = i;
                    }

                    // check for attachment field-related
                    switch (fF[i] ?? "")
                    {
                        case "attach":
                            {
                                _attachFld = fN[i];
                                break;
                            }
                        case "attachfile":
                            {
                                _attachFldFile = fN[i];
                                break;
                            }
                        case "attachcomp":
                            {
                                _attachFldComp = fN[i];
                                break;
                            }
                        case "attachimg":
                            {
                                _attachFldImg = fN[i];
                                break;
                            }

                        case "image-m":
                            {
                                writeFldIndex = i;
                                break;
                            }
                    }

                    // find the longest label length on the left hand side
                    // if there's a column2Field, then find the longest length of each column
                    if (Operators.CompareString(fV[i], "x", false) == 0 & !fC[i].Contains("chktxt"))
                    {
                        int labelWidth = (Operators.CompareString(fR[i], "x", false) != 0) ? gText.MeasureTextLength(fL[i], nFont) : gText.MeasureTextLength(fL[i], bFont);
                        int btnAdd = 0;
                        if (fC[i].Contains("-lbtn") | fC[i].Contains("-lbtn+") | fC[i].Contains("-hlp") | fC[i].Contains("-clr") | fC[i].Contains("-cmt"))
                        {
                            // -cmt buttons add to the default help/lookup button width
                            btnAdd = btnCustomFront.Width + 4;
                        }
                        if (btnAdd == 1)
                        {
                            btnAdd = btnCustomFront.Width + 4;
                        }
                        labelWidth += btnAdd;
                        if (runningColumn2)
                        {
                            if (labelWidth > longestColLabel)
                            {
                                longestColLabel = labelWidth;
                            }
                        }
                        else
                        {
                            if (labelWidth > longestBoldColLabel)
                            {
                                longestBoldColLabel = labelWidth;
                            }
                        }
                    }
                }

                boldWidth = labelLeft + longestBoldColLabel + 16;
                maxWidth = boldWidth;
                colWidth = defaultColWidth;
                if (Width < colWidth + boldWidth + 15)
                {
                    Width = colWidth + boldWidth + 15;
                }
                _minCtrlWidth = Panel1.Width - (boldWidth + 15);

                _requiredFields.Clear();

                btnOpts.Visible = false;

                if (optionBtns.Length > 0)
                {
                    AddOptionButtons(ref curTop, colWidth, maxWidth, optionBtns);
                    curTop2 = curTop;
                }
                else
                {
                    curTop2 = _defaultTop;
                }

                runningColumn2 = false;
                int loopTo2 = fN.GetUpperBound(0);
                for (int i = 0, loopTo3 = loopTo2; i <= loopTo3; i++)
                {
                    if (fR[i].Length > 0)
                    {
                        _requiredFields.Add(fN[i]);
                    }

                    maxWidth = boldWidth; // allows for bold field name label on the left

                    string showCtrl = fC[i];

                    if (Operators.CompareString(fV[i], "x", false) == 0)
                    {
                        _visFlds.Add(fN[i]);
                        _visLbls.Add(fL[i]);
                        _visSecs.Add(fS[i]);

                        if (column2Field.Length > 0 && Operators.CompareString(column2Field, fN[i], false) == 0)
                        {
                            mPanel1 = maxTop;
                            runningColumn2 = true;
                            curTop = curTop2;
                            labelLeft = maxWidth + _minCtrlWidth + 24;
                            maxWidth = longestColLabel;
                            maxWidth = labelLeft + (maxWidth + 16);
                            boldWidth = maxWidth;
                            if (defaultColWidth2 == 0)
                            {
                                defaultColWidth2 = defaultColWidth;
                            }

                            colWidth = defaultColWidth2;

                            if (Width < colWidth + maxWidth + 15)
                            {
                                Width = colWidth + maxWidth + 15;
                            }
                            _minCtrlWidth = Panel1.Width - (maxWidth + 15);
                        }

                        if (fS[i].Length > 0)
                        {
                            columnWidth = colWidth;

                            if (Versioned.IsNumeric(fW[i]))
                            {
                                if (Conversions.ToDouble(fW[i]) > 0.95d)
                                {
                                    columnWidth = colWidth;
                                }
                                else
                                {
                                    columnWidth = i < fW.GetUpperBound(0) && Versioned.IsNumeric(fW[i + 1]) && Conversions.ToDouble(fW[i + 1]) > Conversions.ToDouble(fW[i]) ? (int)Math.Round(colWidth * Conversions.ToDouble(fW[i + 1])) : (int)Math.Round(colWidth * Conversions.ToDouble(fW[i]));
                                    int j = 0;
                                    if (runningColumn2)
                                        j = column2FldIndex;
                                    int loopTo4 = fN.GetUpperBound(0);
                                    for (int k = j; k <= loopTo4; k++)
                                    {
                                        if (column2Field.Length > 0 && Operators.CompareString(fN[k], column2Field, false) == 0 && !runningColumn2)
                                            break;
                                        if ((Operators.CompareString(fV[k], "x", false) == 0) && Operators.CompareString(fW[k], "1", false) == 0 | fW[k].StartsWith("1."))
                                        {
                                            columnWidth = colWidth;
                                            break;
                                        }
                                    }
                                }
                            }

                            string[] fSparsed = null;
                            fSparsed = new string[] { "" }; 
                            if (fS[i].Contains("#"))
                            {
                                fSparsed = fS[i].Split('#');
                            }
                            else
                            {
                                // split a single section label into rows
                                string firstLabelString = fS[i];
                                string labelTag = "-@byg";
                                if (firstLabelString.Contains("-@"))
                                {
                                    labelTag = firstLabelString.Substring(firstLabelString.LastIndexOf("-@"));
                                }
                                fSparsed = SplitLabelIntoRows(firstLabelString, _minCtrlWidth, labelTag);
                            }

                            // see if any of the section labels is wider than the column;
                            // if so, then match widths
                            if (columnWidth < colWidth)
                            {
                                foreach (string fLab in fSparsed)
                                {
                                    int subLabelWidth = gText.MeasureTextLength(fLab, Font);
                                    if (subLabelWidth > columnWidth)
                                    {
                                        columnWidth = subLabelWidth;
                                    }
                                }

                            }

                            foreach (string fLab in fSparsed)
                            {
                                AddSectionLabel(i, fLab, _defaultHt, columnWidth, curTop, maxWidth);
                                curTop += _defaultHt + 2;
                            }
                            curTop += _defaultGap + 4;

                            fSparsed = null;
                        }

                        fullCtrlWidth = _minCtrlWidth;
                        int ctrlWidth = fullCtrlWidth;

                        if (!showCtrl.Contains("chktxt"))
                        {
                            if (Versioned.IsNumeric(fW[i]))
                            {
                                ctrlWidth = Conversions.ToDouble(fW[i]) > 0.95d ? fullCtrlWidth : (int)Math.Round(colWidth * Conversions.ToDouble(fW[i]));
                            }
                            // the attachment field's label; the other fields' labels are added below
                            if (fL[i].Length > 0 & Operators.CompareString(showCtrl, "txt", false) == 0 & Operators.CompareString(fF[i], "attach", false) == 0)
                            {
                                bool colorLabel = Operators.CompareString(fC[i], "txt-alert-ro", false) == 0;
                                AddLabelNew(fN[i], fL[i], curTop, labelLeft, colorLabel);
                            }
                            if (Operators.CompareString(showCtrl, "txt", false) == 0 & Operators.CompareString(fF[i], "attach", false) == 0)
                            {
                                System.Windows.Forms.Button ltmpButton = new System.Windows.Forms.Button();
                                Panel1.Controls.Add(ltmpButton);
                                ltmpButton.Name = "btnAttPrev";
                                ltmpButton.TabStop = false;
                                ltmpButton.Height = btnAttPreview.Height;
                                ltmpButton.Width = btnAttPreview.Width;
                                ltmpButton.Font = new Font(this.Font.Name, 8.25f, FontStyle.Regular);
                                ltmpButton.Text = "Preview Image";
                                ltmpButton.Top = curTop + 36;
                                ltmpButton.Left = labelLeft;
                                ltmpButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                                ltmpButton.BringToFront();
                                ltmpButton.FlatStyle = FlatStyle.Standard;
                                ltmpButton.Visible = true;
                                ltmpButton.Click += AttachmentImagePreview;
                                _btnPreview = ltmpButton;
                            }
                            else
                            {
                                if (fL[i].Length > 0)
                                {
                                    bool colorJustLabel = Operators.CompareString(fC[i], "txt-alert-ro", false) == 0;
                                    AddLabelNew(fN[i], fL[i], curTop, labelLeft, colorJustLabel);
                                }
                            }
                        }

                        double ctrlColWidth = 1;
                        if (Versioned.IsNumeric(fW[i]))
                        {
                            ctrlColWidth = Conversions.ToDouble(fW[i]);
                        }
                        
                        bool thisControlIsWide = false;

                        if (ctrlColWidth != 1)
                        {
                            thisControlIsWide = true;
                        }

                        // if there is a group tag, see if a wide control should be used
                        string splitTag = "";
                        if (fG[i].Length > 0)
                        {
                            thisControlIsWide = true; // force wide if there's a group tag
                            if (ctrlColWidth > 1) // custom width for a wide control overrides the group split
                            {
                                ctrlWidth = (int)Math.Round(colWidth * (ctrlColWidth - 1));
                            }
                            else
                            {
                                // split by the positive integer at end of group tag,
                                // which equals the number of controls in the tabbed columns

                                splitTag = fG[i].Replace("+","");

                                if (Versioned.IsNumeric(splitTag))
                                    ctrlWidth = (int)Math.Round((double)ctrlWidth / (Conversions.ToInteger(splitTag) + 1));
                            }
                        
                            groupLeft = maxWidth + ctrlWidth;
                            ctrlWidth -= 2;
                        }
                        else
                        {
                            for (int k = 1; k <= 19; k++)
                            {
                                if (k > i)
                                {
                                    break;
                                }
                                splitTag = fG[i - k].Replace("+", "");
                                if (Versioned.IsNumeric(splitTag))
                                {
                                    thisControlIsWide = true;
                                    if (Conversions.ToInteger(splitTag) >= k)
                                    {
                                        // see above about the wide or one-third widths...
                                        ctrlWidth = ctrlColWidth > 1 ? (int)Math.Round(colWidth * ((double)ctrlColWidth - 1)) : (int)Math.Round(ctrlWidth / (double)(Conversions.ToInteger(splitTag) + 1));
                                        curTop = buttonTop;
                                        maxWidth = groupLeft;
                                        groupLeft += ctrlWidth;
                                        ctrlWidth -= 2;
                                        break;
                                    }
                                }
                            }
                        }

                        if (showCtrl.Contains("-hlp")) // deal with the -hlp parameter at the end of the format type string
                        {
                            helpOrder++;
                            AddHelpButton(fN[i], maxWidth, curTop, helpOrder);
                        }

                        addComment = false;
                        if (showCtrl.Contains("-cmt"))
                        {
                            addComment = true;
                            showCtrl = showCtrl.Replace("-cmt", "");
                        }

                        addHelp = false;
                        if (showCtrl.Contains("-hlp"))
                        {
                            addHelp = true;
                            showCtrl = showCtrl.Replace("-hlp", "");
                        }

                        helpOrder++;
                        if (Operators.CompareString(fT[i], mData.FLDTYPE_IMAGE, false) == 0)
                        {
                            if (Operators.CompareString(fF[i].ToLower(), "image-m", false) == 0)
                            {
                                int localCalc = 12 * _defaultHt;
                                if (localCalc > fullCtrlWidth)
                                    localCalc = fullCtrlWidth;
                                if (mPanel1 > 0)
                                    localCalc = mPanel1 - curTop;
                                writeFldTop = localCalc;
                            }
                            else
                            {
                                int localCalc = 7;
                                if (fF[i].Length > 0 && Versioned.IsNumeric(fF[i]))
                                {
                                    localCalc = Conversions.ToInteger(fF[i]);
                                }
                                writeFldTop = localCalc * _defaultHt;
                            }
                            AddImageFieldControl(ref curTop, fN[i], fF[i], writeFldTop, ctrlWidth, maxWidth, helpOrder, fB[i]);
                        }
                        else
                        {
                            switch (showCtrl)
                            {
                                case "txt":
                                case "txt-btn":
                                case "txt-btn+":
                                case "txt-btn-ro":
                                case "txt-btn+-ro":
                                case "txt-ro":
                                case "txt-browse":
                                case "txt-browse-ro":
                                case "txt-lbtn":
                                case "txt-lbtn-ro":
                                case "txt-lbtn+":
                                case "txt-lbtn+-ro":
                                case "txt-clr":
                                case "txt-clr-ro":
                                    {
                                        // ADD A TEXTBOX; supports Buttons, +Buttons, Read Only and BROWSE (for files) attributes
                                        writeFldTop = _defaultHt;
                                        AddTextBox(showCtrl, fT[i], fN[i], fF[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], thisControlIsWide);
                                        break;
                                    }

                                case "txt-alert":
                                case "txt-alert-ro":
                                    {
                                        writeFldTop = _defaultHt;
                                        if (Operators.CompareString(fT[i], "TEXT", false) == 0)
                                        {
                                            writeFldTop = _defaultHt * 2;
                                        }
                                        AddTextBox(showCtrl, fT[i], fN[i], fF[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], thisControlIsWide);
                                        break;
                                    }
                                case "cbo":
                                case "cbo-add":
                                case "cbo-add-clr":
                                case "cbo-refresh":
                                case "cbo-refresh-":
                                case "cbo-yn":
                                case "cbo-yn+":
                                case "cbo-btn":
                                    // ADD A COMBOBOX
                                    {
                                        writeFldTop = _defaultHt + 4;
                                        AddComboBoxField(fN[i], ctrlWidth, curTop, maxWidth, helpOrder,
                                            showCtrl.Contains("cbo-add"), showCtrl.StartsWith("cbo-refresh"),
                                            Operators.CompareString(showCtrl, "cbo-refresh-", false) == 0,
                                            Operators.CompareString(showCtrl, "cbo-btn", false) == 0,
                                            thisControlIsWide);
                                        break;
                                    }

                                case "chktxt":
                                case "chktxt-ro":
                                    {
                                        // ADD A CHECKBOX
                                        writeFldTop = _defaultHt + 4;

                                        // add a little spacing unless the previous field is also a chktxt
                                        if (Operators.CompareString(i > 0 ? fC[i - 1] : "", "chktxt", false) != 0 &
                                            Operators.CompareString(i > 0 ? fC[i - 1] : "", "chktxt-ro", false) != 0 &
                                             (Operators.CompareString(splitTag, "", false) == 0 | Operators.CompareString(splitTag, "1", false) == 0) &
                                             Operators.CompareString(fS[i], "", false) == 0)
                                        {
                                            curTop += 2;
                                        }

                                        AddCheckBox(fN[i], fL[i], ctrlWidth, curTop, maxWidth, helpOrder, showCtrl);
                                        break;
                                    }

                                case "chklst":
                                case "chklst-x":
                                case "chklst-x+":
                                case "chklst+":
                                case "chklst-xx":
                                    { // ADD A MULTISELECT TEXTBOX
                                        bool chkLstMultiSel = true;
                                        writeFldTop = (int)Math.Round(_defaultHt * 3.5d);
                                        if (Operators.CompareString(showCtrl, "chklst+", false) == 0 | Operators.CompareString(showCtrl, "chklst-x+", false) == 0)
                                        {
                                            writeFldTop = _defaultHt * 10;
                                        }
                                        else if (Operators.CompareString(showCtrl, "chklst-xx", false) == 0)
                                        {
                                            writeFldTop = _defaultHt * 8;
                                            chkLstMultiSel = false;
                                        }
                                        else if (Operators.CompareString(showCtrl, "chklst-x", false) == 0 | Operators.CompareString(showCtrl, "chklst-x+", false) == 0)
                                        {
                                            chkLstMultiSel = false;
                                        }
                                        AddCheckedListbox(fN[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], chkLstMultiSel, thisControlIsWide);
                                        break;
                                    }

                                case "lst":
                                case "lst-disp":
                                case "lst-2":
                                case "lst-3":
                                case "lst-4":
                                case "lst-script":
                                case "lst-script-btn":
                                case "lst-ns":
                                case "lst-2-ns":
                                case "lst-3-ns":
                                case "lst-4-ns":
                                case "lst-6-ns":
                                    {
                                        bool multiSelect = !showCtrl.Contains("-ns");
                                        showCtrl = showCtrl.Replace("-ns", "");

                                        switch (showCtrl)
                                        {
                                            case "lst-2":
                                                {
                                                    writeFldTop = _defaultHt * 2;
                                                    fC[i] = "lst";
                                                    break;
                                                }
                                            case "lst-3":
                                                {
                                                    writeFldTop = _defaultHt * 3;
                                                    fC[i] = "lst";
                                                    break;
                                                }
                                            case "lst-4":
                                                {
                                                    writeFldTop = _defaultHt * 4;
                                                    fC[i] = "lst";
                                                    break;
                                                }
                                            default:
                                                {
                                                    writeFldTop = _defaultHt * 6;
                                                    break;
                                                }
                                        }

                                        bool selectAll = showCtrl.Contains("+");
                                        bool scriptOnly = showCtrl.Contains("script");
                                        bool scriptButton = showCtrl.Contains("script-btn");
                                        bool displayOnly = Operators.CompareString(showCtrl, "lst-disp", false) == 0 | Operators.CompareString(showCtrl, "lst-disp-", false) == 0;

                                        // ADD A LISTBOX
                                        AddListBox(fN[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], scriptOnly, scriptButton, displayOnly, multiSelect, thisControlIsWide, selectAll);
                                        break;
                                    }

                                case "lst-lg":
                                    {
                                        // a tall listbox
                                        writeFldTop = _defaultHt * 9;
                                        AddListBox(fN[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], false, false, false, true, thisControlIsWide, false);
                                        break;
                                    }

                                case "lst-link":
                                case "lst-link-lg":
                                    {
                                        // ADD LISTBOX WITH LINKS: TWO LINES PER LIST ITEM
                                        writeFldTop = _defaultHt * 6;
                                        if (Operators.CompareString(showCtrl, "lst-link-lg", false) == 0)
                                            writeFldTop = _defaultHt * 10;
                                        writeFldTop -= 10;

                                        AddLinkList(fN[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder);

                                        break;
                                    }
                                case "rtf-3":
                                case "rtf-4":
                                case "rtf-5":
                                case "rtf-6":
                                case "rtf-7":
                                case "rtf-8":
                                case "rtf-9":
                                case "rtf-10":
                                case "rtf-11":
                                case "rtf-12":
                                    {
                                        string rtfxCountString = showCtrl.Replace("rtf-", "");
                                        writeFldTop = Versioned.IsNumeric(rtfxCountString) ? _defaultHt * Conversions.ToInteger(rtfxCountString) : _defaultHt * 6;

                                        // ADD A RICHTEXTBOX
                                        AddRichTextBox(showCtrl, fT[i], fN[i], fF[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i]);
                                        break;
                                    }

                                default:
                                    {
                                        if (showCtrl.StartsWith("txt-m"))
                                        {
                                            string rowCount = showCtrl.Replace("txt-", "");
                                            rowCount = rowCount.Replace("-ro", "");
                                            rowCount = rowCount.Replace("-browse", "");
                                            writeFldTop = _defaultHt * (rowCount.Length + 1);

                                            // ADD A TEXT BOX WITH APPLICABLE SUFFIX
                                            AddTextBox(showCtrl, fT[i], fN[i], fF[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], thisControlIsWide);
                                        }
                                        else
                                        {
                                            if (showCtrl.StartsWith("txt-script"))
                                            {
                                                var rowCount = "6";
                                                if (showCtrl.Contains("-"))
                                                {
                                                    // setting of 'txt-script-10' will make a 10 row text box
                                                    rowCount = showCtrl.Substring(showCtrl.LastIndexOf("-") + 1);
                                                    if (Operators.CompareString(rowCount, "x", false) == 0)
                                                        rowCount = "10";
                                                    if(!Versioned.IsNumeric(rowCount))
                                                        rowCount = "6";
                                                }
                                                writeFldTop = _defaultHt * Conversions.ToInteger(rowCount);

                                                // ADD A TEXT BOX WITH APPLICABLE SUFFIX
                                                AddTextBox(showCtrl, fT[i], fN[i], fF[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i], thisControlIsWide);
                                            }
                                            else
                                            {
                                                if (showCtrl.StartsWith("att"))
                                                {
                                                    // remove the 'att-' prefix and change the value to a number
                                                    string numberOfRows = showCtrl.Replace("att-", "");

                                                    if (Versioned.IsNumeric(numberOfRows))
                                                    {
                                                        writeFldTop = _defaultHt * Conversions.ToInteger(numberOfRows);
                                                    }
                                                    else
                                                    {
                                                        writeFldTop = _defaultHt * 6;
                                                    }

                                                    AddAttachmentList(fN[i], writeFldTop, ctrlWidth, curTop, maxWidth, helpOrder, fB[i]);
                                                }
                                            }
                                        }

                                        break;
                                    }
                            }
                        }

                        if (addHelp)
                        {
                            helpOrder++;
                            AddHelpButton(fN[i], maxWidth, curTop, helpOrder);
                        }

                        if (addComment)
                        {
                            helpOrder = helpOrder + 1;
                            AddCommentButton(fN[i], maxWidth, curTop, helpOrder);
                        }

                        buttonTop = curTop;
                        if (i != writeFldIndex)
                        {
                            curTop += writeFldTop + _defaultGap;
                        }
                        if (curTop > maxTop)
                        {
                            maxTop = curTop;
                        }
                        if (column2Field.Length == 0)
                        {
                            mPanel1 = maxTop;
                        }
                    }
                    else // not visible
                    {
                        if (i != writeFldIndex && FindMyControl(fN[i]) is null)
                        {
                            TextBox tempTextBox = new TextBox();
                            pnlHidden.Controls.Add(tempTextBox);
                            maxBtnTop += _defaultHt;
                            tempTextBox.Name = fN[i];
                            tempTextBox.Width = 30;
                            tempTextBox.Top = maxBtnTop;
                            tempTextBox.Left = 10;
                            tempTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                            tempTextBox.TextAlign = HorizontalAlignment.Left;
                            tempTextBox.ForeColor = Color.Black;
                            tempTextBox.TabStop = false;
                            tempTextBox.Visible = false;
                        }
                    }
                }

                _attachFunctionsOK = _attachFld.Length > 0 & _attachFldComp.Length > 0 & _attachFldFile.Length > 0 & _attachFldImg.Length > 0 ? true : false;

                curTop += 6;
                if (mPanel1 < Panel1.Height)
                {
                    mPanel1 = Panel1.Height;
                }

                SelectFirstControl();

                Panel1.Height = maxTop + 24;
                this.Height = Panel1.Height + _defaultGap;

                Panel1.Visible = true;

                int usefulScreen, ratioScreen;
                usefulScreen = Panel1.Height + 42;
                ratioScreen = BaseCode6.My.MyProject.Computer.Screen.WorkingArea.Height - 24;
                if (usefulScreen < ratioScreen)
                {
                    ParentForm.Height = usefulScreen;
                }
                else
                {
                    ParentForm.Height = ratioScreen;
                }

                LastCtrlRight = LastCtrlRight + 60;
                _minimumWidth = LastCtrlRight;
                ParentForm.Width = _minimumWidth;

                ParentForm.MinimumSize = new Size(ParentForm.Width, 0);

                _isLoaded = true;

                pnlHidden.Visible = false;

                tempInitializeFieldControl = true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                tempInitializeFieldControl = false;
            }
            finally
            {
                nFont.Dispose();
                bFont.Dispose();
                fN = null;
                fL = null;
                fT = null;
                fF = null;
                fR = null;
                fV = null;
                fC = null;
                fB = null;
                fW = null;
                fG = null;
                fS = null;
            }

            return tempInitializeFieldControl;
        }

        // parses labels into 2-row labels. The label tags are set-up this way:
        // [label line 1]-@byg [label line 2]
        private string[] SplitLabelIntoRows(string labelText, int maxLength, string formatTag)
        {
            string[] labels = null;
            string testString = "";
            string splitString = "";
            int k = 0;
            int l = 0;
            try
            {

                labels = new string[1];
                l = -1;
                testString = "";
                splitString = "";
                maxLength -= 12;

                if (gText.MeasureTextLength(labelText.Replace(formatTag, ""), Font) > maxLength)
                {
                    int loopTo = labelText.Length - 1;
                    for (k = 0; k <= loopTo; k++)
                    {
                        testString += labelText.Substring(k, 1);
                        if (gText.MeasureTextLength(testString, Font) >= maxLength)
                        {
                            // found first trim point (first spaces after length comparison)
                            splitString = testString.Substring(testString.LastIndexOf(" "));
                            testString = testString.Substring(0, testString.Length - splitString.Length).Trim();
                            l += 1;
                            // resize array
                            labels = (string[])Utils.CopyArray(labels, new string[l + 1]);
                            if (testString.EndsWith(formatTag))
                                labels[l] = testString;
                            else
                                labels[l] = testString + formatTag;
                            testString = splitString; // begin second row
                            splitString = "";
                        }
                    }
                    if (testString.Length > 0)
                    {
                        // add last line
                        l += 1;
                        // resize array
                        labels = (string[])Utils.CopyArray(labels, new string[l + 1]);
                        if (testString.EndsWith(formatTag))
                            labels[l] = testString;
                        else
                            labels[l] = testString + formatTag;
                    }
                }
                else
                {
                    labels[0] = labelText;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                labels = new string[] { labelText };
            }

            return labels;
        }

        // erase dynamic controls on dispose
        internal void CloseControl()
        {
            try
            {
                ClearPanels();
                _requiredFields.Clear();

                _btnPreview = null;

                _blankContextMenu = null;

                {
                    var withBlock = mnuOpts;
                    var loopTo = withBlock.Items.Count - 1;
                    for (int i = loopTo; i >= 0; i += -1)
                        withBlock.Items.RemoveAt(i);
                }
                if (_visFlds != null)
                {
                    _visFlds.Clear();
                    _visFlds = null;
                }

                if (_visLbls != null)
                {
                    _visLbls.Clear();
                    _visLbls = null;
                }

                if (_visSecs != null)
                {
                    _visSecs.Clear();
                    _visSecs = null;
                }

                _coloredFields = null;
            }
            catch (Exception)
            {
                // errors while closing are ignored
            }
        }

        // deletes the usercontrol's dynamically created controls
        // usually used to clear the prior controls before a new form is loaded
        private bool ClearPanels()
        {
            bool tempClearPanels = true;
            try
            {

                pnlHidden.Visible = false;

                {
                    var withBlockO = pnlHidden;

                    foreach (Control gCtrl in new ArrayList(withBlockO.Controls))
                    {
                        pnlHidden.Controls.Remove(gCtrl);
                        gCtrl.Dispose();
                    }
                }

                pnlHidden.Refresh();

                {
                    var withBlockO = Panel1;
                    foreach (Control iCtrl in new ArrayList(withBlockO.Controls))
                    {
                        string kCtrl = iCtrl.Name;
                        if (Operators.CompareString(kCtrl, "btnOpts", false) == 0 || Operators.CompareString(kCtrl, "btnStickyNote", false) == 0)
                        {
                            iCtrl.Visible = false;
                        }
                        else
                        {
                            Panel1.Controls.Remove(iCtrl);
                            iCtrl.Dispose();
                        }
                    }
                }

                Panel1.Refresh();
                Refresh();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                tempClearPanels = false;
            }

            return tempClearPanels;
        }

        // select the first control, usually when a form is loaded
        private void SelectFirstControl()
        {
            try
            {
                if (_firstVisibleField.Length > 0)
                {
                    SelectControlByFieldName(_firstVisibleField);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
