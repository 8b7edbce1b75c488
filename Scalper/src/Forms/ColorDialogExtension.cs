using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Scalper.Forms
{
    /// <summary>
    /// ColorDialog that opens at Location (screen coordinates) instead of the screen centre, with
    /// Title as its caption when one is given.
    /// </summary>
    public class ColorDialogExtension : ColorDialog
    {
        private const int WM_INITDIALOG = 0x0110;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOZORDER = 0x0004;

        public Point Location { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The base handler centres the dialog on WM_INITDIALOG, so the move comes after it.
        /// </summary>
        protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            IntPtr result = base.HookProc(hWnd, msg, wparam, lparam);
            if (msg == WM_INITDIALOG)
            {
                SetWindowPos(hWnd, IntPtr.Zero, Location.X, Location.Y, 0, 0, SWP_NOSIZE | SWP_NOZORDER);
                if (!string.IsNullOrEmpty(Title))
                {
                    SetWindowText(hWnd, Title);
                }
            }
            return result;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowText(IntPtr hWnd, string lpString);
    }
}
