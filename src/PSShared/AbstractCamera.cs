using System;
using System.Drawing;

namespace Mars.inPhoto.PSShared
{
    /// <summary>
    /// A camera that can be connected: its names, shown in lists as its Name.
    /// </summary>
    public abstract class AbstractCameraInfo
    {
        public abstract string InternalName { get; }

        public abstract string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A connected camera: live view, capture, parameters.
    /// </summary>
    public abstract class AbstractCamera
    {
        public enum CAMERA_ERROR
        {
            NONE,
            FATAL_ERROR,
            INCORRECT_MODE,
            NO_FREE_DISK_SPACE
        }

        public delegate void CaptureCompletedEventHandler(string fileName, Exception error);

        /// <summary>
        /// The downloaded image file of a capture, or the error that stopped it.
        /// </summary>
        public event CaptureCompletedEventHandler CaptureCompleted;

        /// <summary>
        /// The camera went away by itself (unplugged or failed; see CameraError). Not raised by
        /// Dispose.
        /// </summary>
        public event EventHandler Disposed;

        public event EventHandler ShootButtonPressed;

        /// <summary>
        /// A live-view frame, raised on the camera's thread; the receiver owns it.
        /// </summary>
        public event Action<Bitmap> NewFrame;

        public ParametersData parametersData = new ParametersData();

        public abstract string CameraName { get; }

        public abstract string CameraInternalName { get; }

        public CAMERA_ERROR CameraError { get; protected set; }

        public bool ControlRecPause { get; set; }

        /// <summary>
        /// The power as the camera reports it: a percentage, or -1 on DC power.
        /// </summary>
        public abstract int BatteryLevel { get; }

        public abstract void Capture();

        /// <summary>
        /// An int for Zoom, a name of the parameter's list otherwise; a value the camera does not
        /// offer changes nothing.
        /// </summary>
        public abstract void SetParam(ParametersData.ParametersId id, object value);

        public abstract void FreezePreview(bool freeze);

        public abstract void UpdateAeAf();

        public abstract void Dispose();

        protected void OnCaptureCompleted(string fileName, Exception error)
        {
            CaptureCompleted?.Invoke(fileName, error);
        }

        protected void OnDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        protected void OnShootButtonPressed()
        {
            ShootButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        protected void OnNewFrame(Bitmap frame)
        {
            Action<Bitmap> handler = NewFrame;
            if (handler != null)
                handler(frame);
            else
                frame.Dispose();
        }
    }
}
