/*
 * A modal picker filled from a controller's camera list. SetController must run before the dialog
 * is shown, and after OK the caller reads SelectedCameraInfo. Double-clicking the list ends the
 * dialog with OK, just as the OK button does.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mars.inPhoto.PS3;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS.Gui
{
    /// <summary>
    /// Lists the attached cameras, the last one used selected; OK takes the selected one.
    /// </summary>
    public class CameraSelectForm : Form
    {
        private readonly ListBox lstCameras = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public CameraSelectForm()
        {
            Text = Properties.Resources.CameraSelect_SelectCamera;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 180);

            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(lstCameras);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Setting DialogResult on a modal form closes it, so a double-click acts as OK, even
            // when no item is selected.
            lstCameras.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
        }

        public object SelectedCameraInfo
        {
            // Null when nothing is selected, for example when the camera list is empty.
            get { return lstCameras.SelectedItem; }
        }

        public void SetController(CameraController controller, string lastCamera)
        {
            // The list is copied into an array once, so the list box and the selection lookup both
            // use the same cameras.
            AbstractCameraInfo[] cameras = controller.CameraList.ToArray();
            lstCameras.Items.Clear();
            lstCameras.Items.AddRange(cameras);
            // Prefers the camera whose InternalName equals lastCamera, else the first one; with an
            // empty list both lookups give null and nothing is selected.
            lstCameras.SelectedItem = cameras.FirstOrDefault(c => c.InternalName == lastCamera) ?? cameras.FirstOrDefault();
        }
    }
}
