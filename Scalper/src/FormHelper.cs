using System;
using System.Reflection;
using System.Windows.Forms;

namespace Scalper
{
    public static class FormHelper
    {
        /// <summary>
        /// Turns on the protected DoubleBuffered property of a control, such as a DataGridView,
        /// that does not expose it.
        /// </summary>
        public static void SetDoubleBuffered(Control control)
        {
            typeof(Control).InvokeMember("DoubleBuffered",
                BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
                null, control, new object[] { true });
        }

        /// <summary>
        /// Posts the delegate to the control's thread. Returns false, without running it, when
        /// the control has no window handle yet or is disposed.
        /// </summary>
        public static bool TryBeginInvoke(this Control control, Delegate method, params object[] args)
        {
            if (control.IsDisposed || !control.IsHandleCreated)
                return false;
            try
            {
                control.BeginInvoke(method, args);
                return true;
            }
            catch (InvalidOperationException)
            {
                // The handle was destroyed between the check and the call.
                return false;
            }
        }
    }
}
