using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Previews and prints a text or rich text document.
    /// </summary>
    internal class ctrlRTFUI : UserControl
    {
        internal string DocumentName = "";
        internal int OrientationSetting = 0;
        internal bool TextIsRTF = false;
        internal string PrintSettings = "";

        internal void PrintRTFText(string rtfText)
        {
            gLogs.WriteErrorLog("PrintRTFText is not there yet.", DocumentName);
        }
    }
}
