using System;
using System.Windows.Forms;

namespace Mars.Common
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread; posted without waiting when called from
        /// another thread, dropped when the control has no window (yet or any more).
        /// </summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            if (control.IsDisposed || !control.IsHandleCreated)
                return;
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }
    }
}
