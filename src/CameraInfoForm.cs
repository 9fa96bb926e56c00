/*
 * Shows one camera's name, battery, shooting mode, resolution and quality, white balance and ISO
 * in a small tool window, and redraws them whenever the camera's parameters report a change.
 * SetCamera moves the two event subscriptions from the old camera to the new one and then redraws.
 * Camera events may arrive on another thread, so both handlers re-post themselves to the UI thread
 * before they touch the label. When the camera is disposed or the form closes, SetCamera(null)
 * unhooks both handlers and the no-camera text is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS.Gui
{
    /// <summary>
    /// The connected camera's name and state, kept up to date while the camera reports changes.
    /// </summary>
    public class CameraInfoForm : Form
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        /// <summary>
        /// The camera whose events are hooked; null means none, and ShowInfo then shows the
        /// no-camera text.
        /// </summary>
        private AbstractCamera theCamera;

        public CameraInfoForm()
        {
            Text = "Camera info";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            // With Manual, the form opens at its Location property instead of a position Windows
            // picks.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 140);
            Controls.Add(lblInfo);
        }

        public void SetCamera(AbstractCamera camera)
        {
            // Unhooking first stops the old camera from calling into this form after it is
            // replaced; passing the same camera again still leaves exactly one subscription of
            // each handler.
            if (theCamera != null)
            {
                theCamera.parametersData.PropertyChangedByCamera -= CameraOnChanged;
                theCamera.Disposed -= CameraOnDisposed;
            }

            theCamera = camera;

            if (theCamera != null)
            {
                theCamera.Disposed += CameraOnDisposed;
                theCamera.parametersData.PropertyChangedByCamera += CameraOnChanged;
            }
            // Redraws at once, so the label matches the new camera, or shows the no-camera text
            // for null, without waiting for a change event.
            ShowInfo();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Unhooking here keeps a camera that is still alive from holding the closed form
            // through its event lists.
            SetCamera(null);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Locked, the information can't be selected or copied, as the settings can't be changed.
        /// </summary>
        internal void SetLocked(bool locked)
        {
            lblInfo.Enabled = !locked;
        }

        private void CameraOnChanged(object sender, EventArgs e)
        {
            // BeginInvoke re-posts this same handler to the UI thread and returns at once, so the
            // camera's thread is not blocked while the label is drawn.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CameraOnChanged), new object[] { sender, e });
                return;
            }
            ShowInfo();
        }

        private void CameraOnDisposed(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(CameraOnDisposed), new object[] { sender, e });
                return;
            }
            // A disposed camera is dropped like a null one: handlers removed, no-camera text
            // shown.
            SetCamera(null);
        }

        private void ShowInfo()
        {
            if (theCamera == null)
            {
                lblInfo.Text = Properties.Resources.Main_NoCamera;
                return;
            }
            ParametersData data = theCamera.parametersData;
            string resolution;
            // Reading Resolution_Gui can throw InvalidOperationException; when it does, the
            // no-info text is shown for the resolution instead.
            try
            {
                resolution = data.Resolution_Gui;
            }
            catch (InvalidOperationException)
            {
                resolution = Properties.Resources.Camera_PropertyNoInfo;
            }
            // Builds five lines. A negative battery level selects the DC text; a level such as 75
            // is formatted through Main_BatteryLevelFmt.
            lblInfo.Text = string.Join(Environment.NewLine,
                theCamera.CameraName,
                theCamera.BatteryLevel < 0 ? Properties.Resources.Main_BatteryDC : string.Format(Properties.Resources.Main_BatteryLevelFmt, theCamera.BatteryLevel),
                data.ShootingMode_Gui.ToString(),
                resolution + ", " + data.ImageQuality_Gui,
                data.WhiteBalance_Gui + ", ISO " + data.ISOSpeed_Gui);
        }
    }
}
