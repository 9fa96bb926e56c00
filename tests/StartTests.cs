/*
 * Starts the program without a camera and checks demo mode, then checks that the window's place
 * and size are saved on exit and restored on the next start.
 */
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.inPhoto.Core;
using Xunit;
using GuiSettings = Mars.inPhoto.PS.Gui.Properties.Settings;

namespace inPhoto.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutCameraTheWindowOpensInDemoModeWithTheCameraCommandsDisabled()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                // Without a camera the title names demo mode and every camera command is disabled.
                Assert.Equal(AppInfo.ProductName + " - " + TxtRes.DemoMode, app.Ui(() => app.Form.Text));
                Assert.Equal("No camera connected", app.Ui(() => app.Get<ToolStripStatusLabel>("txtStatusbar").Text));
                Assert.False(app.Ui(() => app.Form.IsCaptureToFileEnabled));
                Assert.False(app.Ui(() => app.Form.IsCaptureToTwainEnabled));
                Assert.False(app.Ui(() => app.Form.IsUpdateAeAfEnabled));
                Assert.False(app.Ui(() => app.Get<CommandLink>("btnCameraSettings").Enabled));
                Assert.False(app.Ui(() => app.Get<ToolStripMenuItem>("mnuRotateRight").Enabled));
                Assert.Equal("Capture to File", app.Ui(() => app.Get<CommandLink>("btnCaptureFile").Text));
                // English captions are expected, so this test depends on the language setting
                // being English.
                Assert.Equal("&File", app.Ui(() => app.Form.MainMenuStrip.Items[0].Text));
            }
        }

        [Fact]
        public void ExitStoresTheWindowPlaceAndTheNextStartRestoresIt()
        {
            using (AppRunner app = new AppRunner())
            {
                // Place and size are changed on the UI thread; leaving the using block exits the
                // program, which stores them.
                app.Ui(() =>
                {
                    app.Form.Location = new Point(40, 30);
                    app.Form.Size = new Size(900, 620);
                });
            }

            // Reload reads the saved value back from disk, not the copy still in memory.
            GuiSettings.Default.Reload();
            Assert.Equal(new Point(40, 30), GuiSettings.Default.MainLocation);

            using (AppRunner app = new AppRunner())
            {
                Assert.Equal(new Point(40, 30), app.Ui(() => app.Form.Location));
                Assert.Equal(new Size(900, 620), app.Ui(() => app.Form.Size));
            }
        }
    }
}
