using Microsoft.VisualBasic.Devices;

namespace BaseCode6.My
{
    /// <summary>
    /// The My.Computer object that Visual Basic projects generate; ctrlFlds reads the screen from it.
    /// </summary>
    internal static class MyProject
    {
        private static readonly Computer _computer = new Computer();

        internal static Computer Computer
        {
            get { return _computer; }
        }
    }
}
