using System;
using System.Collections.Generic;
using Mars.Common.Exeptions;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS3
{
    /// <summary>
    /// The cameras attached to this computer, and their comings and goings.
    /// </summary>
    public class CameraController
    {
        public event EventHandler NewCameraConnected;

        public event EventHandler NewCameraInit;

        public event EventHandler NewOldCameraConnected;

        public IEnumerable<AbstractCameraInfo> CameraList
        {
            get { return new AbstractCameraInfo[0]; }
        }

        public static AbstractCamera GetCamera(AbstractCameraInfo cameraInfo)
        {
            throw new MarsException("Cameras come with issue 3.");
        }
    }
}
