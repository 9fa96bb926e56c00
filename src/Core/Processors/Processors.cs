using System;
using System.Drawing;

namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// Which images a processor works on: the live view shown, the one the detector reads, the
    /// captured one.
    /// </summary>
    [Flags]
    public enum ProcessorMode
    {
        Show = 1,
        Detector = 2,
        Capture = 4
    }

    /// <summary>
    /// The live view's rotation, clockwise.
    /// </summary>
    public enum Rotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public interface IProcessor<TImageInfo>
    {
        ProcessorMode Mode { get; set; }

        /// <summary>
        /// Works on the image in place.
        /// </summary>
        void Process(Bitmap image, TImageInfo info);
    }

    public class RotateProcessor<TImageInfo> : IProcessor<TImageInfo>
    {
        public ProcessorMode Mode { get; set; }

        public Rotation RotateFlip { get; set; }

        public void RotateRight()
        {
            RotateFlip = (Rotation)(((int)RotateFlip + 1) % 4);
        }

        public void RotateLeft()
        {
            RotateFlip = (Rotation)(((int)RotateFlip + 3) % 4);
        }

        public void ResetRotation()
        {
            RotateFlip = Rotation.None;
        }

        public void Process(Bitmap image, TImageInfo info)
        {
            switch (RotateFlip)
            {
                case Rotation.Rotate90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case Rotation.Rotate180:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case Rotation.Rotate270:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
        }
    }

    /// <summary>
    /// Writes its text across the image, e.g. the demo-mode notice on captured images.
    /// </summary>
    public class DemoTextProcessor<TImageInfo> : IProcessor<TImageInfo>
    {
        public DemoTextProcessor()
        {
            IsEnabled = true;
        }

        public ProcessorMode Mode { get; set; }

        public string Text { get; set; }

        public bool IsEnabled { get; set; }

        public void Process(Bitmap image, TImageInfo info)
        {
            if (!IsEnabled || string.IsNullOrEmpty(Text))
                return;
            using (Graphics graphics = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, image.Height / 16f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(Color.FromArgb(160, Color.Red)))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.DrawString(Text, font, brush, new RectangleF(0, 0, image.Width, image.Height), format);
            }
        }
    }

    /// <summary>
    /// The face tracker of the Corporate product; other products never enable it.
    /// </summary>
    public class FaceDetector<TImageInfo> : IProcessor<TImageInfo>
    {
        public ProcessorMode Mode { get; set; }

        public bool IsEnabled { get; set; }

        public int FaceTrackingSpeed { get; set; }

        /// <summary>
        /// The faces found in the last frame.
        /// </summary>
        public Rectangle[] Result { get; private set; } = new Rectangle[0];

        public void ResetResult()
        {
            Result = new Rectangle[0];
        }

        public void Process(Bitmap image, TImageInfo info)
        {
            if (!IsEnabled)
                return;
            throw new NotSupportedException("Face tracking is a feature of the Corporate product.");
        }
    }
}
