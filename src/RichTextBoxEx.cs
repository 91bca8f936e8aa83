using System.Windows.Forms;

namespace DmsNetCommon.Forms
{
    /// <summary>
    /// The rich text box of the document-properties dialog.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
    }
}
