/*
 * Checks how the program finds, keeps and loses cameras: choosing one in CameraSelectForm,
 * Reconnect, cameras plugged in or unplugged while it runs, reported failures, and a camera that
 * can't be opened. Devices are driven with AppRunner.Camera commands such as plug, unplug, shoot
 * and fail. Message boxes are answered with AppRunner.Answer, whose return is compared with the
 * expected resource text. The connected camera is read from the status text, which names its model
 * and id.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.inPhoto.PS.Gui;
using Stubs.Camera;
using Xunit;
using GuiSettings = Mars.inPhoto.PS.Gui.Properties.Settings;
using Res = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace inPhoto.Tests
{
    public class ConnectionTests
    {
        private static void Select(AppRunner app, string camera, DialogResult result)
        {
            // Posted rather than clicked, like the other menu item here that opens a modal dialog
            // the test then has to answer.
            app.Post("mnuSelectCamera");
            CameraSelectForm form = AppRunner.Open<CameraSelectForm>();
            form.Invoke(new System.Action(() =>
            {
                ListBox list = AppRunner.Field<ListBox>(form, "lstCameras");
                // Both attached cameras are listed, and the preselected one is the last camera
                // stored in the settings.
                Assert.Equal(2, list.Items.Count);
                Assert.Equal(GuiSettings.Default.LastCamera, ((Mars.inPhoto.PSShared.AbstractCameraInfo)list.SelectedItem).InternalName);
                // The entry is found by the end of its text, for example "cam2"; setting
                // DialogResult closes the modal form with that result.
                list.SelectedItem = list.Items.Cast<object>().Single(c => c.ToString().EndsWith(camera));
                form.DialogResult = result;
            }));
        }

        private static void WaitForLiveView(AppRunner app)
        {
            Image frame = app.Ui(() => app.Get<LiveViewSurface>("liveViewSurface").Image);
            // Waits for an Image object different from the one shown at the start, which means at
            // least one new frame has arrived.
            AppRunner.Wait(() => app.Ui(() => app.Get<LiveViewSurface>("liveViewSurface").Image) != frame, "the live view again");
        }

        [Fact]
        public void TheChosenCameraIsConnectedAndReconnectTakesItAgain()
        {
            // With two cameras attached, the program connects cam1 on its own at start.
            AppRunner.Attach("cam1", "cam2");
            using (AppRunner app = new AppRunner())
            {
                AppRunner.Wait(() => app.Status == "Connected to Simulated Pro cam1", "the first camera");
                Select(app, "cam2", DialogResult.OK);
                AppRunner.Wait(() => app.Status == "Connected to Simulated Pro cam2", "the chosen camera");
                // Cancelling the dialog keeps cam2 connected.
                Select(app, "cam1", DialogResult.Cancel);
                app.Click("mnuCameraSettings");
                app.Click("mnuCameraInfo");
                Form settings = app.Ui(() => app.Get<Form>("cameraSettingsForm"));
                // Reconnect completes within the click: cam2 is connected again, the settings
                // window is a new instance, and the info window is open as well.
                app.Click("mnuReconnect");
                Assert.Equal("Connected to Simulated Pro cam2", app.Status);
                Assert.True(app.Ui(() => app.Get<Form>("cameraSettingsForm") != settings && app.Get<Form>("cameraSettingsForm") != null && app.Get<Form>("cameraInfoForm") != null));
                WaitForLiveView(app);
                app.Click("mnuCameraSettings");
                app.Click("mnuCameraInfo");
                // Counts the files before the shoot so the wait can see one more.
                int captures = Directory.Exists(AppRunner.CaptureFolder) ? Directory.GetFiles(AppRunner.CaptureFolder).Length : 0;
                AppRunner.Camera("shoot cam2");
                AppRunner.Wait(() => Directory.Exists(AppRunner.CaptureFolder) && Directory.GetFiles(AppRunner.CaptureFolder).Length > captures, "a capture by the shoot button");
            }
        }

        [Fact]
        public void WithSeveralCamerasAndNoneUsedLastReconnectAsks()
        {
            AppRunner.Attach("cam5", "cam6");
            // Saved as a name no attached camera has, so the program can't pick the last one used.
            GuiSettings.Default.LastCamera = "gone";
            GuiSettings.Default.Save();
            using (AppRunner app = new AppRunner())
            {
                AppRunner.Wait(() => app.Status == "Connected to Simulated Pro cam5", "the first camera");
                // Set again before Reconnect so it still names no attached camera at that point;
                // Reconnect then opens the selection dialog, which is cancelled.
                GuiSettings.Default.LastCamera = "gone";
                app.Post("mnuReconnect");
                CameraSelectForm form = AppRunner.Open<CameraSelectForm>();
                form.Invoke(new System.Action(() => form.DialogResult = DialogResult.Cancel));
            }
        }

        [Fact]
        public void PluggedCamerasConnectByThemselvesAndOldModelsAreTurnedAway()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                AppRunner.Camera("plug cam1");
                // A plugged camera first shows the new-camera text, then the connected status.
                AppRunner.Wait(() => app.Status == Res.Main_NewCameraInit, "the new camera text");
                AppRunner.Wait(() => app.Status == "Connected to Simulated Pro cam1", "the plugged camera");
                // An old model is refused with a message box, which is answered OK.
                AppRunner.Camera("plug old1 old");
                Assert.Equal(Res.Main_OldCameraConnected, AppRunner.Answer(DialogResult.OK));
            }
        }

        [Fact]
        public void UnpluggingStopsTheCameraAndTheWindowsComeBackWithTheNext()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                app.Click("mnuCameraSettings");
                app.Click("mnuCameraInfo");
                AppRunner.Camera("unplug cam1");
                // Unplugging disables capture and camera settings, clears the live view and closes
                // both camera windows.
                AppRunner.Wait(() => app.Status == Res.Main_NoCameraToolTip, "the no-camera text");
                Assert.False(app.Ui(() => app.Form.IsCaptureToFileEnabled || app.Get<CommandLink>("btnCameraSettings").Enabled));
                Assert.Null(app.Ui(() => app.Get<LiveViewSurface>("liveViewSurface").Image));
                Assert.Null(app.Ui(() => app.Get<Form>("cameraSettingsForm") ?? app.Get<Form>("cameraInfoForm")));
                AppRunner.Camera("plug cam1");
                // Both windows open again by themselves once a camera is back.
                AppRunner.Wait(() => app.Ui(() => app.Get<Form>("cameraSettingsForm") != null && app.Get<Form>("cameraInfoForm") != null), "the windows again");
                app.Click("mnuCameraSettings");
                app.Click("mnuCameraInfo");
            }
        }

        [Fact]
        public void LosingTheCameraOverAndOverWithBothWindowsOpenKeepsTheProgramRunning()
        {
            // The camera keeps telling of its battery, also while it is being lost.
            bool done = false;
            // A background thread sets Battery on every device on the bus about every millisecond,
            // cycling through 0..99, so device activity goes on during each loss; IsBackground
            // keeps it from holding the process open.
            new Thread(() =>
            {
                // done is read with Volatile.Read so that the write in finally is seen and the
                // loop ends.
                for (int level = 0; !Volatile.Read(ref done); level = (level + 1) % 100, Thread.Sleep(1))
                    foreach (SimulatedCamera device in CameraBus.Cameras)
                        device.Set(DeviceProperty.Battery, level);
            }) { IsBackground = true }.Start();
            try
            {
                using (AppRunner app = AppRunner.WithCamera())
                {
                    app.Click("mnuCameraSettings");
                    app.Click("mnuCameraInfo");
                    // Fifty unplug and plug rounds, each waiting for the camera and both windows
                    // to be back before the next.
                    for (int i = 0; i < 50; i++)
                    {
                        AppRunner.Camera("unplug cam1");
                        AppRunner.Wait(() => app.Status == Res.Main_NoCameraToolTip, "the no-camera text");
                        AppRunner.Camera("plug cam1");
                        AppRunner.Wait(() => app.Ui(() => app.Form.IsCameraConnected && app.Get<Form>("cameraSettingsForm") != null && app.Get<Form>("cameraInfoForm") != null), "the camera and its windows");
                    }
                    // No error report dialog may be open after the rounds, and the live view must
                    // still be updating.
                    Assert.DoesNotContain(app.Ui(() => Application.OpenForms.Cast<Form>().ToArray()), f => f is ErrorReportDialog);
                    WaitForLiveView(app);
                    app.Click("mnuCameraSettings");
                    app.Click("mnuCameraInfo");
                }
            }
            finally
            {
                Volatile.Write(ref done, true);
            }
        }

        [Fact]
        public void CameraFailuresAreToldAndOkReconnects()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                // A fatal failure shows Camera_FatalError and leaves no camera connected.
                AppRunner.Camera("fail cam1 fatal");
                Assert.Equal(Res.Camera_FatalError, AppRunner.Answer(DialogResult.OK));
                AppRunner.Wait(() => app.Status == Res.Main_NoCameraToolTip, "the no-camera text");

                app.Click("mnuReconnect");
                // A wrong-mode failure is answered Cancel and leaves the wrong-mode status.
                AppRunner.Camera("fail cam1 mode");
                Assert.Equal(Res.Main_IncorrectCameraModeExt, AppRunner.Answer(DialogResult.Cancel));
                AppRunner.Wait(() => app.Status == Res.Main_StatusIncorrectMode, "the wrong-mode status");

                app.Click("mnuReconnect");
                AppRunner.Camera("fail cam1 disk");
                Assert.Equal(Res.Main_NoFreeDiskSpace, AppRunner.Answer(DialogResult.OK));
                // After the disk-full message is answered OK, the camera is connected again.
                AppRunner.Wait(() => app.Status == "Connected to Simulated Pro cam1", "the reconnected camera");
            }
        }

        [Fact]
        public void ACameraThatCantBeOpenedLeavesTheInterfaceDisabled()
        {
            AppRunner.Attach("cam4 busy");
            using (AppRunner app = new AppRunner())
            {
                // The busy camera is not connected, so everything that needs a camera stays
                // disabled and the first child of the live-view surface stays hidden.
                Assert.Equal(Res.Main_NoCameraToolTip, app.Status);
                Assert.False(app.Ui(() => app.Form.IsCaptureToFileEnabled || app.Get<CommandLink>("btnCameraSettings").Enabled));
                Assert.False(app.Ui(() => app.Get<Control>("liveViewSurface").Controls[0].Visible));

                // A plugged camera connects the first in the list, the busy one again.
                AppRunner.Camera("plug cam1");
                AppRunner.Wait(() => app.Status == Res.Main_NewCameraInit, "the new camera text");
                AppRunner.Wait(() => app.Status == Res.Main_NoCameraToolTip, "the busy camera to fail again");
                // With cam1 stored as the last camera, Reconnect connects it within the click.
                GuiSettings.Default.LastCamera = "cam1";
                app.Click("mnuReconnect");
                Assert.Equal("Connected to Simulated Pro cam1", app.Status);

                // Chosen while another camera is connected, that one is released all the same.
                Select(app, "cam4", DialogResult.OK);
                AppRunner.Wait(() => app.Status == Res.Main_NoCameraToolTip, "the no-camera text");
                // Afterwards no camera is connected and capture is off; Reconnect then brings cam1
                // back, and its live view resumes.
                Assert.False(app.Ui(() => app.Form.IsCaptureToFileEnabled || app.Form.IsCameraConnected));
                app.Click("mnuReconnect");
                Assert.Equal("Connected to Simulated Pro cam1", app.Status);
                WaitForLiveView(app);
            }
        }
    }
}
