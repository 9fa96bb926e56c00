using System;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.FaceDetectionConfigure
{
    public class FaceDetectorConfigure : Form
    {
        public FaceDetectorConfigure()
        {
            throw new NotImplementedException("The face detector settings come with issue 8.");
        }
    }
}
