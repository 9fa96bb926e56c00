using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Mars.Common.Exeptions;
using Mars.inPhoto.PSShared;
using Stubs.Camera;

namespace Mars.inPhoto.PS3
{
    /// <summary>
    /// The cameras attached to this computer, and their comings and goings.
    /// </summary>
    public class CameraController
    {
        /// <summary>
        /// How long a newly plugged camera takes to be ready.
        /// </summary>
        private const int InitMilliseconds = 1000;

        public CameraController()
        {
            CameraBus.Attached += CameraBusOnAttached;
            CameraBus.Start();
        }

        /// <summary>
        /// A newly plugged camera is ready; raised off the UI thread.
        /// </summary>
        public event EventHandler NewCameraConnected;

        /// <summary>
        /// A newly plugged camera is initializing; raised off the UI thread.
        /// </summary>
        public event EventHandler NewCameraInit;

        /// <summary>
        /// An older model, which this program does not support, was plugged in.
        /// </summary>
        public event EventHandler NewOldCameraConnected;

        /// <summary>
        /// The supported cameras attached now.
        /// </summary>
        public IEnumerable<AbstractCameraInfo> CameraList
        {
            get { return CameraBus.Cameras.Where(c => !c.IsOldModel).Select(c => (AbstractCameraInfo)new PS3CameraInfo(c)).ToList(); }
        }

        private void CameraBusOnAttached(SimulatedCamera device)
        {
            if (device.IsOldModel)
            {
                NewOldCameraConnected?.Invoke(this, EventArgs.Empty);
                return;
            }
            NewCameraInit?.Invoke(this, EventArgs.Empty);
            Thread.Sleep(InitMilliseconds);
            NewCameraConnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the camera; MarsException when it is no longer attached or another program holds it.
        /// </summary>
        public static AbstractCamera GetCamera(AbstractCameraInfo cameraInfo)
        {
            PS3CameraInfo info = cameraInfo as PS3CameraInfo;
            if (info == null || !info.Device.IsAttached || info.Device.IsBusy)
                throw new MarsException("The camera " + cameraInfo.Name + " can't be opened.");
            return new PS3Camera(info.Device);
        }
    }

    public class PS3CameraInfo : AbstractCameraInfo
    {
        public PS3CameraInfo(SimulatedCamera device)
        {
            Device = device;
        }

        internal SimulatedCamera Device { get; private set; }

        public override string InternalName
        {
            get { return Device.Id; }
        }

        public override string Name
        {
            get { return Device.Model; }
        }
    }
}
