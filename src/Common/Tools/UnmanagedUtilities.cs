using System;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
    /// <summary>
    /// The links with other processes: the single-instance check and the TWAIN data source.
    /// </summary>
    public static class UnmanagedUtilities
    {
        /// <summary>
        /// Raised off the UI thread when the TWAIN source is opened by a host.
        /// </summary>
        public static event EventHandler OnOpenDS;

        /// <summary>
        /// Raised off the UI thread when the TWAIN host closes the source.
        /// </summary>
        public static event EventHandler OnCloseDS;

        /// <summary>
        /// Raised off the UI thread when the TWAIN host asks for the window.
        /// </summary>
        public static event EventHandler OnGoToForeground;

        public static bool IsAppAlreadyRunning(string name)
        {
            // Single instance comes with the TWAIN link (issue 6).
            return false;
        }

        public static void StartTWAINListener()
        {
            // The TWAIN link comes with issue 6.
        }

        public static void StopTWAINListener()
        {
        }

        /// <summary>
        /// Tells the TWAIN source that the window was hidden.
        /// </summary>
        public static void NotifyDSClose()
        {
        }

        public static void BringAppToFront(IntPtr handle)
        {
            Form form = Control.FromHandle(handle) as Form;
            if (form == null)
                return;
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.BringToFront();
            form.Activate();
        }
    }
}
