using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BaseCode6
{
    internal sealed class gText
    {
        /// <summary>
        /// "Version 6.0" from the assembly version; withBuild adds the build number ("Version 6.0.0").
        /// </summary>
        internal static string VersionBuild(bool withBuild)
        {
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            return "Version " + ver.Major + "." + ver.Minor + (withBuild ? "." + ver.Build : "");
        }

        internal static int MeasureTextLength(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? "", font).Width;
        }

        // The width of the text on a page, in inches: the narrower of A4 and Letter, less the
        // half-inch margins that ctrlRTFUI prints with.
        private const float TEXT_WIDTH_PORTRAIT = 7.25f;
        private const float TEXT_WIDTH_LANDSCAPE = 10f;
        // A fixed-width font's character is 0.6 of its size wide.
        private const float CHAR_WIDTH_PER_POINT = 0.6f;
        private const int MIN_COLUMN_WIDTH = 4;
        private const string COLUMN_GAP = "  ";

        /// <summary>
        /// A fixed-width text report of the table: the title, a heading line of the printed fields,
        /// and one line a row with each value in its design format. System fields ("sys") and
        /// fields kept off the grid ("nogrid") are left out; the columns are narrowed, widest
        /// first, until a line fits the page at fontSize.
        /// </summary>
        internal static string ConvertDataToText(ref DataTable dtTbl, string fieldNames, string fieldTypes, string fieldFormats, float fontSize, int pgOrientation, string reportTitle)
        {
            var report = new StringBuilder();
            try
            {
                string[] names = fieldNames.Split('|');
                string[] formats = fieldFormats.Split('|');
                var columns = new List<int>();
                var widths = new List<int>();
                for (int i = 0; i < names.Length; i++)
                {
                    string format = i < formats.Length ? formats[i] : "";
                    if (format == "sys" || format == "nogrid" || !dtTbl.Columns.Contains(names[i])) continue;
                    columns.Add(i);
                    widths.Add(Heading(names[i]).Length);
                }

                var cells = new List<string[]>();
                foreach (DataRow dRow in dtTbl.Rows)
                {
                    var line = new string[columns.Count];
                    for (int c = 0; c < columns.Count; c++)
                    {
                        int i = columns[c];
                        line[c] = FormatValue(dRow[names[i]], i < formats.Length ? formats[i] : "");
                        widths[c] = Math.Max(widths[c], line[c].Length);
                    }
                    cells.Add(line);
                }

                int lineWidth = (int)((pgOrientation == 1 ? TEXT_WIDTH_LANDSCAPE : TEXT_WIDTH_PORTRAIT) * 72f / (fontSize * CHAR_WIDTH_PER_POINT));
                while (widths.Count > 0 && widths.Sum() + COLUMN_GAP.Length * (widths.Count - 1) > lineWidth)
                {
                    int widest = widths.IndexOf(widths.Max());
                    if (widths[widest] > MIN_COLUMN_WIDTH)
                    {
                        widths[widest]--;
                    }
                    else
                    {
                        // Even the narrowest columns do not fit: the last ones stay off the page.
                        widths.RemoveAt(widths.Count - 1);
                        columns.RemoveAt(columns.Count - 1);
                    }
                }

                report.Append(reportTitle).Append("\r\n\r\n");
                var heading = new string[columns.Count];
                for (int c = 0; c < columns.Count; c++)
                {
                    heading[c] = Heading(names[columns[c]]);
                }
                report.Append(TextLine(heading, columns, widths, formats)).Append("\r\n");
                report.Append(new string('-', widths.Sum() + COLUMN_GAP.Length * Math.Max(0, widths.Count - 1))).Append("\r\n");
                foreach (string[] line in cells)
                {
                    report.Append(TextLine(line, columns, widths, formats)).Append("\r\n");
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            return report.ToString();
        }

        private static string Heading(string fieldName)
        {
            return fieldName.Replace("_", " ");
        }

        /// <summary>
        /// The value in its design format: "n0".."n2" numbers, "c0"/"c2" currency, "d" a short date.
        /// Dates and numbers may be stored as text, so text that reads as one is formatted too.
        /// </summary>
        private static string FormatValue(object value, string format)
        {
            string text = value == null || value == DBNull.Value ? "" : Convert.ToString(value);
            if (format == "n0" || format == "n1" || format == "n2" || format == "c0" || format == "c2")
            {
                double number;
                if (double.TryParse(text, out number)) text = number.ToString(format);
            }
            else if (format == "d")
            {
                DateTime dte;
                if (DateTime.TryParse(text, out dte)) text = dte.ToString("d");
            }
            // A line of the report holds one row, so line breaks inside a value become spaces.
            return text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
        }

        /// <summary>
        /// One line of the report: each cell cut or padded to its column, numbers to the right.
        /// </summary>
        private static string TextLine(string[] cells, List<int> columns, List<int> widths, string[] formats)
        {
            var line = new StringBuilder();
            for (int c = 0; c < columns.Count; c++)
            {
                string cell = cells[c].Length > widths[c] ? cells[c].Substring(0, widths[c]) : cells[c];
                string format = columns[c] < formats.Length ? formats[columns[c]] : "";
                bool isNumber = format.StartsWith("n") || format.StartsWith("c");
                if (c > 0) line.Append(COLUMN_GAP);
                line.Append(isNumber ? cell.PadLeft(widths[c]) : cell.PadRight(widths[c]));
            }
            return line.ToString().TrimEnd();
        }
    }
}
