/*
 * Turns table data or plain text into RTF and hands it to ctrlRTFUI for printing.
 * PrintSimpleTextReport converts a DataTable to text with gText.ConvertDataToText and passes it to
 * PrintText with a 9-point Courier New font. PrintText uses a RichTextBox to turn plain text into
 * RTF, after UpdateRTFDocumentDatesOnly has filled in date placeholders, then configures and calls
 * the print control. Exceptions are logged rather than rethrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
	 sealed class gPrintText
     {
        static private string _delimPipe = "|";
        static private string _myName = "gPrintText.";

        #region "text print"
        /// <summary>
        /// A null table or an empty conversion result prints nothing.
        /// </summary>
        internal static void PrintSimpleTextReport(ref DataTable dtTbl, string tableName, string labelTemplate, string fieldNamesPrint, string fieldTypesPrint, string fieldFrmtsPrint, string formTitle, string prtSettings = "", int pgOrientation = 0)
        {
            // The same size is passed to the text conversion and used for the print font, so the
            // laid-out columns match the font they are printed in.
            const float fontSize = 9f;
            // for convenient font/size setting here lies this
            Font RichTxtFont = new Font("Courier New", fontSize, FontStyle.Regular);

            try
            {
                if (dtTbl != null)
                {
                    string Text;
                    Text =gText .ConvertDataToText (ref dtTbl,fieldNamesPrint,fieldTypesPrint,fieldFrmtsPrint,fontSize,pgOrientation,formTitle); 
                    if (Text.Length > 0)
                        PrintText(Text, RichTxtFont,false,  prtSettings, formTitle, pgOrientation);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            // Sits outside the try, so the font is disposed whether printing worked or failed.
            RichTxtFont.Dispose();
        }

        /// <summary>
        /// RTF input is passed on unchanged; plain text is converted to RTF in the given font, or
        /// in Arial 9 when no font is given. Date placeholders are replaced only on the plain-text
        /// path.
        /// </summary>
        internal static void PrintText(string textData, Font textFont = null, bool textIsRTF = false, string printSettings = "", string documentName = "", int pgOrientation = 0)
        {
            var ucRTFPrint = new ctrlRTFUI();
            string text;
                
            try
            {
                if (!textIsRTF)
                {
                    var Text2RTF = new System.Windows.Forms.RichTextBox();
                    if (textFont != null)
                        Text2RTF.Font = textFont;
                    else
                        Text2RTF.Font = new Font("Arial", 9.0f, FontStyle.Regular);
                    string RTFData = textData;
                    // A false result means the replacement threw, and the original text is used
                    // without dates filled in.
                    if (UpdateRTFDocumentDatesOnly(ref RTFData))
                    {
                        Text2RTF.Text = RTFData;
                        // Reading Rtf after setting Text gives the RTF markup for that text in the
                        // box's font.
                        text = Text2RTF.Rtf;
                    }
                    else
                    {
                        Text2RTF.Text = textData;
                        text = Text2RTF.Rtf;
                    }

                    // Clean up
                    Text2RTF.Dispose();
                    Text2RTF = null;
                }
                else
                    text = textData;

                if (text.Length > 0)
                {
                    ucRTFPrint.DocumentName = documentName;
                    ucRTFPrint.OrientationSetting = pgOrientation;
                    ucRTFPrint.TextIsRTF = textIsRTF;
                    ucRTFPrint.PrintSettings = printSettings;
                    ucRTFPrint.PrintRTFText(text);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog(_myName + "PrintText:" + "\r\n" + ex.Message + "\r\n" + ex.ToString(), Conversions.ToString(true));
            }
        }

        /// <summary>
        /// Replaces every "[[Short Date]]" and "[[Long Date]]" with today's date in the named VB
        /// Short Date and Long Date formats of the current culture. The result goes back through
        /// the ref argument only on success; on an exception rtfText is unchanged and false is
        /// returned.
        /// </summary>
        internal static bool UpdateRTFDocumentDatesOnly(ref string rtfText)
        {
            // rtfText was set in a previous step
            bool proceed = true;
            string dteString, longDteString, dteFindString, longDteFindString;

            dteString = Strings.Format(DateAndTime.Today, "Short Date");
            longDteString = Strings.Format(DateAndTime.Today, "Long Date");
            dteFindString = "[[Short Date]]";
            longDteFindString = "[[Long Date]]";

            try
            {
                string text;
                text = rtfText;

                if (text.Contains(dteFindString))
                    text = text.Replace(dteFindString, dteString);

                if (text.Contains(longDteFindString))
                    text = text.Replace(longDteFindString, longDteString);
                rtfText = text;
            }
            catch (Exception ex)
            {
                proceed = false;
                gLogs.WriteErrorLog(_myName + "UpdateRTFDocumentWithData:" + "\r\n" + ex.Message + "\r\n" + ex.ToString(), Conversions.ToString(true));
            }

            return proceed;
        }
        #endregion
    }
}
