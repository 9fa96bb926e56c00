using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.PS.Gui.Controls
{
    /// <summary>
    /// The progress message shown over the live view: a framed label that fits its Text.
    /// </summary>
    public class ProgressForm : Label
    {
        public ProgressForm()
        {
            AutoSize = true;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            ForeColor = Color.Black;
            Padding = new Padding(16);
            Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
        }
    }
}
