using System;
using System.Windows.Forms;

namespace BaseCode6
{
    internal static class Program
    {
        [STAThread]
        internal static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before the first window is made; after that it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new fMain());
        }
    }
}
