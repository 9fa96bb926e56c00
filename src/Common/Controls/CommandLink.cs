/*
 * A Button whose Text is built from a header and a description, and whose look follows Checked and
 * ImageVerticalAlign. Setting either text property rebuilds Text at once. Setting Checked changes
 * BackColor, and setting ImageVerticalAlign changes ImageAlign, as soon as they are set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A command button with a header line, an optional description line and a checked state.
    /// </summary>
    public class CommandLink : Button
    {
        public enum VerticalAlign
        {
            Top,
            Middle,
            Bottom
        }

        private string headerText = string.Empty;
        private string descriptionText = string.Empty;
        private bool isChecked;
        private VerticalAlign imageVerticalAlign = VerticalAlign.Middle;

        public CommandLink()
        {
            // Left alignment makes the header and description lines start at the same edge.
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public string HeaderText
        {
            get { return headerText; }
            // Null is stored as empty, so UpdateText never works on null.
            set { headerText = value ?? string.Empty; UpdateText(); }
        }

        public string DescriptionText
        {
            get { return descriptionText; }
            set { descriptionText = value ?? string.Empty; UpdateText(); }
        }

        /// <summary>
        /// A checked command stands out as pressed, e.g. while the window it opens is shown.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // The darker back color is the only visible mark of the checked state.
                BackColor = value ? SystemColors.ControlDark : SystemColors.Control;
            }
        }

        public VerticalAlign ImageVerticalAlign
        {
            get { return imageVerticalAlign; }
            set
            {
                imageVerticalAlign = value;
                // The image always stays at the left and only its vertical position changes: Top
                // gives TopLeft, Bottom gives BottomLeft, and Middle gives MiddleLeft.
                ImageAlign = value == VerticalAlign.Top ? ContentAlignment.TopLeft
                    : value == VerticalAlign.Bottom ? ContentAlignment.BottomLeft : ContentAlignment.MiddleLeft;
            }
        }

        private void UpdateText()
        {
            // An empty description gives the header alone; the header "Capture" with the
            // description "Now" gives "Capture\nNow".
            Text = descriptionText.Length == 0 ? headerText : headerText + "\n" + descriptionText;
        }
    }
}
