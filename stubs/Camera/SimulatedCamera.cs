// Stand-in for the camera maker's SDK and a compact camera on the USB cable, which can't be had
// here. A simulated camera keeps its parameters as codes, draws its live-view frames and its
// pictures from them, and is driven through CameraBus's control file (plug, shoot, dial, fail).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;

namespace Stubs.Camera
{
    public enum DeviceProperty
    {
        Zoom,
        ShootingMode,
        MeteringType,
        Resolution,
        ImageQuality,
        WhiteBalance,
        ISOSpeed,
        FocusingZone,
        FlashMode,
        Av,
        Tv,
        ExpComp,
        FlashComp,
        RedEyeLamp,
        Battery
    }

    public enum DeviceError
    {
        Fatal,
        WrongMode,
        DiskFull
    }

    public class SimulatedCamera
    {
        /// <summary>
        /// Pixel sizes of the resolution codes.
        /// </summary>
        public static readonly Size[] Resolutions = { new Size(640, 480), new Size(320, 240), new Size(1024, 768), new Size(1600, 1200), new Size(2048, 1536) };

        private static readonly Color[] whiteBalanceTints = { Color.White, Color.LightYellow, Color.Wheat, Color.LightSkyBlue, Color.PaleGreen, Color.Aquamarine, Color.Plum };
        private static readonly int[] jpegQualities = { 50, 75, 95 };
        private static readonly int[] manualExposureModes = { 1, 2, 3 };

        private readonly Dictionary<DeviceProperty, int> values = new Dictionary<DeviceProperty, int>();
        private readonly Dictionary<DeviceProperty, int[]> supported = new Dictionary<DeviceProperty, int[]>();
        private readonly DateTime plugged = DateTime.Now;

        public SimulatedCamera(string id, string kind)
        {
            Id = id;
            IsOldModel = kind == "old";
            IsBusy = kind == "busy";
            SupportsManualExposure = kind != "basic";
            Model = (IsOldModel ? "Simulated Old " : SupportsManualExposure ? "Simulated Pro " : "Simulated Basic ") + id;
            MaxZoom = SupportsManualExposure ? 12 : 4;

            supported[DeviceProperty.ShootingMode] = SupportsManualExposure ? new[] { 0, 1, 2, 3, 4, 5, 6, 7 } : new[] { 0, 4, 5, 6, 7 };
            supported[DeviceProperty.MeteringType] = new[] { 0, 1, 2 };
            supported[DeviceProperty.Resolution] = new[] { 4, 3, 2, 0, 1 };
            supported[DeviceProperty.ImageQuality] = new[] { 0, 1, 2 };
            supported[DeviceProperty.WhiteBalance] = new[] { 0, 1, 2, 3, 4, 5, 6 };
            supported[DeviceProperty.ISOSpeed] = SupportsManualExposure ? new[] { 0, 1, 2, 3, 4, 5, 6 } : new[] { 0, 2, 3, 4 };
            supported[DeviceProperty.FocusingZone] = new[] { 0, 1, 2, 3 };
            supported[DeviceProperty.FlashMode] = new[] { 0, 1, 2 };
            supported[DeviceProperty.RedEyeLamp] = new[] { 0, 1 };
            if (SupportsManualExposure)
            {
                supported[DeviceProperty.Av] = new[] { 0, 1, 2, 3 };
                supported[DeviceProperty.Tv] = new[] { 0, 1, 2, 3, 4, 5 };
                supported[DeviceProperty.ExpComp] = new[] { 0, 1, 2, 3, 4 };
                supported[DeviceProperty.FlashComp] = new[] { 0, 1, 2, 3, 4 };
                values[DeviceProperty.Av] = 1;
                values[DeviceProperty.Tv] = 2;
                values[DeviceProperty.ExpComp] = 2;
                values[DeviceProperty.FlashComp] = 2;
            }
            values[DeviceProperty.Zoom] = 0;
            values[DeviceProperty.ShootingMode] = 0;
            values[DeviceProperty.MeteringType] = 0;
            values[DeviceProperty.Resolution] = 3;
            values[DeviceProperty.ImageQuality] = 1;
            values[DeviceProperty.WhiteBalance] = 0;
            values[DeviceProperty.ISOSpeed] = 0;
            values[DeviceProperty.FocusingZone] = 1;
            values[DeviceProperty.FlashMode] = 1;
            values[DeviceProperty.RedEyeLamp] = 0;
            values[DeviceProperty.Battery] = 80;
        }

        public string Id { get; private set; }

        public string Model { get; private set; }

        /// <summary>
        /// An older model the program does not support.
        /// </summary>
        public bool IsOldModel { get; private set; }

        public bool SupportsManualExposure { get; private set; }

        /// <summary>
        /// Held by another program: it can't be opened.
        /// </summary>
        public bool IsBusy { get; private set; }

        public int MaxZoom { get; private set; }

        public bool IsAttached { get; internal set; }

        /// <summary>
        /// 1 when focused; less after a change, until AE/AF runs.
        /// </summary>
        public float Focus { get; private set; } = 1;

        public event EventHandler ShootButton;

        /// <summary>
        /// One or more values changed, by a Set or on the camera itself.
        /// </summary>
        public event EventHandler PropertiesChanged;

        public event Action<DeviceError> Failed;

        public event EventHandler Detached;

        public int[] Supported(DeviceProperty property)
        {
            int[] codes;
            return supported.TryGetValue(property, out codes) ? codes : new int[0];
        }

        /// <summary>
        /// The current code; null for what this model doesn't report. Battery is a percentage,
        /// -1 for DC power.
        /// </summary>
        public int? Get(DeviceProperty property)
        {
            lock (values)
            {
                int code;
                return values.TryGetValue(property, out code) ? code : (int?)null;
            }
        }

        /// <summary>
        /// False, changing nothing, for a code the camera doesn't offer.
        /// </summary>
        public bool Set(DeviceProperty property, int code)
        {
            bool valid = property == DeviceProperty.Zoom ? code >= 0 && code <= MaxZoom
                : property == DeviceProperty.Battery || Supported(property).Contains(code);
            // The super macro zone is there in super macro mode (4) only.
            if (!valid || property == DeviceProperty.FocusingZone && code == 3 && Get(DeviceProperty.ShootingMode) != 4)
                return false;
            lock (values)
            {
                values[property] = code;
                if (property == DeviceProperty.ShootingMode && code != 4 && values[DeviceProperty.FocusingZone] == 3)
                    values[DeviceProperty.FocusingZone] = 1;
                if (property == DeviceProperty.ShootingMode || property == DeviceProperty.FocusingZone || property == DeviceProperty.Zoom)
                    Focus = 0.4f;
            }
            // Like the SDK, the camera tells of changes on a thread of its own.
            ThreadPool.QueueUserWorkItem(state => PropertiesChanged?.Invoke(this, EventArgs.Empty));
            return true;
        }

        /// <summary>
        /// Runs auto exposure and auto focus: the blurred view becomes sharp.
        /// </summary>
        public void RunAeAf()
        {
            lock (values)
                Focus = 1;
        }

        public bool IsManualExposureMode
        {
            get { return manualExposureModes.Contains(Get(DeviceProperty.ShootingMode) ?? 0); }
        }

        internal void PressShootButton()
        {
            ShootButton?.Invoke(this, EventArgs.Empty);
        }

        internal void Fail(DeviceError error)
        {
            Failed?.Invoke(error);
        }

        internal void Detach()
        {
            IsAttached = false;
            Detached?.Invoke(this, EventArgs.Empty);
        }

        public Bitmap LiveViewFrame()
        {
            return Draw(Resolutions[1]);
        }

        /// <summary>
        /// Takes a picture at the set resolution and quality into a JPEG file.
        /// </summary>
        public void TakePicture(string fileName)
        {
            Thread.Sleep(300);
            using (Bitmap picture = Draw(Resolutions[Get(DeviceProperty.Resolution) ?? 0]))
            {
                ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                using (EncoderParameters parameters = new EncoderParameters(1))
                {
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)jpegQualities[Get(DeviceProperty.ImageQuality) ?? 0]);
                    picture.Save(fileName, jpeg, parameters);
                }
            }
        }

        /// <summary>
        /// The scene in front of the lens: a ball moving over a tinted background, magnified by
        /// the zoom, brightened by the exposure compensation, blurred until AE/AF runs.
        /// </summary>
        private Bitmap Draw(Size size)
        {
            int zoom, whiteBalance, expComp;
            float sharpness;
            lock (values)
            {
                zoom = values[DeviceProperty.Zoom];
                whiteBalance = values[DeviceProperty.WhiteBalance];
                expComp = IsManualExposureMode && values.ContainsKey(DeviceProperty.ExpComp) ? values[DeviceProperty.ExpComp] - 2 : 0;
                sharpness = Focus;
            }
            Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Color tint = whiteBalanceTints[whiteBalance];
                int light = 215 + expComp * 20;
                graphics.Clear(Color.FromArgb(tint.R * light / 255, tint.G * light / 255, tint.B * light / 255));
                float scale = (1 + zoom * 0.25f) * size.Width / 320f;
                graphics.TranslateTransform(size.Width / 2f, size.Height / 2f);
                graphics.ScaleTransform(scale, scale);
                double t = (DateTime.Now - plugged).TotalSeconds;
                float x = (float)(Math.Sin(t) * 100);
                using (Brush ball = new SolidBrush(Color.FromArgb((int)(255 * sharpness), Color.OrangeRed)))
                    graphics.FillEllipse(ball, x - 20, -20, 40, 40);
                using (Pen pen = new Pen(Color.DarkSlateGray, 3 * sharpness))
                    graphics.DrawRectangle(pen, -60, -45, 120, 90);
            }
            return bitmap;
        }
    }
}
