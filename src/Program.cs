/*
 * Starts the application. Main first handles command-line cases that end early: an options reset,
 * or "RunService", which exits with the activation service's code. It then returns if
 * IsAppAlreadyRunning reports another instance. Otherwise it collects the config file names,
 * passes them to AppInfo and adds them to crash reports, and sets up logging, protection, language
 * and activation. It subscribes the TWAIN handlers, starts the listener, creates MainForm and runs
 * the message loop. When the loop ends it undoes these steps in reverse order. Each TWAIN handler
 * moves itself onto the UI thread, then changes the form's mode or brings it to the front.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Configuration;

using Mars.Common;
using Mars.Common.Logging;
using Mars.Common.Exeptions;
using Mars.Common.Tools;

using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.Core.FaceDetectionConfigure;

namespace Mars.inPhoto.PS.Gui
{
    static class Program
    {
        static string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Stays null until just before Application.Run, so the TWAIN handlers must check it.
        /// </summary>
        internal static FormMain MainForm { get; private set; }

        static void TWAINOnCloseDs(object sender, EventArgs e)
        {
            // The listener starts before MainForm is assigned, so events that arrive that early
            // are dropped here.
            if (MainForm == null)
                return;

            // BeginInvoke calls this same handler again with the same arguments; on that second
            // pass InvokeRequired is false, so the mode change below runs only on the UI thread.
            if (MainForm.InvokeRequired)
            {
                // post to UI thread
                MainForm.BeginInvoke(new EventHandler(TWAINOnCloseDs), new object[] { sender, e });
                return;
            }

            MainForm.ChangeAppMode(ApplicationMode.Standalone);
        }

        static void TWAINOnOpenDs(object sender, EventArgs e)
        {
            if (MainForm == null)
                return;
            if (MainForm.InvokeRequired)
            {
                // post to UI thread
                MainForm.BeginInvoke(new EventHandler(TWAINOnOpenDs), new object[] { sender, e });
                return;
            }

            MainForm.ChangeAppMode(ApplicationMode.Twain);
        }

        static void TWAINOnGoToForeground(object sender, EventArgs e)
        {
            if (MainForm == null)
                return;
            if (MainForm.InvokeRequired)
            {
                // post to UI thread
                MainForm.BeginInvoke(new EventHandler(TWAINOnGoToForeground), new object[] { sender, e });
                return;
            }

            // A hidden form is shown first so that bringing its handle to the front has a window
            // to raise.
            if (!MainForm.Visible)
                MainForm.Show();

            UnmanagedUtilities.BringAppToFront(MainForm.Handle);
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Options reset
            if (ResetOptions.Reset(args, FormMain.ResetOptions))
                return;



            // Face detection configure
            CommandLine.ProcCommandLine(args);

            // Run service & exit
            if (args.Contains("RunService"))
            {
                ExitCode exitCode = ActivationCheck.StartActivationService();
                // Environment.Exit ends the process here, so a service run never reaches the
                // single-instance check or the GUI.
                Environment.Exit((int)exitCode);
            }


            // Check if app already running
            if (UnmanagedUtilities.IsAppAlreadyRunning("inPhoto2Running"))
                return;

            // Makes relative paths resolve against the executable's folder rather than the launch
            // directory.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));

            string configFileName = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // Get only filename part
            if (!string.IsNullOrEmpty(configFileName))
                configFileName = Path.GetFileName(configFileName);

            // Explicit get and reserve config file name
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            string userConfigFileName = configuration.FilePath;

            string[] dependencies = new string[]
            {
                configFileName,
                userConfigFileName,

                "activationlib.dll.config"
            };

            ProductType productType = ProductType.PS3;
            AppInfo.Init("inPhoto", AssemblyVersion, DeviceType.Camera, productType, dependencies);
            AppInfo.LoadPersonalizeStrings();

            UnhandledExceptionsHandler.Start();

            foreach (string dependency in dependencies)
            {
                UnhandledExceptionsHandler.AddReportFile(dependency);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Log.Init();
            Log.Info("Started");

            ProtectionStatus.AppCode = 39;
            ProtectionStatus.AppCode = 27;
            ProtectionStatus.DemoMode = true;

            Languages.LoadList();
            Languages.SelectedId = Core.Properties.Settings.Default.Language;

            ActivationCheck.Handle();

            // The handlers are attached before StartTWAINListener so that no early event is lost.
            UnmanagedUtilities.OnGoToForeground += TWAINOnGoToForeground;
            UnmanagedUtilities.OnOpenDS += TWAINOnOpenDs;
            UnmanagedUtilities.OnCloseDS += TWAINOnCloseDs;
            UnmanagedUtilities.StartTWAINListener();

            MainForm = new FormMain();

            // The "/twain" argument switches the form into TWAIN-started mode before it is first
            // shown.
            if (args.Contains("/twain"))
                MainForm.SetTWAINStartedMode();

            // Blocks until the main form closes; the teardown below runs only after that.
            Application.Run(MainForm);

            UnmanagedUtilities.StopTWAINListener();
            UnmanagedUtilities.OnGoToForeground -= TWAINOnGoToForeground;
            UnmanagedUtilities.OnOpenDS -= TWAINOnOpenDs;
            UnmanagedUtilities.OnCloseDS -= TWAINOnCloseDs;

            UnhandledExceptionsHandler.Stop();
        }
    }
}
