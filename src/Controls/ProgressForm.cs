using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.PS.Gui.Controls
{
    /// <summary>
    /// The progress message shown over the live view: a framed label that fits its Text.
    /// </summary>
    public class ProgressForm : Label
    {
        private bool resizing;

        public ProgressForm()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            ForeColor = Color.Black;
            Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
            TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// The message fits its text; the new size re-centres it (ProgressControl). Under Mono a
        /// move made while the size is being set is undone when the message is shown, so
        /// SizeChanged is raised once the size is set.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            resizing = true;
            Size = TextRenderer.MeasureText(Text, Font) + new Size(32, 32);
            resizing = false;
            OnSizeChanged(EventArgs.Empty);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (!resizing)
                base.OnSizeChanged(e);
        }
    }
}
