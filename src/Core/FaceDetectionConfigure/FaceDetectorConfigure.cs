using Mars.inPhoto.Core.Options;

namespace Mars.inPhoto.Core.FaceDetectionConfigure
{
    /// <summary>
    /// The face detector settings on their own, beside the main window.
    /// </summary>
    public class FaceDetectorConfigure : OptionsForm
    {
        public FaceDetectorConfigure() : base(OptionPage.Processing)
        {
            Text = "Face detector";
        }
    }
}
