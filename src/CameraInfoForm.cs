using System;
using System.Windows.Forms;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS.Gui
{
    public class CameraInfoForm : Form
    {
        public CameraInfoForm()
        {
            throw new NotImplementedException("View > Camera info comes with issue 4.");
        }

        public void SetCamera(AbstractCamera camera)
        {
        }

        internal void SetLocked(bool locked)
        {
        }
    }
}
