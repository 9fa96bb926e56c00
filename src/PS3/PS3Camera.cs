/*
 * Wraps one opened device for the program. The constructor copies the device's zoom limit, offered
 * values and current codes into parametersData, subscribes to the device's events, and starts a
 * timer that pulls a live-view frame every 100 ms. Device events can arrive on any thread, so each
 * is posted through Deliver to the thread that owns the hidden control. A failure or unplug ends
 * in Lost. syncRoot guards disposed and frozen, so no frame or posted action runs once Dispose has
 * taken the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;
using Mars.inPhoto.PSShared;
using Stubs.Camera;

namespace Mars.inPhoto.PS3
{
    /// <summary>
    /// An opened camera: live view at ten frames a second, captures into temporary files, its
    /// parameters mapped to and from its codes.
    /// </summary>
    public class PS3Camera : AbstractCamera
    {
        /// <summary>
        /// These parameters are read from and written to the device. RedEyeLamp_Settings is absent,
        /// so SetParam keeps it in parametersData only. Zoom and ShootingMode have no name list, so
        /// the constructor skips them when marking offered values.
        /// </summary>
        private static readonly Dictionary<ParametersData.ParametersId, DeviceProperty> properties = new Dictionary<ParametersData.ParametersId, DeviceProperty>
        {
            { ParametersData.ParametersId.Zoom, DeviceProperty.Zoom },
            { ParametersData.ParametersId.ShootingMode, DeviceProperty.ShootingMode },
            { ParametersData.ParametersId.MeteringType, DeviceProperty.MeteringType },
            { ParametersData.ParametersId.Resolution, DeviceProperty.Resolution },
            { ParametersData.ParametersId.ImageQuality, DeviceProperty.ImageQuality },
            { ParametersData.ParametersId.WhiteBalance, DeviceProperty.WhiteBalance },
            { ParametersData.ParametersId.ISOSpeed, DeviceProperty.ISOSpeed },
            { ParametersData.ParametersId.FocusingZone, DeviceProperty.FocusingZone },
            { ParametersData.ParametersId.FlashMode, DeviceProperty.FlashMode },
            { ParametersData.ParametersId.Av, DeviceProperty.Av },
            { ParametersData.ParametersId.Tv, DeviceProperty.Tv },
            { ParametersData.ParametersId.ExpComp, DeviceProperty.ExpComp },
            { ParametersData.ParametersId.FlashComp, DeviceProperty.FlashComp },
            { ParametersData.ParametersId.RedEyeLamp_Camera, DeviceProperty.RedEyeLamp }
        };

        private readonly SimulatedCamera device;
        private readonly Timer liveView;
        /// <summary>
        /// Delivers the device's events through the message loop of the thread that opened the
        /// camera, as the camera SDK does; none after Dispose.
        /// </summary>
        private readonly Control messages = new Control();
        private readonly object syncRoot = new object();
        private bool frozen;
        /// <summary>
        /// Only ever goes from false to true, under syncRoot; SendFrame checks it once and Deliver
        /// checks it twice.
        /// </summary>
        private bool disposed;

        public PS3Camera(SimulatedCamera device)
        {
            this.device = device;
            parametersData.MaxZoom = device.MaxZoom;
            parametersData.IsManualExpositionSupport = device.SupportsManualExposure;
            foreach (KeyValuePair<ParametersData.ParametersId, DeviceProperty> pair in properties)
            {
                ParameterList list = parametersData.List(pair.Key);
                if (list != null)
                    list.SetSupported(device.Supported(pair.Value));
            }
            // RedEyeLamp_Settings has no device property of its own, so its offered values follow
            // the device's RedEyeLamp.
            parametersData.List(ParametersData.ParametersId.RedEyeLamp_Settings).SetSupported(device.Supported(DeviceProperty.RedEyeLamp));
            ReadValues();

            // The handle must exist before the first subscription, because a device event raised
            // right after it calls BeginInvoke on this control.
            messages.CreateControl();
            device.ShootButton += DeviceOnShootButton;
            device.PropertiesChanged += DeviceOnPropertiesChanged;
            device.Failed += DeviceOnFailed;
            device.Detached += DeviceOnDetached;
            // Unplugged between the caller's check and the subscription above: lost at once.
            if (!device.IsAttached)
                Deliver(Lost);
            // Due at once, then every 100 ms. Any Lost posted above can only run when this thread
            // pumps messages again, and by then liveView is assigned.
            liveView = new Timer(state => SendFrame(), null, 0, 100);
        }

        public override string CameraName
        {
            get { return device.Model; }
        }

        public override string CameraInternalName
        {
            get { return device.Id; }
        }

        public override int BatteryLevel
        {
            get { return device.Get(DeviceProperty.Battery) ?? 0; }
        }

        private void ReadValues()
        {
            foreach (KeyValuePair<ParametersData.ParametersId, DeviceProperty> pair in properties)
            {
                // Only reported codes overwrite, so a property the device stops reporting keeps
                // its last value in parametersData.
                int? code = device.Get(pair.Value);
                if (code != null)
                    parametersData.SetValue(pair.Key, code.Value);
            }
        }

        private void SendFrame()
        {
            // The lock is held while a frame is fetched and sent, so Dispose and FreezePreview
            // wait for a frame in progress; once they return, no further frame goes out.
            lock (syncRoot)
            {
                if (disposed || frozen)
                    return;
                OnNewFrame(device.LiveViewFrame());
            }
        }

        public override void Capture()
        {
            // Runs on a pool thread so the caller is not held while the device takes the picture.
            // OnCaptureCompleted gets either the new file's path or the exception, never both.
            ThreadPool.QueueUserWorkItem(state =>
            {
                string fileName = Path.Combine(Path.GetTempPath(), "inPhoto_" + Guid.NewGuid().ToString("N") + ".jpg");
                try
                {
                    device.TakePicture(fileName);
                    OnCaptureCompleted(fileName, null);
                }
                catch (Exception e)
                {
                    OnCaptureCompleted(null, e);
                }
            });
        }

        public override void SetParam(ParametersData.ParametersId id, object value)
        {
            // Values the device doesn't offer, or of the wrong type, give null and are dropped
            // without error.
            int? code = parametersData.CameraCode(id, value);
            if (code == null)
                return;
            DeviceProperty property;
            // A device property is only written to the device; its new code reaches parametersData
            // when the device raises PropertiesChanged and ReadValues runs. For example, ISOSpeed
            // "400", if offered, becomes code 4 for device.Set.
            if (properties.TryGetValue(id, out property))
            {
                device.Set(property, code.Value);
                return;
            }
            // Ids without a device property, here RedEyeLamp_Settings, are stored at once.
            parametersData.SetValue(id, code.Value);
        }

        public override void FreezePreview(bool freeze)
        {
            lock (syncRoot)
                frozen = freeze;
        }

        public override void UpdateAeAf()
        {
            device.RunAeAf();
        }

        public override void Dispose()
        {
            lock (syncRoot)
            {
                if (disposed)
                    return;
                disposed = true;
                liveView.Dispose();
                messages.Dispose();
            }
            // Unsubscribed outside the lock; events that still arrive meanwhile find disposed set
            // and are dropped by Deliver.
            device.ShootButton -= DeviceOnShootButton;
            device.PropertiesChanged -= DeviceOnPropertiesChanged;
            device.Failed -= DeviceOnFailed;
            device.Detached -= DeviceOnDetached;
        }

        private void Deliver(Action action)
        {
            lock (syncRoot)
            {
                // Checked under the lock, because the control is disposed under the same lock, so
                // BeginInvoke is never called on a disposed control.
                if (!disposed)
                    messages.BeginInvoke(new Action(() =>
                    {
                        // Checked again on the control's thread to drop actions posted before
                        // Dispose. For example, a failure followed by an unplug posts Lost twice,
                        // and only the first runs.
                        if (!disposed)
                            action();
                    }));
            }
        }

        private void DeviceOnShootButton(object sender, EventArgs e)
        {
            Deliver(OnShootButtonPressed);
        }

        private void DeviceOnPropertiesChanged(object sender, EventArgs e)
        {
            ReadValues();
            Deliver(parametersData.RaisePropertyChangedByCamera);
        }

        private void DeviceOnFailed(DeviceError error)
        {
            // Set before Lost is posted. WrongMode and DiskFull have their own values; any other
            // error becomes FATAL_ERROR.
            CameraError = error == DeviceError.WrongMode ? CAMERA_ERROR.INCORRECT_MODE
                : error == DeviceError.DiskFull ? CAMERA_ERROR.NO_FREE_DISK_SPACE : CAMERA_ERROR.FATAL_ERROR;
            Deliver(Lost);
        }

        private void DeviceOnDetached(object sender, EventArgs e)
        {
            Deliver(Lost);
        }

        /// <summary>
        /// The camera went away by itself: released, then Disposed tells the program.
        /// </summary>
        private void Lost()
        {
            Dispose();
            OnDisposed();
        }
    }
}
