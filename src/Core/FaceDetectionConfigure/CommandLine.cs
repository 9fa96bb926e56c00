using System;
using System.Linq;

namespace Mars.inPhoto.Core.FaceDetectionConfigure
{
    public static class CommandLine
    {
        public const string Switch = "/fdconfigure";

        /// <summary>
        /// The switch opens the face detector settings with the main window.
        /// </summary>
        public static void ProcCommandLine(string[] args)
        {
            Properties.Settings.Default.FaceDetectionHelper = args.Any(a => string.Equals(a, Switch, StringComparison.OrdinalIgnoreCase));
        }
    }
}
