using System;
using System.Windows.Forms;
using Mars.inPhoto.PS3;

namespace Mars.inPhoto.PS.Gui
{
    public class CameraSelectForm : Form
    {
        public CameraSelectForm()
        {
            throw new NotImplementedException("Camera > Select camera comes with issue 5.");
        }

        public object SelectedCameraInfo { get; private set; }

        public void SetController(CameraController controller, string lastCamera)
        {
        }
    }
}
