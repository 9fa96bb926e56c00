/*
 * Opens the options and processing settings windows through the main window, checks that changes
 * are stored only when OK is pressed, and runs the program's reset switch in a separate process.
 * Open and Press share the pattern the other tests use: post the menu item, wait for the window,
 * then press a button on the window's thread without waiting for it. Static settings and the
 * language list are shared with every other test, so the tests that change them put them back in a
 * finally block. The reset test needs its own home folder so it writes a user.config apart from
 * the test process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.FaceDetectionConfigure;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.PS.Gui;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;
using GuiSettings = Mars.inPhoto.PS.Gui.Properties.Settings;
using Res = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace inPhoto.Tests
{
    public class OptionsTests
    {
        private static OptionsForm Open(AppRunner app, string item)
        {
            app.Post(item);
            return AppRunner.Open<OptionsForm>();
        }

        /// <summary>
        /// OK presses the accept button and any other result the cancel button; BeginInvoke lets
        /// the caller answer a message box the press may raise.
        /// </summary>
        private static void Press(Form form, DialogResult result)
        {
            form.BeginInvoke(new Action(() => (result == DialogResult.OK ? (Button)form.AcceptButton : (Button)form.CancelButton).PerformClick()));
        }

        [Fact]
        public void OptionsAreStoredOnOkOnlyAndTheNextCaptureUsesThem()
        {
            string folder = Path.Combine(AppRunner.CaptureFolder, "options");
            try
            {
                using (AppRunner app = AppRunner.WithCamera())
                {
                    // Adding a second language gives the language list an entry at index 1 to pick
                    // below.
                    Languages.List.Add(new Language("de"));
                    OptionsForm form = Open(app, "mnuOptions");
                    // Hide-to-tray is ticked and then cancelled, so the setting must stay false.
                    form.Invoke(new Action(() => AppRunner.Field<CheckBox>(form, "chkHideToTray").Checked = true));
                    Press(form, DialogResult.Cancel);
                    AppRunner.Wait(() => form.IsDisposed, "the options to close");
                    Assert.False(CoreSettings.Default.HideToTray);

                    form = Open(app, "mnuOptions");
                    // The full options window shows these four tabs in this order.
                    Assert.Equal(new[] { "General", "Processing", "Capture to file", "Voice" }, form.Invoke(new Func<string[]>(() => AppRunner.Field<TabControl>(form, "tabs").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray())));
                    form.Invoke(new Action(() =>
                    {
                        AppRunner.Field<TextBox>(form, "txtCaptureFolder").Text = folder;
                        AppRunner.Field<ComboBox>(form, "cbLanguage").SelectedIndex = 1;
                    }));
                    Press(form, DialogResult.OK);
                    // Picking another language brings up a message that must be answered before
                    // the settings are saved.
                    Assert.Equal(Res.Options_LanguageSelected, AppRunner.Answer(DialogResult.OK));
                    AppRunner.Wait(() => CoreSettings.Default.CaptureFolder == folder, "the capture folder");
                    // Reload checks that the language reached the saved settings, not only the
                    // in-memory copy.
                    CoreSettings.Default.Reload();
                    Assert.Equal("de", CoreSettings.Default.Language);

                    app.Ui(() => app.Get<Mars.Common.Controls.CommandLink>("btnCaptureFile").PerformClick());
                    // A capture made after OK must land in the new folder, one file in it.
                    AppRunner.Wait(() => Directory.Exists(folder) && Directory.GetFiles(folder).Length == 1, "a capture in the new folder");
                }
            }
            finally
            {
                // Restores the shared capture folder and language and drops the added language
                // even if an assertion failed.
                CoreSettings.Default.CaptureFolder = AppRunner.CaptureFolder;
                CoreSettings.Default.Language = "en";
                Languages.List.RemoveAll(l => l.Id == "de");
            }
        }

        [Fact]
        public void TheProcessingSettingsOpenFromTheMenuAndTheButton()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                OptionsForm form = Open(app, "mnuProcessingSettings");
                // Opened from the processing menu item, the options window holds a single tab;
                // Single throws if it holds more.
                Assert.Equal("Processing", form.Invoke(new Func<string>(() => AppRunner.Field<TabControl>(form, "tabs").TabPages.Cast<TabPage>().Single().Text)));
                Press(form, DialogResult.Cancel);
                AppRunner.Wait(() => form.IsDisposed, "the settings to close");
                // The button press is posted with BeginInvoke so the test thread is free to wait
                // for the window it opens.
                app.Form.BeginInvoke(new Action(() => app.Get<Mars.Common.Controls.CommandLink>("btnProcessingSettings").PerformClick()));
                form = AppRunner.Open<OptionsForm>();
                Press(form, DialogResult.Cancel);
                AppRunner.Wait(() => form.IsDisposed, "the settings to close");
            }
        }

        [Fact]
        public void TheFaceDetectorSwitchOpensItsSettingsWithTheWindow()
        {
            AppRunner.Attach();
            // The runner is started with the face detector switch, and the detector's settings
            // window must appear together with the main window.
            using (new AppRunner(CommandLine.Switch))
            {
                Press(AppRunner.Open<FaceDetectorConfigure>(), DialogResult.OK);
                AppRunner.Wait(() => !AppRunner.OpenForms().OfType<FaceDetectorConfigure>().Any(), "the settings to close");
            }
            // A command line holding only another switch leaves FaceDetectionHelper false.
            CommandLine.ProcCommandLine(new[] { "/other" });
            Assert.False(CoreSettings.Default.FaceDetectionHelper);
        }

        [Fact]
        public void TheResetSwitchPutsTheSavedSettingsBackToTheirDefaultsAndEndsWithoutAWindow()
        {
            // The program as a user starts it, with settings of its own.
            string home = Path.Combine(Path.GetTempPath(), "inPhoto.Home." + Guid.NewGuid().ToString("N"));
            // Runs inPhoto.exe under mono with /RESET and returns what it printed; it must end
            // within 60 seconds with exit code 0.
            Func<string> reset = () =>
            {
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "inPhoto.exe") + "\" /RESET") { UseShellExecute = false, RedirectStandardOutput = true };
                // HOME points at a new temporary folder and the XDG variables are removed, so the
                // saved settings of this run are found only under that folder.
                start.EnvironmentVariables["HOME"] = home;
                start.EnvironmentVariables.Remove("XDG_DATA_HOME");
                start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
                using (Process process = Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    Assert.Equal(0, process.ExitCode);
                    return output;
                }
            };
            Assert.Contains(Res.Options_ResetDefault, reset());
            // Single also asserts that exactly one user.config was written.
            string file = Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).Single();
            XDocument config = XDocument.Load(file);
            // The lambda reads the variable config, so after config is reloaded below it looks up
            // values in the new document.
            Func<string, XElement> value = name => config.Descendants("setting").Single(s => (string)s.Attribute("name") == name).Element("value");
            // Two values are changed from their defaults in the file, then a second reset must put
            // them back.
            value("ControlRecPause").Value = "True";
            value("CaptureFolder").Value = home;
            config.Save(file);
            reset();
            config = XDocument.Load(file);
            Assert.Equal("False", value("ControlRecPause").Value);
            Assert.NotEqual(home, value("CaptureFolder").Value);
            // With an argument list of "reset" without the slash, Reset is expected to return
            // false; the callback passed to it throws if it is run.
            Assert.False(ResetOptions.Reset(new[] { "reset" }, () => throw new InvalidOperationException()));
        }
    }
}
