using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// Shows the live-view image scaled into itself, keeping its proportions. Image may be set
    /// from any thread.
    /// </summary>
    public class LiveViewSurface : Control
    {
        private readonly object syncRoot = new object();
        private Image image;

        public LiveViewSurface()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// When set, the surface takes the size of each new image.
        /// </summary>
        public bool IsAutoresizable { get; set; }

        public Image Image
        {
            get
            {
                lock (syncRoot)
                    return image;
            }
            set
            {
                Image old;
                lock (syncRoot)
                {
                    old = image;
                    image = value;
                }
                if (old != null && old != value)
                    old.Dispose();
                this.SafeInvoke(() =>
                {
                    if (IsAutoresizable && value != null)
                        Size = value.Size;
                    Invalidate();
                });
            }
        }

        /// <summary>
        /// The rectangle the image fills: the largest with the image's proportions, centred.
        /// </summary>
        public static Rectangle FitRectangle(Size imageSize, Size area)
        {
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                return Rectangle.Empty;
            float scale = System.Math.Min((float)area.Width / imageSize.Width, (float)area.Height / imageSize.Height);
            int width = (int)(imageSize.Width * scale);
            int height = (int)(imageSize.Height * scale);
            return new Rectangle((area.Width - width) / 2, (area.Height - height) / 2, width, height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            lock (syncRoot)
            {
                if (image != null)
                    e.Graphics.DrawImage(image, FitRectangle(image.Size, ClientSize));
            }
            base.OnPaint(e);
        }
    }
}
