using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Interfaces
{
    /// <summary>
    /// The status bar items that MainFormController fills, and the sizes it reads them from.
    /// </summary>
    public interface ICommonStatusBarForm
    {
        ToolStripItem ShotSizeStatus { get; }

        ToolStripItem PreviewSizeStatus { get; }

        ToolStripItem PreviewScaleStatus { get; }

        Size LastPreviewFrameSize { get; }

        Size LiveViewSize { get; }
    }
}
