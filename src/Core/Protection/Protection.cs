using System;
using Stubs.Licensing;

namespace Mars.inPhoto.Core.Protection
{
    public enum ExitCode
    {
        Success = 0,
        Refused = 1
    }

    public static class ProtectionStatus
    {
        public static int AppCode { get; set; }

        public static bool DemoMode { get; set; }
    }

    /// <summary>
    /// Asks the licence server whether this program is activated; until it says so the program
    /// runs in demo mode.
    /// </summary>
    public static class ActivationCheck
    {
        public static void Handle()
        {
            if (LicenseServer.IsActivated(ProtectionStatus.AppCode))
                ProtectionStatus.DemoMode = false;
        }

        /// <summary>
        /// Activates this program at the licence server.
        /// </summary>
        public static ExitCode StartActivationService()
        {
            return LicenseServer.Activate(ProtectionStatus.AppCode) ? ExitCode.Success : ExitCode.Refused;
        }
    }

    /// <summary>
    /// The admin password, encrypted, kept in the Core settings.
    /// </summary>
    public static class LockData
    {
        public static string Password
        {
            get { return Properties.Settings.Default.LockPassword; }
            set { Properties.Settings.Default.LockPassword = value; }
        }
    }
}
