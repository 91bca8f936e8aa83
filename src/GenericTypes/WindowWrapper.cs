using System;
using System.Windows.Forms;

namespace DmsNetCommon.GenericTypes
{
    /// <summary>
    /// Wraps a native window handle of the host application, so it can own the library's dialogs.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
