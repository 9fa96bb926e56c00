using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Interfaces
{
    /// <summary>
    /// What MainFormController uses of the main window.
    /// </summary>
    public interface IMainForm
    {
        event EventHandler FormActivated;

        IMainFormSettings Settings { get; }

        Point Location { get; }

        Size Size { get; }

        FormWindowState WindowState { get; }

        bool IsCaptureToFileEnabled { get; }

        bool IsCaptureToTwainEnabled { get; }

        bool IsUpdateAeAfEnabled { get; }

        /// <summary>
        /// Starts a capture; true when nothing was started.
        /// </summary>
        bool CaptureImage(ApplicationMode mode);

        void UpdateAeAf();

        /// <summary>
        /// False when the settings are locked and the right password was not given.
        /// </summary>
        bool CheckPassword();
    }
}
