using System;
using System.Runtime.InteropServices;

namespace MovieCollector_MCE
{
    /// <summary>
    /// Calls into Windows itself.
    /// </summary>
    public class Links
    {
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
