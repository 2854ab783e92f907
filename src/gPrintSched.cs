/*
 * Prints a DataGridView through a cPrintGrid wrapper, after an optional setup dialog, and keeps
 * the user's print choices in static fields that live for the whole process.
 * PrintDataGridViewAsDisplayed loads the saved margins and may call ShowPrintDialog.
 * ShowPrintDialog first calls ReadSettings, so the dialog opens with the stored preferences, and
 * on OK it copies the dialog's values back and calls SaveSettings. The wrapper then gets the
 * title, font, printer and page settings, shows a print preview and is disposed. All values are
 * stored through gPrefs under one key, and each font has its own subkey handled by
 * ReadFontSettings and SaveFontSettings.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    internal sealed class gPrintSched
    {
        static private string _delimPipe = "|";
        static private string _myName = "gPrintDataGrid.";

        /// <summary>
        /// Every setting is read and written under this key, and the two fonts use subkeys made by
        /// appending \TitleFont or \TextFont to it.
        /// </summary>
        static private string _prefsKey = "-DataGridPrint";
        /// <summary>
        /// Keeps the last title between calls, because PrintDataGridViewAsDisplayed replaces it
        /// only when it is given a non-empty title; an empty title reuses the previous one.
        /// </summary>
        static private string _reportTitle = "";
        /// <summary>
        /// These two fonts are used until ReadSettings replaces them with the stored ones, which
        /// happens only when the setup dialog is shown.
        /// </summary>
        static private Font _titleFont = new Font("Arial", 12.0f, FontStyle.Bold);
        static private Font _gridFont = new Font("Arial", 9.0f, FontStyle.Regular);
        static private bool _repeatTitle = false;
        static private string _footerText = "";
        static private string _newPageTag = "[[NEW PAGE]]";
        static private bool _printGridLines = true;
        static private bool _compressToPage = false;
        static private bool _repeatColumnHeadings = true;
        static private bool _repeatRowHeadings = true;
        /// <summary>
        /// When false, the dialog hides its gridlines checkbox and printing of gridlines is forced
        /// off, whatever the stored preference says.
        /// </summary>
        static private bool _showGridlinesOption = true;
        /// <summary>
        /// Holds "0" or "1", and only exactly "1" turns on landscape (see ShowPrintDialog).
        /// PrintDataGridViewAsDisplayed sets it to "1", but when the dialog is shown, ReadSettings
        /// overwrites it with the stored value first, so "1" holds only when the dialog is skipped.
        /// </summary>
        static private string _orientation = "0";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static cPrintGrid _dbViewGrid;

        /// <summary>
        /// The setter is marked Synchronized, so on this static property assignments take a lock on
        /// the type; reads take no lock.
        /// </summary>
        internal static cPrintGrid dbViewGrid
        {
            get
            {
                return _dbViewGrid;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _dbViewGrid = value;
            }
        }
        /// <summary>
        /// Printer settings are assigned only when the setup dialog is accepted, and page settings
        /// are created on first print and then replaced by the dialog's copy.
        /// </summary>
        static private PrinterSettings _prtSettings;
        static private PageSettings _pgSettings;
        
       

        #region " Grid printing "
        /// <summary>
        /// Builds a new wrapper for the grid on each call and either previews it or, if the setup
        /// dialog is cancelled, disposes it without printing. The title passed by ref receives the
        /// possibly edited title only after a preview; on cancel it is left as it was.
        /// </summary>
        internal static void PrintDataGridViewAsDisplayed(ref DataGridView dgView, ref string reportTitle, bool showPrintSetup=true)
        {
            // Stored in the static property so the preview branch and the cancel branch both act
            // on the same instance.
            dbViewGrid = new cPrintGrid(dgView);
            if (reportTitle.Length > 0)
                _reportTitle = reportTitle;
            if (_pgSettings == null)
                _pgSettings = new PageSettings();
            // Conversions.ToString(1) gives "1", which the orientation check below reads as
            // landscape.
            _orientation = Conversions.ToString(1);
            // Margins are stored as Top|Bottom|Left|Right, the same order SaveSettings writes
            // them; PageSettings margins are in hundredths of an inch, so the default of 50 is
            // half an inch. For example "40|60|30|30" gives Top 40, Bottom 60, Left 30, Right 30.
            string strMargins = gPrefs.UserPrefRead(_prefsKey, "PrintMargins");
            if (strMargins.Length == 0)
                strMargins = "50|50|50|50";
            var arrMargins = strMargins.Split('|');
            // Only a string with exactly four parts (upper bound 3) is applied; any other count
            // leaves the current margins and orientation as they are.
            if (arrMargins.GetUpperBound(0) == 3)
            {
                _pgSettings.Margins.Top = Conversions.ToInteger(arrMargins[0]);
                _pgSettings.Margins.Bottom = Conversions.ToInteger(arrMargins[1]);
                _pgSettings.Margins.Left = Conversions.ToInteger(arrMargins[2]);
                _pgSettings.Margins.Right = Conversions.ToInteger(arrMargins[3]);
                _pgSettings.Landscape = true;
            }
            arrMargins = null;
            // Short-circuits: with showPrintSetup false the dialog is never shown and printing
            // uses the current static values; otherwise printing goes ahead only when
            // ShowPrintDialog returns true.
            if (!showPrintSetup || ShowPrintDialog(false))
            {
                cPrintGrid dbGridPrinter = dbViewGrid;
                dbGridPrinter.ReportTitle = _reportTitle;
                if (_titleFont != null)
                    dbGridPrinter.TitleFont = _titleFont;

                dbGridPrinter.PrinterSettings = _prtSettings;
                dbGridPrinter.DefaultPageSettings = _pgSettings;
                // "1" converts to 1.0, so this branch sets landscape and copies all four margins
                // onto the wrapper's page settings again before previewing.
                if (Conversions.ToDouble(_orientation) == 1)
                {
                    dbGridPrinter.DefaultPageSettings.Landscape = true;
                    dbGridPrinter.DefaultPageSettings.Margins.Left = _pgSettings.Margins.Left;
                    dbGridPrinter.DefaultPageSettings.Margins.Right = _pgSettings.Margins.Right;
                    dbGridPrinter.DefaultPageSettings.Margins.Top = _pgSettings.Margins.Top;
                    dbGridPrinter.DefaultPageSettings.Margins.Bottom = _pgSettings.Margins.Bottom;
                }
                // The wrapper is disposed as soon as PrintPreview returns, which is why every call
                // builds a new one.
                dbGridPrinter.PrintPreview();
                dbGridPrinter.Dispose();
                dbGridPrinter = null;
                reportTitle = _reportTitle;
            }
            else
                dbViewGrid.Dispose();
        }

        /// <summary>
        /// Shows dlgPrintSched filled from the static fields. With showAllOptions the full panel is
        /// shown at height 470; otherwise it is hidden and the form is 220 high. Returns true only
        /// when the user accepts and copying and saving finish without an exception; errors are
        /// logged and give false.
        /// </summary>
        private static bool ShowPrintDialog(bool showAllOptions)
        {
            bool Success = false;
            var frm = new dlgPrintSched();
            // Runs before the dialog is filled, so the dialog starts from the stored preferences
            // rather than from whatever the caller put in the fields.
            ReadSettings();
            try
            {
                var argfrm = frm;
                argfrm.Orientation = _orientation;
                argfrm.ReportTitle = _reportTitle;
                if (showAllOptions)
                {
                    argfrm.tblPnlFull.Visible = true;
                    argfrm.Height = 470;
                }
                else
                {
                    argfrm.tblPnlFull.Visible = false;
                    argfrm.Height = 220;
                }
                argfrm.RepeatTitle = _repeatTitle;
                argfrm.TitleFont = _titleFont;
                argfrm.FooterText = _footerText;
                argfrm.CompressToPage = _compressToPage;
                argfrm.GridFont = _gridFont;
                argfrm.RepeatColumnHeadings = _repeatColumnHeadings;
                argfrm.RepeatRowHeadings = _repeatRowHeadings;
                argfrm.PrintGridLines = _printGridLines;
                // Hiding the checkbox alone would still print with a stored true value, so the
                // value itself is also cleared.
                argfrm.chkGridlines.Visible = _showGridlinesOption;
                if (!_showGridlinesOption)
                    argfrm.PrintGridLines = false;
                argfrm.CurrentPageSettings = _pgSettings;
                argfrm.CurrentPrinterSettings = _prtSettings;
                if (argfrm.ShowDatagridSetup())
                {
                    _orientation = argfrm.Orientation;
                    _reportTitle = argfrm.ReportTitle;
                    _repeatTitle = argfrm.RepeatTitle;
                    _titleFont = argfrm.TitleFont;
                    _footerText = argfrm.FooterText;
                    _printGridLines = argfrm.PrintGridLines;
                    _compressToPage = argfrm.CompressToPage;
                    _gridFont = argfrm.GridFont;
                    _repeatColumnHeadings = argfrm.RepeatColumnHeadings;
                    _repeatRowHeadings = argfrm.RepeatRowHeadings;
                    _pgSettings = argfrm.CurrentPageSettings;
                    _prtSettings = argfrm.CurrentPrinterSettings;
                    // Copies the paper size chosen on the page settings onto the printer's default
                    // page settings, so the two agree.
                    _prtSettings.DefaultPageSettings.PaperSize = _pgSettings.PaperSize;
                    // Orientation "1" gives landscape; any other value, including "0" or "2",
                    // gives portrait.
                    _pgSettings.Landscape = string.CompareOrdinal(_orientation, "1") == 0;
                    // Saved at once, so the next ReadSettings call brings back these choices.
                    SaveSettings();
                    Success = true;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                Success = false;
            }
            finally
            {
                // Runs on accept, cancel and exception alike, so the form is always disposed
                // before returning.
                frm.Dispose();
                frm = null;
            };
            return Success;
        }
        #endregion

       
        
        #region "settings"
        /// <summary>
        /// Each flag is stored as a string, an empty entry counts as "0", and only exactly "1"
        /// means true. So "1" gives true, while "true" or "0" give false.
        /// </summary>
        private static void ReadSettings()
        {
            string ValueString = "";
            // Reads happen in order inside one try, so if any read throws, the fields already read
            // keep their new values and the rest keep their old ones.
            try
            {
                ValueString = gPrefs.UserPrefRead(_prefsKey, "Orientation");
                if (ValueString.Length == 0)
                    ValueString = "0";
                // A non-numeric stored value such as "abc" falls back to "0", which means
                // portrait.
                if (!Information.IsNumeric(ValueString))
                    ValueString = "0";
                _orientation = ValueString;

                ValueString = gPrefs.UserPrefRead(_prefsKey, "RepeatTitle");
                if (ValueString.Length == 0)
                    ValueString = "0";
                _repeatTitle = string.CompareOrdinal(ValueString, "1") == 0;

                ValueString = gPrefs.UserPrefRead(_prefsKey, "PrintGridlines");
                if (ValueString.Length == 0)
                    ValueString = "0";
                // A missing entry gives false here, even though the field starts as true.
                _printGridLines = string.CompareOrdinal(ValueString, "1") == 0;

                ValueString = gPrefs.UserPrefRead(_prefsKey, "CompressToPage");
                if (ValueString.Length == 0)
                    ValueString = "0";
                _compressToPage = string.CompareOrdinal(ValueString, "1") == 0;

                ValueString = gPrefs.UserPrefRead(_prefsKey, "RepeatColHdrs");
                if (ValueString.Length == 0)
                    ValueString = "0";
                _repeatColumnHeadings = string.CompareOrdinal(ValueString, "1") == 0;

                ValueString = gPrefs.UserPrefRead(_prefsKey, "RepeatRowHdrs");
                if (ValueString.Length == 0)
                    ValueString = "0";
                _repeatRowHeadings = string.CompareOrdinal(ValueString, "1") == 0;

                string FontColorName = "Black";
                // The colour read back lands in FontColorName and is overwritten by the second
                // font read; only the Font objects are kept in the fields.
                var tempFont = ReadFontSettings(ref FontColorName, _prefsKey + @"\TitleFont");
                if (tempFont != null)
                {
                    _titleFont = tempFont;
                }

                tempFont = ReadFontSettings(ref FontColorName, _prefsKey + @"\TextFont");
                if (tempFont != null)
                {
                    _gridFont = tempFont;
                }
                ValueString = gPrefs.UserPrefRead(_prefsKey, "FooterText");
                // Used as the footer when none is stored: pipe-separated tokens whose meaning is
                // decided by the dialog and printer code.
                if (ValueString.Length == 0)
                    ValueString = "longdatetime|page#|";
                _footerText = ValueString;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

        }

        /// <summary>
        /// Writes every field under the same keys ReadSettings uses, with flags stored as "1" or
        /// "0".
        /// </summary>
        private static void SaveSettings()
        {
            string ValueString = "";
            //Orientation
            if (_orientation.Length == 0)
                _orientation = "0";
            // An empty orientation is normalised to "0" in the field as well before it is saved.
            gPrefs.UserPrefSave(_prefsKey, "Orientation", _orientation);

            // Repeat Title
            ValueString = "0";
            if (_repeatTitle)
                ValueString = "1";
            gPrefs.UserPrefSave(_prefsKey, "RepeatTitle", ValueString);

            //Print Gridlines
            ValueString = "0";
            if (_printGridLines)
                ValueString = "1";
            gPrefs.UserPrefSave(_prefsKey, "PrintGridlines", ValueString);

            // Compress to page
            ValueString = "0";
            if (_compressToPage)
                ValueString = "1";
            gPrefs.UserPrefSave(_prefsKey, "CompressToPage", ValueString);

            //Repeat Column Headings
            ValueString = "0";
            if (_repeatColumnHeadings)
                ValueString = "1";
            gPrefs.UserPrefSave(_prefsKey, "RepeatColHdrs", ValueString);

            //Repeat Row Headings
            ValueString = "0";
            if (_repeatRowHeadings)
                ValueString = "1";
            gPrefs.UserPrefSave(_prefsKey, "RepeatRowHdrs", ValueString);

            // Title Font
            SaveFontSettings(_prefsKey + @"\TitleFont", _titleFont);

            // Print Text
            SaveFontSettings(_prefsKey + @"\TextFont", _gridFont);

            // Footer text
            gPrefs.UserPrefSave(_prefsKey, "FooterText", _footerText);

            // Page Settings
            if (_pgSettings != null)
            {
                // Written in the same Top|Bottom|Left|Right order that
                // PrintDataGridViewAsDisplayed parses; for example Top 50, Bottom 40, Left 25,
                // Right 25 is stored as "50|40|25|25".
                var margins = _pgSettings.Margins;
                ValueString = margins.Top + "|" + margins.Bottom + "|" + margins.Left + "|" + margins.Right;
                margins = null;
                gPrefs.UserPrefSave(_prefsKey, "PrintMargins", ValueString);
            }

        }

        /// <summary>
        /// Stores the family name, the size as text and the style as FontStyle.ToString(). A flags
        /// enum gives names in rising value order, so Bold|Italic is stored as "Bold, Italic", the
        /// form ReadFontSettings matches after lowercasing. Both callers omit the colour, so
        /// "Black" is stored.
        /// </summary>
        private static void SaveFontSettings(string subKey, Font theFont, string fontColorName = "Black")
        {
            if (fontColorName.Length == 0)
                fontColorName = "Black";
            gPrefs.UserPrefSave(subKey, "Default FontName", theFont.FontFamily.Name);
            gPrefs.UserPrefSave(subKey, "Default FontSize", theFont.Size.ToString());
            gPrefs.UserPrefSave(subKey, "Default FontStyle", theFont.Style.ToString());
            gPrefs.UserPrefSave(subKey, "Default FontColor", fontColorName);
        }

        // by reference takes in default foreground color and returns Font Color
        // returns the font as the function value
        private static Font ReadFontSettings(ref string fntColorName, string subKey)
        {

            // Missing entries fall back to Arial, size 9, Regular and Black, so a Font is built
            // even when nothing was ever saved.
            string FontName = "";
            string FontSize = "";
            string FontStyleName = "";
            FontName = gPrefs.UserPrefRead(subKey, "Default FontName");
            if (FontName.Length == 0)
                FontName = "Arial";

            FontSize = gPrefs.UserPrefRead(subKey, "Default FontSize");
            if (FontSize.Length == 0)
                FontSize = "9";

            FontStyleName = gPrefs.UserPrefRead(subKey, "Default FontStyle");
            if (FontStyleName.Length == 0)
                FontStyleName = "Regular";

            // Font Color
            fntColorName = gPrefs.UserPrefRead(subKey, "Default FontColor");
            if (fntColorName.Length == 0)
                fntColorName = "Black";

            Font returnFont;
            // Each case is one lowercased combination in the order FontStyle.ToString produces it,
            // and each maps back to the same OR of flags.
            switch (FontStyleName.ToLower())
            {
                case "regular":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Regular);
                    break;
                case "underline":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Underline);
                    break;
                case "strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Strikeout);
                    break;
                case "underline, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Underline | FontStyle.Strikeout);
                    break;
                case "italic":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Italic);
                    break;
                case "italic, underline":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Italic | FontStyle.Underline);
                    break;
                case "italic, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Italic | FontStyle.Strikeout);
                    break;
                case "italic, underline, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
                    break;
                case "bold":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold);
                    break;
                case "bold, underline":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Underline);
                    break;
                case "bold, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Strikeout);
                    break;
                case "bold, underline, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout);
                    break;
                case "bold, italic":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Italic);
                    break;
                case "bold, italic, underline":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                    break;
                case "bold, italic, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout);
                    break;
                case "bold, italic, underline, strikeout":
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
                    break;
                // Any other spelling, such as "italic,bold" with a different order or no space, is
                // read as Regular.
                default:
                    returnFont = new Font(FontName, Conversions.ToSingle(FontSize), FontStyle.Regular);
                    break;
            }

            return returnFont;
        }

        #endregion
    }
}
