using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// The menus' renderer; its images are embedded beside it (Images.*.png).
    /// </summary>
    public class WindowsVistaRenderer : ToolStripProfessionalRenderer
    {
    }
}
