using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mars.Common
{
    /// <summary>
    /// What a report about a fault holds: the product, the exception if any, the program's files.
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

        public List<string> Files { get; private set; }

        public string Log { get; private set; }

        public bool IsFatal { get; private set; }
    }

    public class ErrorReportDialog : Form
    {
        public ErrorReportDialog(ErrorReport report)
        {
            throw new NotImplementedException("The error report comes with issue 9.");
        }
    }

    public static class UnhandledExceptionsHandler
    {
        private static readonly List<string> reportFiles = new List<string>();

        public static void Start()
        {
            // Reporting unhandled exceptions comes with issue 9.
        }

        public static void AddReportFile(string fileName)
        {
            reportFiles.Add(fileName);
        }

        public static void Stop()
        {
        }
    }
}
