using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Interfaces
{
    /// <summary>
    /// Where the main window's position, size and state are kept between runs.
    /// </summary>
    public interface IMainFormSettings
    {
        Point MainFormLocation { get; set; }

        Size MainFormSize { get; set; }

        FormWindowState MainFormWindowState { get; set; }
    }
}
