using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A separator item that can stand in a menu bar as well as in a drop-down.
    /// </summary>
    public class FakeToolStripSeparator : ToolStripSeparator
    {
    }
}
