using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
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
            VoiceFile = Path.Combine(folder, "voice.txt");
            Environment.SetEnvironmentVariable("INPHOTO_VOICE", VoiceFile);
            CaptureFolder = Path.Combine(folder, "captures");
            Mars.inPhoto.Core.Properties.Settings.Default.CaptureFolder = CaptureFolder;
        }

        public static string ControlFile { get; private set; }

        public static string CaptureFolder { get; private set; }

        public static string VoiceFile { get; private set; }

        /// <summary>
        /// A line for the stand-in cameras, e.g. "shoot cam1".
        /// </summary>
        public static void Camera(string line)
        {
            File.AppendAllText(ControlFile, line + "\n");
        }

        /// <summary>
        /// Exactly these cameras attached, new, as "id" or "id kind".
        /// </summary>
        public static void Attach(params string[] cameras)
        {
            CameraBus.Start();
            SimulatedCamera[] old = CameraBus.Cameras;
            foreach (SimulatedCamera camera in old)
                Camera("unplug " + camera.Id);
            foreach (string camera in cameras)
                Camera("plug " + camera);
            string[] ids = cameras.Select(c => c.Split(' ')[0]).OrderBy(id => id).ToArray();
            Wait(() => !CameraBus.Cameras.Intersect(old).Any() && CameraBus.Cameras.Select(c => c.Id).OrderBy(id => id).SequenceEqual(ids), "the cameras");
        }

        public static SimulatedCamera Device(string id)
        {
            return CameraBus.Cameras.Single(c => c.Id == id);
        }

        /// <summary>
        /// A private member, e.g. a form's control.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public AppRunner(params string[] args)
        {
            // A new start reads the settings as they were saved; no camera parameters stored from
            // an earlier test.
            Mars.inPhoto.PS.Gui.Properties.Settings.Default.Reload();
            Mars.inPhoto.PS.Gui.Properties.Settings.Default.CPMeteringType = string.Empty;
            FormMain previous = Program.MainForm;
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            thread = new Thread(() => main.Invoke(null, new object[] { args }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Wait(() => Program.MainForm != previous && Program.MainForm.IsHandleCreated && Program.MainForm.Visible, "the main window");
            Form = Program.MainForm;
            // Shown has run once the status bar says something.
            Wait(() => Ui(() => Get<ToolStripStatusLabel>("txtStatusbar").Text.Length > 0), "the window to be shown");
        }

        public FormMain Form { get; private set; }

        /// <summary>
        /// The program started with the camera attached, once it is connected.
        /// </summary>
        public static AppRunner WithCamera(string camera = "cam1")
        {
            Attach(camera);
            AppRunner app = new AppRunner();
            Wait(() => app.Ui(() => app.Form.IsCameraConnected), "the camera");
            return app;
        }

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
            return Field<T>(Form, name);
        }

        public void Click(string menuItem)
        {
            Ui(() => Get<ToolStripMenuItem>(menuItem).PerformClick());
        }

        /// <summary>
        /// A click that opens a modal window: posted, so that the test goes on.
        /// </summary>
        public void Post(string menuItem)
        {
            Form.BeginInvoke(new Action(() => Get<ToolStripMenuItem>(menuItem).PerformClick()));
        }

        public string Status
        {
            get { return Ui(() => Get<ToolStripStatusLabel>("txtStatusbar").Text); }
        }

        /// <summary>
        /// The open windows, which the program's thread opens and closes meanwhile.
        /// </summary>
        public static Form[] OpenForms()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    // Changed while it was read; read again.
                }
            }
        }

        public static T Open<T>() where T : Form
        {
            T form = null;
            Wait(() => (form = OpenForms().OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name);
            return form;
        }

        /// <summary>
        /// Answers the message box shown; its text.
        /// </summary>
        public static string Answer(DialogResult result)
        {
            Form box = null;
            Wait(() => (box = OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null, "a message box");
            string text = Field<string>(box, "msgbox_text");
            box.Invoke(new Action(() => box.DialogResult = result));
            return text;
        }

        public void Dispose()
        {
            if (thread.IsAlive && !Form.IsDisposed)
                Click("mnuExit");
            // Under Mono the message loop of a program run on a test thread now and then goes on
            // idle after its window closed; a closed and disposed window is the end then.
            Wait(() => Form.IsDisposed || !thread.IsAlive, "the window to close");
            thread.Join(3000);
            // Nothing else detaches an ended program's camera controller, voice commands and, when its
            // loop went on idle, its exception handlers.
            typeof(CameraBus).GetField("Attached", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(Stubs.Speech.SpeechEngine).GetField("Recognized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            UnhandledExceptionsHandler.Stop();
        }
    }
}
