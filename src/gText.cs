using System;
using System.Data;
using System.Drawing;
using System.Reflection;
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

        internal static string ConvertDataToText(ref DataTable dtTbl, string fieldNames, string fieldTypes, string fieldFormats, float fontSize, int pgOrientation, string reportTitle)
        {
            gLogs.WriteErrorLog("ConvertDataToText is not there yet.", "");
            return "";
        }
    }
}
