using System;
using System.Linq;

namespace Mars.inPhoto.Core.FaceDetectionConfigure
{
    public static class CommandLine
    {
        public static void ProcCommandLine(string[] args)
        {
            // The face detector configure switch comes with issue 8.
        }
    }
}
