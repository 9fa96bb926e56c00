using System;

namespace Mars.inPhoto.Core.Options
{
    public static class ResetOptions
    {
        /// <summary>
        /// True when the command line asked for a reset: the settings are reset and the program
        /// ends.
        /// </summary>
        public static bool Reset(string[] args, Action reset)
        {
            // The reset switch comes with issue 8.
            return false;
        }
    }
}
