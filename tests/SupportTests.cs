/*
 * Covers the program's support features: tray hiding, help, error reports, the update check, the
 * about window, the log and the activation service. Most tests run the program in-process through
 * AppRunner and answer its windows on their own threads. The update check talks to a small HTTP
 * server the test starts on a local port, whose reply the test changes between checks. Run and the
 * activation test start a separate mono process instead, so only its exit code is checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Logging;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.PS.Gui;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;
using Res = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace inPhoto.Tests
{
    public class SupportTests
    {
        private static Process Run(string args)
        {
            // Starts the assembly that holds FormMain as a new mono process with the given
            // arguments.
            return Process.Start(new ProcessStartInfo("mono", typeof(FormMain).Assembly.Location + " " + args) { UseShellExecute = false });
        }

        [Fact]
        public void HideToTrayHidesOnCloseAndTheTrayMenuRestoresOrEnds()
        {
            CoreSettings.Default.HideToTray = true;
            AppRunner.Attach();
            try
            {
                using (AppRunner app = new AppRunner())
                {
                    // With HideToTray on, closing the window only hides it and shows the tray
                    // icon.
                    app.Ui(() => app.Form.Close());
                    Assert.False(app.Ui(() => app.Form.Visible));
                    Assert.True(app.Ui(() => app.Get<NotifyIcon>("trayIcon").Visible));
                    app.Ui(() => app.Get<ToolStripMenuItem>("restoreToolStripMenuItem").PerformClick());
                    Assert.True(app.Ui(() => app.Form.Visible));
                    app.Ui(() => app.Get<ToolStripMenuItem>("closeToolStripMenuItem").PerformClick());
                    // The tray's close item ends the program for real, so the form is disposed.
                    Assert.True(app.Form.IsDisposed);
                }
            }
            finally
            {
                // HideToTray is shared with other tests and is turned off even after a failure.
                CoreSettings.Default.HideToTray = false;
            }
        }

        [Fact]
        public void HelpWithoutAHelpFileSaysWhereItWasLookedFor()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                app.Post("helpToolStripMenuItem");
                string message = AppRunner.Answer(DialogResult.OK);
                Assert.StartsWith(Res.Main_NoHelpFile, message);
                // With no help file, the message ends with the name of the file it looked for.
                Assert.EndsWith("inPhotoPS3_en.chm", message);
            }
        }

        [Fact]
        public void TheErrorReportHoldsTheConfigFilesAndUnhandledExceptionsOpenIt()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                app.Post("mnuHelpContent");
                ErrorReportDialog dialog = AppRunner.Open<ErrorReportDialog>();
                string saved = Path.GetTempFileName();
                dialog.Invoke(new Action(() =>
                {
                    // The report is saved to a temporary file and read back; it must name each
                    // configuration file.
                    dialog.SaveReport(saved);
                    dialog.Close();
                }));
                string report = File.ReadAllText(saved);
                foreach (string file in AppInfo.ConfigFiles)
                    Assert.Contains("File: " + file, report);

                bool thrown = false;
                app.Ui(() =>
                {
                    // A control whose first paint throws gives the program an exception that no
                    // code catches; the flag makes it throw only once, so later repaints draw
                    // normally.
                    Control faulty = new Control();
                    faulty.Paint += (sender, e) =>
                    {
                        if (thrown)
                            return;
                        thrown = true;
                        throw new InvalidOperationException("unexpected");
                    };
                    app.Form.Controls.Add(faulty);
                    faulty.Invalidate();
                });
                dialog = AppRunner.Open<ErrorReportDialog>();
                // The unhandled exception opens the error report dialog, and its text holds the
                // exception's message.
                Assert.Contains("unexpected", dialog.Invoke(new Func<string>(() => AppRunner.Field<TextBox>(dialog, "txtReport").Text)) as string);
                dialog.Invoke(new Action(dialog.Close));
            }
        }

        [Fact]
        public void AReportHoldsItsFilesContentsAndNamesTheMissingOnes()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<setting name=\"Language\" />");
            // The report is built directly from one file that exists and one that does not.
            string text = new ErrorReport("P", new InvalidOperationException("boom"), new System.Collections.Generic.List<string> { file, file + ".gone" }, null, true).ToText(true);
            Assert.Contains("P (fatal)", text);
            Assert.Contains("boom", text);
            // An existing file is given by name, a new line and then its contents; the missing one
            // is followed by "(missing)".
            Assert.Contains("File: " + file + Environment.NewLine + "<setting name=\"Language\" />", text);
            Assert.Contains("File: " + file + ".gone" + Environment.NewLine + "(missing)", text);
        }

        [Fact]
        public void TheUpdateCheckOffersANewerVersionAndKeepsQuietAtStartWhenUpToDate()
        {
            // A port from 47900 to 47949 is picked at random for the local server.
            int port = 47900 + new Random().Next(50);
            string version = AppInfo.Version ?? "2.0.0.0";
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Each request is answered with the current value of version, read when it comes in,
            // so the test can change the answer between checks.
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = server.GetContext();
                        byte[] body = Encoding.ASCII.GetBytes(version);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            // Points the update check at the local server.
            CoreSettings.Default.UpdateUrl = "http://127.0.0.1:" + port + "/version";
            AppRunner.Attach();
            try
            {
                using (AppRunner app = new AppRunner())
                {
                    // Once the program is running, the server answers with the program's own
                    // version, so the manual check reports it as the newest.
                    version = AppInfo.Version;
                    app.Post("miCheckForUpdates");
                    Assert.Equal(string.Format(TxtRes.Update_Newest, AppInfo.ProductName), AppRunner.Answer(DialogResult.OK));
                    // A higher version makes the next check offer it.
                    version = "99.0";
                    app.Post("miCheckForUpdates");
                    Assert.Contains("99.0 is available", AppRunner.Answer(DialogResult.OK));
                    // No message box may be left open, which includes one from a check at start
                    // while the version was current.
                    Assert.DoesNotContain(AppRunner.OpenForms(), f => f.GetType().Name == "MessageBoxForm");
                }
            }
            finally
            {
                server.Close();
                // The update address is put back to a fixed local address.
                CoreSettings.Default.UpdateUrl = "http://127.0.0.1:47812/version";
            }
        }

        [Fact]
        public void AboutShowsTheProductAndTheLogRecordsStartAndCamera()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                app.Post("mnuAbout");
                AboutForm about = AppRunner.Open<AboutForm>();
                string text = about.Invoke(new Func<string>(() => AppRunner.Field<Label>(about, "lblAbout").Text)) as string;
                Assert.Contains(AppInfo.ProductName, text);
                Assert.Contains(AppInfo.Version, text);
                about.Invoke(new Action(about.Close));
            }
            // The log is read after the program has exited: it must record the start, and its last
            // line the camera connection.
            string[] log = File.ReadAllLines(Log.FileName);
            Assert.Contains(log, line => line.EndsWith("Started"));
            Assert.EndsWith("Connected to Simulated Pro cam1", log.Last());
        }

        [Fact]
        public void TheActivationServiceIsRefusedAndEndsWithoutAWindow()
        {
            // The RunService argument must end the process within 15 seconds with exit code 1.
            using (Process service = Run("RunService"))
            {
                Assert.True(service.WaitForExit(15000));
                Assert.Equal(1, service.ExitCode);
            }
        }
    }
}
