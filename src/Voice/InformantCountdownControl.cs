using System.Windows.Forms;

namespace Mars.inPhoto.Voice
{
    /// <summary>
    /// Shows the countdown before a capture started by voice.
    /// </summary>
    public class InformantCountdownControl : UserControl
    {
        /// <summary>
        /// Hidden until a countdown runs.
        /// </summary>
        public void Initialize()
        {
            Visible = false;
        }
    }
}
