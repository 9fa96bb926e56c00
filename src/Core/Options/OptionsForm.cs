using System;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Options
{
    [Flags]
    public enum OptionPage
    {
        General = 1,
        Processing = 2,
        LiveView = 4,
        CaptureToFile = 8,
        TWAIN = 16,
        VoiceSettings = 32
    }

    public class OptionsForm : Form
    {
        public OptionsForm(OptionPage pages)
        {
            throw new NotImplementedException("File > Options comes with issue 8.");
        }
    }
}
