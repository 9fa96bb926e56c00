using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mars.inPhoto.PS.Gui;
using Stubs.Camera;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace inPhoto.Tests
{
    /// <summary>
    /// Runs Program.Main as a user starts it, on its own UI thread, until Exit.
    /// </summary>
    internal sealed class AppRunner : IDisposable
    {
        private readonly Thread thread;

        /// <summary>
        /// The tests' own camera control file and capture folder.
        /// </summary>
        static AppRunner()
        {
            string folder = Path.Combine(Path.GetTempPath(), "inPhoto.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ControlFile = Path.Combine(folder, "cameras.txt");
            File.WriteAllText(ControlFile, string.Empty);
            Environment.SetEnvironmentVariable("INPHOTO_CAMERAS", ControlFile);
            CaptureFolder = Path.Combine(folder, "captures");
            Mars.inPhoto.Core.Properties.Settings.Default.CaptureFolder = CaptureFolder;
        }

        public static string ControlFile { get; private set; }

        public static string CaptureFolder { get; private set; }

        /// <summary>
        /// A line for the stand-in cameras, e.g. "shoot cam1".
        /// </summary>
        public static void Camera(string line)
        {
            File.AppendAllText(ControlFile, line + "\n");
        }

        /// <summary>
        /// Exactly these cameras attached, as "id" or "id kind".
        /// </summary>
        public static void Attach(params string[] cameras)
        {
            CameraBus.Start();
            string[] ids = cameras.Select(c => c.Split(' ')[0]).ToArray();
            foreach (SimulatedCamera camera in CameraBus.Cameras.Where(c => !ids.Contains(c.Id)))
                Camera("unplug " + camera.Id);
            foreach (string camera in cameras.Where(c => CameraBus.Cameras.All(a => a.Id != c.Split(' ')[0])))
                Camera("plug " + camera);
            Wait(() => CameraBus.Cameras.Select(c => c.Id).OrderBy(id => id).SequenceEqual(ids.OrderBy(id => id)), "the cameras");
        }

        public AppRunner(params string[] args)
        {
            FormMain previous = Program.MainForm;
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            thread = new Thread(() => main.Invoke(null, new object[] { args }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Wait(() => Program.MainForm != previous && Program.MainForm.IsHandleCreated && Program.MainForm.Visible, "the main window");
            Form = Program.MainForm;
            // Shown has run once the status bar says something.
            Wait(() => Ui(() => Get<ToolStripStatusLabel>("txtStatusbar").Text.Length > 0), "the window to be shown");
        }

        public FormMain Form { get; private set; }

        public static void Wait(Func<bool> condition, string what, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(50);
            }
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// A private member of the main window, e.g. a control.
        /// </summary>
        public T Get<T>(string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Click(string menuItem)
        {
            Ui(() => Get<ToolStripMenuItem>(menuItem).PerformClick());
        }

        public void Dispose()
        {
            if (thread.IsAlive && !Form.IsDisposed)
                Click("mnuExit");
            if (!thread.Join(20000))
                throw new TimeoutException("The program did not end.");
            // Nothing else detaches an ended program's camera controller from the bus.
            typeof(CameraBus).GetField("Attached", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
