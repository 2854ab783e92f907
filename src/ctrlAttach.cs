using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The attachment list of an att-N field.
    /// </summary>
    internal class ctrlAttach : UserControl
    {
        internal event ctrlFlds.RequestAddAttachmentsEventHandler _RequestAddAttachments;
    }
}
