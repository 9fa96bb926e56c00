using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mars.inPhoto.PS.Gui;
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

        public AppRunner(params string[] args)
        {
            FormMain previous = Program.MainForm;
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            thread = new Thread(() => main.Invoke(null, new object[] { args }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Wait(() => Program.MainForm != previous && Program.MainForm.IsHandleCreated && Program.MainForm.Visible, "the main window");
            Form = Program.MainForm;
            Ui(() => Application.DoEvents());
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
        }
    }
}
