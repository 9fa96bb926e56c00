/*
 * Gathers data about a fault into an ErrorReport, turns it into text, and shows it in a dialog
 * that can save a fuller copy. UnhandledExceptionsHandler.Start hooks exceptions on the UI thread
 * and in the AppDomain. Each one builds a report from the product name, the exception, a copy of
 * the files registered through AddReportFile and the log path, then shows the dialog modally. The
 * dialog displays the short text with file names only; Save writes the long text, reading each
 * file's contents at that moment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Mars.Common
{
    /// <summary>
    /// What a report about a fault holds: the product, the exception if any, the log, the
    /// program's files.
    /// </summary>
    public class ErrorReport
    {
        public ErrorReport(string productName, Exception exception, List<string> files, string log, bool isFatal)
        {
            ProductName = productName;
            Exception = exception;
            Files = files;
            Log = log;
            IsFatal = isFatal;
        }

        public string ProductName { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// Holds file names only; their contents are read just when ToText(true) runs.
        /// </summary>
        public List<string> Files { get; private set; }

        public string Log { get; private set; }

        public bool IsFatal { get; private set; }

        /// <summary>
        /// The report as text; with contents, each file's text follows (a missing file is named
        /// as missing).
        /// </summary>
        public string ToText(bool withContents)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(ProductName + (IsFatal ? " (fatal)" : string.Empty));
            // Exception can be null, for example when an unhandled-exception event carried an
            // object that is not an Exception.
            text.AppendLine(Exception == null ? "No exception." : Exception.ToString());
            foreach (string file in Files)
            {
                text.AppendLine("File: " + file);
                if (withContents)
                    text.AppendLine(File.Exists(file) ? File.ReadAllText(file) : "(missing)");
            }
            // Log is a path. The log section is left out when the path is null or empty or the
            // file does not exist; otherwise it holds the file's text with contents, or just the
            // path without.
            if (!string.IsNullOrEmpty(Log) && File.Exists(Log))
                text.AppendLine("Log:").AppendLine(withContents ? File.ReadAllText(Log) : Log);
            return text.ToString();
        }
    }

    /// <summary>
    /// Shows a report and saves it, with the contents of its files, into a text file.
    /// </summary>
    public class ErrorReportDialog : Form
    {
        private readonly ErrorReport report;
        private readonly TextBox txtReport = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public ErrorReportDialog(ErrorReport report)
        {
            this.report = report;
            Text = report.ProductName + " - error report";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            // The dialog shows the short form; file contents are loaded only when saving.
            txtReport.Text = report.ToText(false);

            Button btnSave = new Button { Text = "Save...", Dock = DockStyle.Right };
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            btnSave.Click += SaveClick;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(btnSave);
            buttons.Controls.Add(btnClose);
            Controls.Add(txtReport);
            Controls.Add(buttons);
            CancelButton = btnClose;
        }

        public void SaveReport(string fileName)
        {
            // WriteAllText replaces an existing file. The files are read again here, so the saved
            // text shows their state at save time.
            File.WriteAllText(fileName, report.ToText(true));
        }

        private void SaveClick(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Text files|*.txt", FileName = "report.txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveReport(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// An exception nothing caught is shown in the error report dialog, with the files added.
    /// </summary>
    public static class UnhandledExceptionsHandler
    {
        private static readonly List<string> reportFiles = new List<string>();

        public static void Start()
        {
            // CatchException sends UI-thread exceptions to ThreadException rather than ending the
            // program. This call throws if it runs after the first window has been created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        public static void AddReportFile(string fileName)
        {
            // Duplicates are kept, so a file added twice appears twice in the report.
            reportFiles.Add(fileName);
        }

        public static void Stop()
        {
            // Only the handlers are removed; the exception mode set in Start stays as it is.
            Application.ThreadException -= OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Show(e.Exception, false);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, in which case the as-cast gives null;
            // IsTerminating marks the report as fatal.
            Show(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private static void Show(Exception exception, bool isFatal)
        {
            // The list is copied, so files added later do not change this report.
            ErrorReport report = new ErrorReport(Application.ProductName, exception, new List<string>(reportFiles), Logging.Log.FileName, isFatal);
            using (ErrorReportDialog dialog = new ErrorReportDialog(report))
                dialog.ShowDialog();
        }
    }
}
