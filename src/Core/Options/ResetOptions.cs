using System;
using System.Linq;
using GuiResources = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace Mars.inPhoto.Core.Options
{
    public static class ResetOptions
    {
        public const string Switch = "/reset";

        /// <summary>
        /// True when the command line asked for a reset: the program's settings (reset) and the
        /// Core settings go back to their defaults, the console is told, and the program ends.
        /// </summary>
        public static bool Reset(string[] args, Action reset)
        {
            if (!args.Any(a => string.Equals(a, Switch, StringComparison.OrdinalIgnoreCase)))
                return false;
            reset();
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
            Console.WriteLine(GuiResources.Options_ResetDefault);
            return true;
        }
    }
}
