/*
 * Checks the camera settings and info windows against the simulated cameras: what they show, what
 * they send, and whether they come back after a restart. Most tests run the whole program with a
 * camera attached and read the window's private controls by field name on the UI thread through
 * the SettingsForm and Control helpers. AppRunner.Camera sends commands to the simulated camera,
 * and AppRunner.Device reads or sets its properties, so a test can change the camera and watch the
 * window follow. The last two tests use ParametersForm and PS3Camera directly, without the main
 * window, to see exactly which values reach the device.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mars.inPhoto.PS.Gui;
using Mars.inPhoto.PS3;
using Mars.inPhoto.PSShared;
using Stubs.Camera;
using Xunit;
using GuiSettings = Mars.inPhoto.PS.Gui.Properties.Settings;
using Id = Mars.inPhoto.PSShared.ParametersData.ParametersId;

namespace inPhoto.Tests
{
    public class SettingsWindowTests
    {
        /// <summary>
        /// Reads the main window's settings form field, which is null whenever the settings window
        /// is closed.
        /// </summary>
        private static ParametersForm SettingsForm(AppRunner app)
        {
            return app.Ui(() => app.Get<ParametersForm>("cameraSettingsForm"));
        }

        private static T Control<T>(AppRunner app, string name)
        {
            return app.Ui(() => AppRunner.Field<T>(SettingsForm(app), name));
        }

        /// <summary>
        /// The camera settings menu item toggles the window; tests click it again at the end to
        /// close it.
        /// </summary>
        private static ParametersForm OpenSettings(AppRunner app)
        {
            app.Click("mnuCameraSettings");
            Assert.NotNull(SettingsForm(app));
            return SettingsForm(app);
        }

        [Fact]
        public void TheSettingsWindowShowsAndChangesTheCameraAndIsThereAgainAfterARestart()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                OpenSettings(app);
                ComboBox whiteBalance = Control<ComboBox>(app, "cbWhiteBalance");
                TrackBar zoom = Control<TrackBar>(app, "tbZoom");
                Assert.Equal("Auto", app.Ui(() => whiteBalance.SelectedItem));
                // The simulated camera reports Auto white balance and a zoom range ending at 12.
                Assert.Equal(12, app.Ui(() => zoom.Maximum));

                app.Ui(() => whiteBalance.SelectedItem = "Cloudy");
                // A choice in the list reaches the device asynchronously, so the test waits for
                // the property to change.
                AppRunner.Wait(() => AppRunner.Device("cam1").Get(DeviceProperty.WhiteBalance) == 2, "the white balance");
                app.Ui(() =>
                {
                    zoom.Value = 3;
                    // Setting the trackbar's Value alone sends nothing; the private key-up handler
                    // is invoked by reflection to make the form send the zoom.
                    typeof(ParametersForm).GetMethod("tbZoom_KeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(SettingsForm(app), new object[] { zoom, new KeyEventArgs(Keys.Right) });
                });
                AppRunner.Wait(() => AppRunner.Device("cam1").Get(DeviceProperty.Zoom) == 3, "the zoom");

                // The settings button toggles the window too: the first press closes it, the
                // second opens it again.
                app.Ui(() => app.Get<Mars.Common.Controls.CommandLink>("btnCameraSettings").PerformClick());
                AppRunner.Wait(() => SettingsForm(app) == null, "the window to close");
                app.Ui(() => app.Get<Mars.Common.Controls.CommandLink>("btnCameraSettings").PerformClick());
                Assert.NotNull(SettingsForm(app));
            }
            // The window was left open when the first run ended, so it must come back by itself on
            // the next start.
            using (AppRunner app = AppRunner.WithCamera())
            {
                AppRunner.Wait(() => SettingsForm(app) != null, "the window after the restart");
                app.Click("mnuCameraSettings");
            }
            // Closing it through the menu before exit stores SettingsVisible as false.
            Assert.False(GuiSettings.Default.SettingsVisible);
        }

        [Fact]
        public void TheModeDialAndTheResolutionShapeTheSettingsLists()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                OpenSettings(app);
                AppRunner.Camera("dial cam1 2");
                // These dial positions are only the simulated camera's values; the test reads the
                // effect from which lists are enabled and what they hold.
                AppRunner.Wait(() => app.Ui(() => Control<ComboBox>(app, "cbAv").Enabled && !Control<ComboBox>(app, "cbTv").Enabled), "Av only");
                AppRunner.Camera("dial cam1 4");
                AppRunner.Wait(() => app.Ui(() => Control<ComboBox>(app, "cbFocusingZone").Items.Contains("Super Macro")), "Super Macro");
                AppRunner.Camera("dial cam1 0");
                AppRunner.Wait(() => app.Ui(() => !Control<ComboBox>(app, "cbFocusingZone").Items.Contains("Super Macro")), "no Super Macro");
                Assert.False(app.Ui(() => Control<ComboBox>(app, "cbAv").Enabled));

                app.Ui(() => Control<ComboBox>(app, "cbImageQuality").SelectedItem = "Superfine");
                AppRunner.Wait(() => AppRunner.Device("cam1").Get(DeviceProperty.ImageQuality) == 2, "Superfine");
                // A smaller resolution makes the program lower the quality on the camera and drop
                // Superfine from the list.
                app.Ui(() => Control<ComboBox>(app, "cbResolution").SelectedItem = "640x480");
                AppRunner.Wait(() => AppRunner.Device("cam1").Get(DeviceProperty.ImageQuality) == 1, "Fine sent to the camera");
                AppRunner.Wait(() => app.Ui(() => !Control<ComboBox>(app, "cbImageQuality").Items.Contains("Superfine")), "no Superfine");
                app.Click("mnuCameraSettings");
            }
        }

        [Fact]
        public void AModelWithoutManualExposureLeavesItsListsDisabled()
        {
            // The basic model is attached as cam3 and offers fewer controls than the pro model.
            using (AppRunner app = AppRunner.WithCamera("cam3 basic"))
            {
                OpenSettings(app);
                Assert.False(app.Ui(() => Control<ComboBox>(app, "cbExpComp").Enabled));
                Assert.False(app.Ui(() => Control<ComboBox>(app, "cbFlashComp").Enabled));
                Assert.DoesNotContain("1600", app.Ui(() => Control<ComboBox>(app, "cbISO").Items.Cast<string>()));
                app.Click("mnuCameraSettings");
            }
        }

        [Fact]
        public void ValuesTheCameraReportsAreStoredAndGivenToTheNextCamera()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                OpenSettings(app);
                app.Ui(() => Control<ComboBox>(app, "cbWhiteBalance").SelectedItem = "Tungsten");
                // A value chosen in the window is also kept in the GUI settings.
                AppRunner.Wait(() => GuiSettings.Default.CPWhiteBalance == "Tungsten", "the stored white balance");
                app.Click("mnuCameraSettings");
                // A second camera connects after the first window has closed; the stored white
                // balance is sent to it, and the test expects the property there to read 3.
                AppRunner.Attach("cam2");
                AppRunner.Wait(() => app.Ui(() => app.Get<ToolStripStatusLabel>("txtStatusbar").Text) == "Connected to Simulated Pro cam2", "the next camera");
                Assert.Equal(3, AppRunner.Device("cam2").Get(DeviceProperty.WhiteBalance));
            }
        }

        [Fact]
        public void TheInfoWindowShowsTheCameraAndFollowsIt()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                app.Click("mnuCameraInfo");
                Label info = app.Ui(() => AppRunner.Field<Label>(app.Get<CameraInfoForm>("cameraInfoForm"), "lblInfo"));
                Assert.Contains("Simulated Pro cam1", app.Ui(() => info.Text));
                // The info label shows model and battery level, then follows the camera's switch
                // to DC power.
                Assert.Contains("Battery: 80%", app.Ui(() => info.Text));
                AppRunner.Camera("battery cam1 dc");
                AppRunner.Wait(() => app.Ui(() => info.Text.Contains("DC power")), "DC power");
                app.Click("mnuCameraInfo");
            }
            // Closing the info window through its menu item stores InfoVisible as false.
            Assert.False(GuiSettings.Default.InfoVisible);
        }

        [Fact]
        public void UpdateAeAfFocusesTheCamera()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                AppRunner.Device("cam1").Set(DeviceProperty.Zoom, 2);
                // Precondition: after the zoom change the device is out of focus, so the focus
                // reached afterwards comes from the button.
                Assert.True(AppRunner.Device("cam1").Focus < 1);
                app.Ui(() => app.Get<Mars.Common.Controls.CommandLink>("btnUpdateAeAf").PerformClick());
                Assert.Equal(1, AppRunner.Device("cam1").Focus);
            }
        }

        /// <summary>
        /// Wraps a simulated pro camera and records the id of every parameter sent with SetParam
        /// before passing it on.
        /// </summary>
        private sealed class RecordingCamera : PS3Camera
        {
            public readonly List<Id> Sent = new List<Id>();

            public RecordingCamera() : base(new SimulatedCamera("recording", "pro")) { }

            public override void SetParam(Id id, object value)
            {
                Sent.Add(id);
                base.SetParam(id, value);
            }
        }

        /// <summary>
        /// The form is used alone, without the main window, so only this camera receives what the
        /// form sends.
        /// </summary>
        [Fact]
        public void TheWindowSendsNoCameraValueBackAndNothingOnceTheCameraIsGone()
        {
            RecordingCamera camera = new RecordingCamera();
            using (ParametersForm form = new ParametersForm())
            {
                form.SetCamera(camera);
                // A value raised as coming from the camera must show in the list without being
                // sent back to it.
                camera.parametersData.SetValue(Id.RedEyeLamp_Camera, 1);
                camera.parametersData.RaisePropertyChangedByCamera();
                Assert.Equal("On", AppRunner.Field<ComboBox>(form, "cbRedEyeCorr").SelectedItem);
                Assert.Empty(camera.Sent);

                // After the camera is detached, changing a list must send nothing.
                form.SetCamera(null);
                AppRunner.Field<ComboBox>(form, "cbWhiteBalance").SelectedItem = "Cloudy";
                Assert.Empty(camera.Sent);
            }
            // The camera is disposed only after the form that held it.
            camera.Dispose();
        }

        [Fact]
        public void OnlyValuesTheCameraOffersReachIt()
        {
            SimulatedCamera device = new SimulatedCamera("rules", "basic");
            PS3Camera camera = new PS3Camera(device);
            try
            {
                // The basic model offers ISO only up to 400.
                Assert.Equal(new[] { "Auto", "100", "200", "400" }, camera.parametersData.ISOSpeedList.AllParameters);
                // An ISO the model does not offer, an empty white balance and a zoom of 5 are all
                // refused, so the device keeps 0 for each.
                camera.SetParam(Id.ISOSpeed, "1600");
                camera.SetParam(Id.WhiteBalance, "");
                camera.SetParam(Id.Zoom, 5);
                Assert.Equal(0, device.Get(DeviceProperty.ISOSpeed));
                Assert.Equal(0, device.Get(DeviceProperty.WhiteBalance));
                Assert.Equal(0, device.Get(DeviceProperty.Zoom));
                camera.SetParam(Id.WhiteBalance, "Daylight");
                camera.SetParam(Id.Zoom, 4);
                Assert.Equal(1, device.Get(DeviceProperty.WhiteBalance));
                // Values sent are visible in the GUI properties only once the camera reports them
                // back, hence the wait.
                AppRunner.Wait(() => camera.parametersData.WhiteBalance_Gui == "Daylight" && camera.parametersData.Zoom_Gui == 4, "the values the camera reports");
                // Reading a value the model does not support throws rather than returning a
                // default.
                Assert.Throws<System.InvalidOperationException>(() => camera.parametersData.Av_Gui);
            }
            finally
            {
                camera.Dispose();
            }
        }
    }
}
